/*
 * Runs a two-column pairing screen: bug entries from the save data are listed on a right and a
 * left column, the player picks one from each, and a design table decides whether the pair gives a
 * result and at what success chance and price. Data flows from
 * SaveGameManager.SaveDataGame.ListBug through ReadDesignShiftBug and AddContent into the two
 * ShiftBugModel lists, whose positions the curruntRightId and curruntLeftId fields index. A click
 * runs onClickShiftBug, then CheckShiftDesign, which fills shiftResult and calls CheckSuccess to
 * set flowerRare, the price text, the percentage text and successShift before ActiveBreed uses
 * flowerRare. Init must run before any check because it creates the three design tables, and
 * UpdateShiftBugSave rebuilds both columns each time the panel moves in.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelShiftBug : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last instance that woke, so other classes reach the panel through this
    /// static field.
    /// </summary>
    public static PanelShiftBug Instance;

    public GameObject TempEmpty;
    public GameObject PanelRight;
    public GameObject PanelLeft;

    public GameObject PanelBreed;
    public GameObject PanelButtonBreed;
    public GameObject ContentRight;
    public GameObject ContentLeft;
    public GameObject BugShiftTemplate;

    /// <summary>
    /// Its CanvasGroup alpha is set to 1 each time a matching pair is found.
    /// </summary>
    public GameObject PanelActive;

    public GameObject Flower;
    public ParticleSystem ParticleBugLeft;
    public ParticleSystem ParticleBugRight;
    public ParticleSystem ParticleLineLeft;
    public ParticleSystem ParticleLineRight;
    public ParticleSystem ParticleFlower;
    public ParticleSystem ParticleLightUnder;

    private BreedItemList breedItemList;
    private Breed_PercentItemList breed_PercentItemList;
    private Breed_PriceItemList breed_PriceItemList;
    /// <summary>
    /// Filled by CheckShiftDesign: the left list holds the flattened design row of the right-hand
    /// pick, and the right list holds the row of the left-hand pick.
    /// </summary>
    public List<string> _listValueLeft;
    public List<string> _listValueRight;

    /// <summary>
    /// First letter of a matched design cell; CheckSuccess maps it to a rarity and price, and it is
    /// reset to empty when a click finds no match.
    /// </summary>
    public string shiftResult = string.Empty;

    public GameObject btnBack;
    public GameObject btnBreed;
    public GameObject btnBreedActive;

    public Image imgBG;
    public Image imgTatoo;

    public Text txtMatch;
    public Text txtPersent;
    public Text txtPrice;
    public Image imgMain;
    public Image imgSacrifice;
    /// <summary>
    /// Save entries sorted by rarity, highest first; each one gets a row on both columns, whether
    /// or not it can be picked.
    /// </summary>
    private List<BugSkinModel> _listShiftBug;
    /// <summary>
    /// Holds only the clones whose entry number is above 1, in list order, so a position here is
    /// the id that clone was given; curruntRightId and curruntLeftId index these lists, not
    /// _listShiftBug.
    /// </summary>
    public List<ShiftBugModel> _listShiftBugModelRight;
    public List<ShiftBugModel> _listShiftBugModelLeft;
    /// <summary>
    /// Every clone and padding object made by AddContent, destroyed as a group by
    /// UpdateShiftBugSave.
    /// </summary>
    public List<GameObject> _listItemDelete;

    public int curruntRightId;
    public int curruntLeftId;

    /// <summary>
    /// 0 to 4, set by CheckSuccess from the result letter; ActiveBreed and DisActiveBreed show or
    /// hide Flower child flowerRare + 1.
    /// </summary>
    public int flowerRare;
    /// <summary>
    /// True while the breed visuals are shown after a click, so a later failed click collapses them
    /// once and not on every miss.
    /// </summary>
    private bool _isActiveToNo = false;

    /// <summary>
    /// Outcome of the latest random roll in CheckSuccess; while false, the next click hides the
    /// percentage text before checking again.
    /// </summary>
    public bool successShift;
    /// <summary>
    /// Press guards for AniButtonUp and AniButtonDown: a new press animation starts only after the
    /// last one has completed.
    /// </summary>
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;
    /// <summary>
    /// Duration in seconds of every button press and release tween.
    /// </summary>
    private float timetool = 0.2f;

    private int _firstMoveIn = 0;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Creates the lists, loads and sorts the save entries and resets the breed visuals; the
    /// columns themselves are built later by UpdateShiftBugSave.
    /// </summary>
    public void Init()
    {
        _listShiftBug = new List<BugSkinModel>();
        _listShiftBugModelRight = new List<ShiftBugModel>();
        _listShiftBugModelLeft = new List<ShiftBugModel>();
        _listItemDelete = new List<GameObject>();

        ReadDesignShiftBug();

        // Runs before the design tables exist; DisActiveBreed touches only particles, buttons, the
        // flower and the percentage text, and its delayed callback hides Flower child flowerRare +
        // 1, which is child 1 while flowerRare is still 0.
        DisActiveBreed();
        ParticleLightUnder.Stop();
        // If a constructor throws, the error is logged and the same three constructors run again
        // in the catch; a second throw there is not caught and leaves Init.
        try
        {
            breedItemList = new BreedItemList();
            breed_PercentItemList = new Breed_PercentItemList();
            breed_PriceItemList = new Breed_PriceItemList();
        }
        catch (System.Exception e)
        {
            Debug.Log("<===# Error Read Design breedItemList: " + e);
            breedItemList = new BreedItemList();
            breed_PercentItemList = new Breed_PercentItemList();
            breed_PriceItemList = new Breed_PriceItemList();
        }
    }

    /// <summary>
    /// Looks up the two picked entries in the design table in both orders and reports whether
    /// either cell holds a result. Each pick becomes a flat index with BugSkinId - 1 plus an offset
    /// by BugRare; the right pick's index selects a row and the left pick's index selects a column,
    /// then the reverse is tried. On a match it stores the cell text in shiftResult and rolls
    /// successShift through CheckSuccess. Both column lists must have an element at their current
    /// ids.
    /// </summary>
    public bool CheckShiftDesign()
    {
        // Skin ids start at 1, so BugSkinId 3 with BugRare 0 becomes index 2, the C003 column in
        // BreadItemList's layout.
        int idRight = _listShiftBugModelRight[curruntRightId].BugSkinId - 1;
        int idLeft = _listShiftBugModelLeft[curruntLeftId].BugSkinId - 1;

        // BugRare 0 takes no offset; 1 to 4 add the count from PanelShopBee.Instance named in each
        // case, and any other value also takes none.
        switch (_listShiftBugModelRight[curruntRightId].BugRare)
        {
            case 1:
                idRight += PanelShopBee.Instance._CommonCount;
                break;
            case 2:
                idRight += PanelShopBee.Instance._UncommonCount;
                break;
            case 3:
                idRight += PanelShopBee.Instance._RareCount;
                break;
            case 4:
                idRight += PanelShopBee.Instance._EpicCount;
                break;
        }

        switch (_listShiftBugModelLeft[curruntLeftId].BugRare)
        {
            case 1:
                idLeft += PanelShopBee.Instance._CommonCount;
                break;
            case 2:
                idLeft += PanelShopBee.Instance._UncommonCount;
                break;
            case 3:
                idLeft += PanelShopBee.Instance._RareCount;
                break;
            case 4:
                idLeft += PanelShopBee.Instance._EpicCount;
                break;
        }

        // The rows are crossed on purpose: _listValueLeft is the row of the right pick and is read
        // at the left pick's index below, and _listValueRight is the row of the left pick read at
        // the right pick's index.
        _listValueLeft = BreadItemList(breedItemList.itemList[idRight]);

        _listValueRight = BreadItemList(breedItemList.itemList[idLeft]);

        Debug.Log("Check hàng : " + (_listValueLeft[idLeft]).ToString());

        // The right pick's row is tried first, so when both cells hold text that cell's value
        // becomes shiftResult.
        if (_listValueLeft[idLeft].ToString() != string.Empty)
        {
            shiftResult = _listValueLeft[idLeft].ToString();
            successShift = CheckSuccess();
            return true;
        }

        // Reached only when the first cell is empty; this is the same pair looked up in the other
        // order.
        if (_listValueRight[idRight].ToString() != string.Empty)
        {
            shiftResult = _listValueRight[idRight].ToString();
            successShift = CheckSuccess();
            return true;
        }

        // No match leaves shiftResult and successShift as they were; the click handlers clear
        // shiftResult themselves.
        return false;
    }

    /// <summary>
    /// Reads the save list and orders it by bugRare from high to low; LINQ's orderby is stable, so
    /// entries of equal rarity keep their save order.
    /// </summary>
    private void ReadDesignShiftBug()
    {
        List<BugSkinModel> saveToSort = (from bugSkin in SaveGameManager.SaveDataGame.ListBug orderby bugSkin.bugRare descending select bugSkin).ToList();

        _listShiftBug = saveToSort;
    }

    /// <summary>
    /// Builds the right column and then the left column from the same sorted list, so both columns
    /// have the same rows in the same order. Only entries whose number is above 1 can be picked;
    /// they receive consecutive ids starting at 0 and are added to the matching model list. For
    /// example, numbers 3, 1 and 2 give ids 0, -1 and 1, and each model list then holds two items.
    /// </summary>
    private void AddContent()
    {
        for (int i = 0; i < _listShiftBug.Count; i++)
        {
            GameObject _bugClone = Instantiate(BugShiftTemplate, BugShiftTemplate.transform.position, BugShiftTemplate.transform.rotation);
            // An entry with number 1 or less is still shown but gets id -1 and stays out of
            // _listShiftBugModelRight, so it can never be indexed by curruntRightId.
            if (_listShiftBug[i].number <= 1)
            {
                _bugClone.GetComponent<ShiftBugModel>().Init(ContentRight, _listShiftBug[i].bugRare, _listShiftBug[i].skinId, true, -1, _listShiftBug[i].number);
            }
            else
            {
                // The list's count before the add is the new item's id, which keeps every id equal
                // to its position in the list.
                _bugClone.GetComponent<ShiftBugModel>().Init(ContentRight, _listShiftBug[i].bugRare, _listShiftBug[i].skinId, true, _listShiftBugModelRight.Count, _listShiftBug[i].number);
                _listShiftBugModelRight.Add(_bugClone.GetComponent<ShiftBugModel>());
            }

            // Puts the clone at local z 0, as each padding object below is set too.
            _bugClone.transform.SetLocalPositionZ(0);
            _listItemDelete.Add(_bugClone);
        }

        // Same loop as above for the left column, passing false where the right loop passes true.
        for (int i = 0; i < _listShiftBug.Count; i++)
        {
            GameObject _bugClone = Instantiate(BugShiftTemplate, BugShiftTemplate.transform.position, BugShiftTemplate.transform.rotation);
            if (_listShiftBug[i].number <= 1)
            {
                _bugClone.GetComponent<ShiftBugModel>().Init(ContentLeft, _listShiftBug[i].bugRare, _listShiftBug[i].skinId, false, -1, _listShiftBug[i].number);
            }
            else
            {
                _bugClone.GetComponent<ShiftBugModel>().Init(ContentLeft, _listShiftBug[i].bugRare, _listShiftBug[i].skinId, false, _listShiftBugModelLeft.Count, _listShiftBug[i].number);
                _listShiftBugModelLeft.Add(_bugClone.GetComponent<ShiftBugModel>());
            }
            _bugClone.transform.SetLocalPositionZ(0);
            _listItemDelete.Add(_bugClone);
        }


        // Pads each column to six rows with TempEmpty copies; the padding counts every entry,
        // pickable or not, so 4 entries give 2 empty rows on each side and 6 or more give none.
        if (_listShiftBug.Count < 6)
        {
            for (int i = 0; i < 6 - _listShiftBug.Count; i++)
            {
                GameObject _tempEmpty = Instantiate(TempEmpty, TempEmpty.transform.position, TempEmpty.transform.rotation);
                _tempEmpty.transform.SetParent(ContentRight.transform, false);
                _tempEmpty.transform.localScale = Vector3.one;
                _tempEmpty.transform.SetLocalPositionZ(0);
                _listItemDelete.Add(_tempEmpty);
            }

            for (int i = 0; i < 6 - _listShiftBug.Count; i++)
            {
                GameObject _tempEmpty = Instantiate(TempEmpty, BugShiftTemplate.transform.position, BugShiftTemplate.transform.rotation);
                _tempEmpty.transform.SetParent(ContentLeft.transform, false);
                _tempEmpty.transform.localScale = Vector3.one;
                _tempEmpty.transform.SetLocalPositionZ(0);
                _listItemDelete.Add(_tempEmpty);
            }
        }

        Debug.Log("<===# _listShiftBugModelLeft.Count : " + _listShiftBugModelLeft.Count);
        // With no pickable entry both model lists are empty, because both columns share the same
        // filter; the move-in methods then skip every lookup by id and hide the two preview
        // images.
        _NoActiveMode = false;
        if (_listShiftBugModelLeft.Count < 1)
        {
            _NoActiveMode = true;
        }
    }

    /// <summary>
    /// Set by AddContent when no entry can be picked; cleared by the first click in
    /// onClickShiftBug, which also makes the two preview images opaque again.
    /// </summary>
    bool _NoActiveMode = false;

    /// <summary>
    /// Rebuilds both columns from the current save data. Destroy is deferred by Unity to the end of
    /// the frame, so old and new clones exist together until then. The press guards are reset here
    /// as well, so a stuck press animation cannot block the buttons after the panel reopens.
    /// </summary>
    public void UpdateShiftBugSave()
    {
        foreach (var _go in _listItemDelete)
        {
            Destroy(_go.gameObject);
        }
        _listShiftBugModelRight = new List<ShiftBugModel>();
        _listShiftBugModelLeft = new List<ShiftBugModel>();
        _listShiftBug = new List<BugSkinModel>();

        _isBtnUpDone = true;
        _isBtnDownDone = true;

        ReadDesignShiftBug();
        AddContent();
    }

    /// <summary>
    /// Handles a tap on a column item: _isRight true updates the right pick and the sacrifice
    /// image, false updates the left pick and the main image. Tapping the item that is already
    /// picked only plays the sound and does the alpha and percentage steps. A new pick deselects
    /// the old item, updates the preview, then shows the breed visuals on a match or collapses them
    /// and pulses the match text on a miss.
    /// </summary>
    public void onClickShiftBug(bool _isRight, int id)
    {         
        Debug.Log("shiftResult : " + shiftResult);
        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap",1f);
        // imgSacrifice's color with alpha 1 is written to both images, so imgMain takes on
        // imgSacrifice's RGB as well.
        if (_NoActiveMode == true)
        {
            var _colorHO_NO = imgSacrifice.color;
            _colorHO_NO.a = 1;
            imgMain.color = _colorHO_NO;
            imgSacrifice.color = _colorHO_NO;
            _NoActiveMode = false;
        }
        // Hides the percentage for a pair whose last roll failed before the new pair is checked;
        // ActiveBreed scales it back up on a match.
        if (!successShift)
        {
            txtPersent.transform.localScale = Vector3.zero;
        }


        // Both branches use id as a position in the model list of that side, so it must be one of
        // the ids AddContent handed out, never -1.
        if (_isRight == true)
        {
            if (curruntRightId != id)
            {
                _listShiftBugModelRight[curruntRightId].DisActive();
                _listShiftBugModelRight[curruntRightId]._isActive = false;
                curruntRightId = id;
                _listShiftBugModelRight[curruntRightId]._isActive = true;
                // The preview swap is tweened and reads curruntRightId when the shrink completes,
                // so the id must already be set here.
                SacrificeSelect();

                // CheckShiftDesign calls CheckSuccess, which sets flowerRare before ActiveBreed
                // uses it to pick the Flower child.
                if (CheckShiftDesign())
                {
                    PanelActive.transform.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                    ActiveBreed();
                    _isActiveToNo = true;
                }
                else
                {
                    // A failed check leaves shiftResult from the last match; clearing it keeps an
                    // old result from being used with the new pair.
                    shiftResult = string.Empty;
                    // Collapses the visuals only on a change from a match to a miss; repeated
                    // misses skip DisActiveBreed and only pulse txtMatch.
                    if (_isActiveToNo == true)
                    {
                        DisActiveBreed();
                        _isActiveToNo = false;
                    }
                    // Pulses the match text to 1.1 and back to 1, 0.1 seconds each way, as
                    // feedback that the pair has no result.
                    LeanTween.scale(txtMatch.gameObject, Vector3.one * 1.1f, 0.1f)
                        .setOnComplete(()
                            =>
                        {

                            LeanTween.scale(txtMatch.gameObject, Vector3.one * 1, 0.1f);
                        });
                }
                Debug.Log("CheckShiftDesign : 2");
            }
        }
        else
        {
            // Same steps as the right branch, applied to the left pick and the main image.
            if (curruntLeftId != id)
            {
                _listShiftBugModelLeft[curruntLeftId].DisActive();
                _listShiftBugModelLeft[curruntLeftId]._isActive = false;
                curruntLeftId = id;
                _listShiftBugModelLeft[curruntLeftId]._isActive = true;
                // MainSelect reads curruntLeftId when its shrink completes, so the new id is
                // already set here.
                MainSelect();

                if (CheckShiftDesign())
                {
                    PanelActive.transform.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                    ActiveBreed();
                    _isActiveToNo = true;
                }
                else
                {
                    shiftResult = string.Empty;
                    if (_isActiveToNo == true)
                    {
                        DisActiveBreed();
                        _isActiveToNo = false;
                    }
                    LeanTween.scale(txtMatch.gameObject, Vector3.one * 1.1f, 0.1f)
                        .setOnComplete(()
                            =>
                        {

                            LeanTween.scale(txtMatch.gameObject, Vector3.one * 1, 0.1f);
                        });
                }
            }
        }
    }

    /// <summary>
    /// Turns the breed visuals on for a matched pair: it restarts the four particle effects, pops
    /// the breed button and shows the active button over it, and shows the one Flower child for
    /// flowerRare. Flower and the percentage text grow from 0.5 to 1 in 0.1 seconds and then settle
    /// at 0.8 in 0.2 seconds.
    /// </summary>
    private void ActiveBreed()
    {
        // Simulate(0, true) puts each effect and its children back to its start time.
        ParticleBugLeft.Simulate(0, true);
        ParticleBugRight.Simulate(0, true);
        ParticleLineLeft.Simulate(0, true);
        ParticleLineRight.Simulate(0, true);
        // btnBreed shrinks to 0.8 first; in the completion callback the active button appears at
        // the same 0.8 scale and both grow to 1 together, so the swap happens at the smallest
        // size.
        btnBreed.SetActive(true);
        LeanTween.scale(btnBreed.gameObject, Vector3.one * 0.8f, 0.1f)
            .setOnComplete(()
                =>
            {
                btnBreedActive.SetActive(true);
                btnBreedActive.transform.localScale = Vector3.one * 0.8f;
                LeanTween.scale(btnBreedActive.gameObject, Vector3.one * 1f, 0.1f)
                    .setOnComplete(()
                        =>
                    {
                    });
                LeanTween.scale(btnBreed.gameObject, Vector3.one * 1f, 0.1f)
                    .setOnComplete(()
                        =>
                    {
                    });
            });

        // Children 1 to 5 are hidden and child flowerRare + 1 is shown; flowerRare 2 shows child
        // 3. Child 0 is never changed, and flowerRare must be 0 to 4 for GetChild to find a child.
        Flower.transform.GetChild(1).gameObject.SetActive(false);
        Flower.transform.GetChild(2).gameObject.SetActive(false);
        Flower.transform.GetChild(3).gameObject.SetActive(false);
        Flower.transform.GetChild(4).gameObject.SetActive(false);
        Flower.transform.GetChild(5).gameObject.SetActive(false);
        Flower.transform.GetChild(flowerRare + 1).gameObject.SetActive(true);

        // Both start at half size so the tweens below read as a pop.
        Flower.transform.localScale = Vector3.one * 0.5f;
        txtPersent.transform.localScale = Vector3.one * 0.5f;
        LeanTween.scale(Flower, Vector3.one * 1f, 0.1f)
            .setOnComplete(()
                =>
            {
                LeanTween.scale(Flower, Vector3.one * 0.8f, 0.2f)
                    .setOnComplete(()
                        =>
                    {
                    });
            });

        LeanTween.scale(txtPersent.gameObject, Vector3.one * 1f, 0.1f)
            .setOnComplete(()
                =>
            {
                LeanTween.scale(txtPersent.gameObject, Vector3.one * 0.8f, 0.2f)
                    .setOnComplete(()
                        =>
                    {
                    });
            });
    }

    /// <summary>
    /// Turns the breed visuals off: it stops the four particle effects, shrinks and hides the
    /// active button while btnBreed grows back to 1, and shrinks Flower and the percentage text to
    /// zero over 0.2 seconds.
    /// </summary>
    private void DisActiveBreed()
    {
        ParticleBugLeft.Stop();
        ParticleBugRight.Stop();
        ParticleLineLeft.Stop();
        ParticleLineRight.Stop();
        // btnBreed starts at 0.8 so its growth to 1 in the callback below is visible after the
        // active button is gone.
        btnBreed.transform.localScale = Vector3.one * 0.8f;
        LeanTween.scale(btnBreedActive.gameObject, Vector3.one * 0.8f, 0.1f)
            .setOnComplete(()
                =>
            {
                btnBreedActive.SetActive(false);
                LeanTween.scale(btnBreed.gameObject, Vector3.one * 1f, 0.1f)
                    .setOnComplete(()
                        =>
                    {
                    });
            });

        // The flower child is hidden only after the shrink completes, so the flower does not
        // vanish mid-animation.
        LeanTween.scale(Flower, Vector3.zero, 0.2f)
            .setOnComplete(()
                =>
            {
                // flowerRare is read when the callback runs, not when the tween starts; on the
                // click path no CheckSuccess runs between the last ActiveBreed and here, so the
                // child shown there is the one hidden.
                Flower.transform.GetChild(flowerRare + 1).gameObject.SetActive(false);
            });
        // Shrinks the percentage text to zero along with the flower.
        LeanTween.scale(txtPersent.gameObject, Vector3.zero, 0.2f)
        .setOnComplete(()
                =>
            {
            });

    }

    /// <summary>
    /// Swaps the main preview sprite to the current left pick at the smallest point of a 0.8
    /// shrink, then scales back to 1, 0.1 seconds each way.
    /// </summary>
    private void MainSelect()
    {
        LeanTween.scale(imgMain.gameObject, Vector3.one * 0.8f, 0.1f)
            .setOnComplete(()
                =>
            {
                // Read when the shrink completes, so a second click within 0.1 seconds shows the
                // newest pick.
                imgMain.sprite = _listShiftBugModelLeft[curruntLeftId].imgBug.sprite;
                LeanTween.scale(imgMain.gameObject, Vector3.one * 1f, 0.1f)
                    .setOnComplete(()
                        =>
                    {
                    });
            });
    }

    /// <summary>
    /// Same shrink, swap and grow as MainSelect, applied to the sacrifice preview and the current
    /// right pick.
    /// </summary>
    private void SacrificeSelect()
    {
        LeanTween.scale(imgSacrifice.gameObject, Vector3.one * 0.8f, 0.1f)
            .setOnComplete(()
                =>
            {
                imgSacrifice.sprite = _listShiftBugModelRight[curruntRightId].imgBug.sprite;
                LeanTween.scale(imgSacrifice.gameObject, Vector3.one * 1f, 0.1f)
                    .setOnComplete(()
                        =>
                    {
                    });
            });
    }


    /// <summary>
    ///  Move In Panel Shift
    /// </summary>   
    public void PanelShiftMoveIn()
    {
        // Rebuilds both columns first, so every id used below refers to the fresh model lists.
        UpdateShiftBugSave();

        // The message reports whether any entry can be picked; when none can, the reselect step
        // below is skipped.
        Debug.Log("<===# Bug Bug Bug : " + _NoActiveMode);
        if (_NoActiveMode == true) { }
        else
        {
            // Reselects the picks kept from the last visit; if the rebuilt lists are now shorter
            // than a stored id, the List indexer throws ArgumentOutOfRangeException and the catch
            // takes over.
            try
            {
                _listShiftBugModelLeft[curruntLeftId].onClickLeft();
                _listShiftBugModelRight[curruntRightId].onClickRight();
            }
            catch (System.Exception e)
            {
                // Clears every item's highlight, falls back to the first item on both sides and
                // scrolls both columns back to y 0 so the new picks can be seen.
                Debug.Log("<===# Error PanelShiftMoveIn  onClickLeft: " + e);
                foreach (ShiftBugModel _shiftBug in _listShiftBugModelLeft)
                {
                    _shiftBug.DisActive();
                }
                foreach (ShiftBugModel _shiftBug in _listShiftBugModelRight)
                {
                    _shiftBug.DisActive();
                }
                // Id 0 always exists here, because this branch runs only when at least one entry
                // can be picked.
                curruntLeftId = 0;
                curruntRightId = 0;
                _listShiftBugModelLeft[curruntLeftId].onClickLeft();
                _listShiftBugModelRight[curruntRightId].onClickRight();
                ContentRight.transform.SetLocalPositionY(0);
                ContentLeft.transform.SetLocalPositionY(0);
            }
        }
        // Shows the panel and turns on input before the slide-in finishes, so taps are accepted
        // during the animation.
        PanelBreed.SetActive(true);
        ParticleLightUnder.Simulate(0, true);
        // ButtonBack sets blocksRaycasts to false; this is where taps are turned back on.
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        btnBreedActive.SetActive(false);
        Flower.transform.localScale = Vector3.zero;

        btnBack.transform.localScale = Vector3.one;
        btnBreed.transform.localScale = Vector3.one;
        btnBreedActive.transform.localScale = Vector3.one;

        PanelButtonBreed.transform.SetLocalPositionX(0f);
        // Slides the side panels to x 667 and -667 and the button panel to y 0 over
        // PanelButton.Instance.timeHome; PanelShiftMoveOut moves them to 1167, -1167 and -500.
        LeanTween.moveLocalX(PanelRight, 667f, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutQuart);
        LeanTween.moveLocalX(PanelLeft, -667f, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutQuart);
        LeanTween.moveLocalY(PanelButtonBreed, 0f, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutQuart);
        // txtPrice holds the price last written by CheckSuccess and must parse as an int, or
        // int.Parse throws here.
        if (PanelButton.Instance.GetCurrentC() < int.Parse(txtPrice.text))
        {
            btnBreedActive.SetActive(false);
        }

        // Moves the tree panel and the main button bar out of the way while this panel is shown.
        PanelTree.Instance.PanelTreeHabiOut();
        PanelButton.Instance.PanelButtonUIOut();

        // Fades in the tattoo image and the background over 0.5 seconds after a 0.2 second delay;
        // the pair check and the breed visuals wait until this fade has completed.
        LeanTween.value(0f, 1f, 0.5f)
        .setDelay(0.2f)
        .setEase(LeanTweenType.easeOutQuart)
                .setOnUpdate((float value) =>
                {
                    var _color = imgTatoo.color;
                    _color.a = value;
                    imgTatoo.color = _color;
                    imgBG.GetComponent<CanvasGroup>().alpha = value;
                })
        .setOnComplete(() =>
        {
            // This is the only pair check on this path; a miss leaves the visuals as
            // PanelShiftMoveIn set them, with the flower at zero scale and the active button
            // hidden.
            if (_NoActiveMode == false)
            {
                if (CheckShiftDesign())
                {
                    PanelActive.transform.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                    ActiveBreed();
                    _isActiveToNo = true;
                }
            }
            // The match text fades in over one second, starting only after the background fade.
            LeanTween.value(0f, 1f, 1f)
                    .setEase(LeanTweenType.easeOutQuart)
                    .setOnUpdate((float value) =>
                    {
                        var _color = txtMatch.color;
                        _color.a = value;
                        txtMatch.color = _color;
                    })
                    .setOnComplete(() =>
                    {

                    });
        });

        // With no pickable entry both previews are made fully transparent, and onClickShiftBug
        // makes them opaque again on the first tap.
        if (_NoActiveMode == true)
        {
            var _colorHO_NO = imgSacrifice.color;
            _colorHO_NO.a = 0;
            imgMain.color = _colorHO_NO;
            imgSacrifice.color = _colorHO_NO;
        }
        else
        {
            // Both previews show the picks chosen above before they fade in.
            imgSacrifice.sprite = _listShiftBugModelRight[curruntRightId].imgBug.sprite;
            imgMain.sprite = _listShiftBugModelLeft[curruntLeftId].imgBug.sprite;
            // colorMain is a captured copy of imgMain's color; each update writes the new alpha
            // into it, and imgSacrifice takes this color too, so both previews end with imgMain's
            // RGB.
            var colorMain = imgMain.color;
            LeanTween.value(0f, 1f, 0.5f).setDelay(0.2f).setEase(LeanTweenType.easeOutQuart)
                    .setOnUpdate((float value) =>
                    {
                        colorMain.a = value;
                        imgMain.color = colorMain;
                        imgSacrifice.color = colorMain;
                    });
        }


        // After 0.4 seconds both previews grow to 1.2 in 0.2 seconds and fall back to 1 in 0.1
        // seconds.
        float upScaleTime = 0.2f;
        float timeDown = 0.1f;
        LeanTween.scale(imgSacrifice.gameObject, Vector3.one * 1.2f, upScaleTime).setDelay(0.4f).setOnComplete(() =>
        {
            LeanTween.scale(imgSacrifice.gameObject, Vector3.one * 1f, timeDown)
            .setOnComplete(() =>
            {

            });
        });
        LeanTween.scale(imgMain.gameObject, Vector3.one * 1.2f, upScaleTime).setDelay(0.4f).setOnComplete(() =>
        {
            LeanTween.scale(imgMain.gameObject, Vector3.one * 1f, timeDown)
            .setOnComplete(() =>
            {

            });
        });
    }

    /// <summary>
    ///  Move In Panel Shift For Flower Evo
    /// </summary>   
    public void PanelShiftMoveInForFlower()
    {
        // Same move-in as PanelShiftMoveIn, except that input, the active button and the
        // background CanvasGroup are left as they were.
        UpdateShiftBugSave();

        // When no entry can be picked, the previews are hidden and no id is used on this path.
        if (_NoActiveMode == true) { }
        else
        {
            try
            {
                _listShiftBugModelLeft[curruntLeftId].onClickLeft();
                _listShiftBugModelRight[curruntRightId].onClickRight();
            }
            catch (System.Exception)
            {
                Debug.Log("<===# _listShiftBugModelLeft : ");
                foreach (ShiftBugModel _shiftBug in _listShiftBugModelLeft)
                {
                    _shiftBug.DisActive();
                }
                foreach (ShiftBugModel _shiftBug in _listShiftBugModelRight)
                {
                    _shiftBug.DisActive();
                }
                curruntLeftId = 0;
                curruntRightId = 0;
                _listShiftBugModelLeft[curruntLeftId].onClickLeft();
                _listShiftBugModelRight[curruntRightId].onClickRight();
                ContentRight.transform.SetLocalPositionY(0);
                ContentLeft.transform.SetLocalPositionY(0);
            }
        }
        // Unlike PanelShiftMoveIn, this path does not set blocksRaycasts or hide btnBreedActive
        // first, so both keep the state they had before it was called.
        PanelBreed.SetActive(true);
        ParticleLightUnder.Simulate(0, true);
        Flower.transform.localScale = Vector3.zero;

        btnBack.transform.localScale = Vector3.one;
        btnBreed.transform.localScale = Vector3.one;
        btnBreedActive.transform.localScale = Vector3.one;

        PanelButtonBreed.transform.SetLocalPositionX(0f);
        // Slides in to the same positions as PanelShiftMoveIn.
        LeanTween.moveLocalX(PanelRight, 667f, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutQuart);
        LeanTween.moveLocalX(PanelLeft, -667f, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutQuart);
        LeanTween.moveLocalY(PanelButtonBreed, 0f, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutQuart);

        // CheckShiftDesign runs here and again after the fade, so successShift is rolled twice and
        // the second roll stands. It is skipped when no-active mode left the lists empty.
        if (PanelButton.Instance.GetCurrentC() < int.Parse(txtPrice.text) || _NoActiveMode || CheckShiftDesign() == false)
        {
            // Because || stops at the first true test, a short coin balance hides the button
            // without running CheckShiftDesign at all; in that case the only check is the one
            // after the fade.
            btnBreedActive.SetActive(false);
        }

        // Only the tattoo image fades in here; imgBG's CanvasGroup is not touched on this path.
        LeanTween.value(0f, 1f, 0.5f)
        .setDelay(0.2f)
        .setEase(LeanTweenType.easeOutQuart)
                .setOnUpdate((float value) =>
                {
                    var _color = imgTatoo.color;
                    _color.a = value;
                    imgTatoo.color = _color;
                })
        .setOnComplete(() =>
        {
            // Same delayed check as in PanelShiftMoveIn; its roll replaces the one made above.
            if (_NoActiveMode == false)
            {
                if (CheckShiftDesign())
                {
                    PanelActive.transform.gameObject.GetComponent<CanvasGroup>().alpha = 1;
                    ActiveBreed();
                    _isActiveToNo = true;
                }
            }
            LeanTween.value(0f, 1f, 1f)
                    .setEase(LeanTweenType.easeOutQuart)
                    .setOnUpdate((float value) =>
                    {
                        var _color = txtMatch.color;
                        _color.a = value;
                        txtMatch.color = _color;
                    })
                    .setOnComplete(() =>
                    {

                    });
        });

        // Same preview handling as PanelShiftMoveIn: transparent when nothing can be picked,
        // otherwise the current picks fading in.
        if (_NoActiveMode == true)
        {
            var _colorHO_NO = imgSacrifice.color;
            _colorHO_NO.a = 0;
            imgMain.color = _colorHO_NO;
            imgSacrifice.color = _colorHO_NO;
        }
        else
        {
            imgSacrifice.sprite = _listShiftBugModelRight[curruntRightId].imgBug.sprite;
            imgMain.sprite = _listShiftBugModelLeft[curruntLeftId].imgBug.sprite;
            // imgSacrifice again takes imgMain's color, so both previews share its RGB.
            var colorMain = imgMain.color;
            LeanTween.value(0f, 1f, 0.5f).setDelay(0.2f).setEase(LeanTweenType.easeOutQuart)
                    .setOnUpdate((float value) =>
                    {
                        colorMain.a = value;
                        imgMain.color = colorMain;
                        imgSacrifice.color = colorMain;
                    });
        }

        // Same delayed pop of both previews to 1.2 and back to 1.
        float upScaleTime = 0.2f;
        float timeDown = 0.1f;
        LeanTween.scale(imgSacrifice.gameObject, Vector3.one * 1.2f, upScaleTime).setDelay(0.4f).setOnComplete(() =>
        {
            LeanTween.scale(imgSacrifice.gameObject, Vector3.one * 1f, timeDown)
            .setOnComplete(() =>
            {

            });
        });
        LeanTween.scale(imgMain.gameObject, Vector3.one * 1.2f, upScaleTime).setDelay(0.4f).setOnComplete(() =>
        {
            LeanTween.scale(imgMain.gameObject, Vector3.one * 1f, timeDown)
            .setOnComplete(() =>
            {

            });
        });
    }

    /// <summary>
    ///Move Out Panel Shift
    /// </summary>   
    public void PanelShiftMoveOut(bool isButtonBreed)
    {
        // Hides the panel and its glow at once; the slide-out and the fades run afterwards.
        PanelBreed.SetActive(false);
        ParticleLightUnder.Stop();

        // The button panel jumps to x -1000 and slides to y -500; PanelShiftMoveIn puts it back at
        // x 0 and slides it to y 0.
        PanelButtonBreed.transform.SetLocalPositionX(-1000f);
        LeanTween.moveLocalX(PanelRight, 1167f, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutQuart);
        LeanTween.moveLocalX(PanelLeft, -1167f, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutQuart);
        LeanTween.moveLocalY(PanelButtonBreed, -500f, PanelButton.Instance.timeHome).setEase(LeanTweenType.easeOutQuart);

        // isButtonBreed true is passed by ButtonBread, which opens the flower panel next, so the
        // tree and the main button bar stay hidden.
        if (!isButtonBreed)
        {
            PanelTree.Instance.PanelTreeHabiIn();
            PanelButton.Instance.PanelButtonUIIn();
        }


        // On the breed path only the first child of imgBG fades, so the background itself stays
        // visible behind the next panel.
        LeanTween.value(1f, 0f, 0.2f).setEase(LeanTweenType.easeOutQuart)
                    .setOnUpdate((float value) =>
                {
                    if (!isButtonBreed)
                    { imgBG.GetComponent<CanvasGroup>().alpha = value; }
                    else
                    {
                        imgBG.gameObject.transform.GetChild(0).gameObject.GetComponent<CanvasGroup>().alpha = value;
                    }
                });

        // Fades the tattoo image and both previews in 0.2 seconds; all three get the tattoo
        // image's color, so the previews take its RGB until the next move-in sets them again.
        LeanTween.value(1f, 0f, 0.2f).setEase(LeanTweenType.easeOutQuart)
                    .setOnUpdate((float value) =>
                    {
                var _color = imgTatoo.color;
                _color.a = value;
                imgTatoo.color = _color;
                imgMain.color = _color;
                imgSacrifice.color = _color;
                if (!isButtonBreed)
                {
                    imgBG.GetComponent<CanvasGroup>().alpha = value;
                }
                else
                {
                    imgBG.gameObject.transform.GetChild(0).gameObject.GetComponent<CanvasGroup>().alpha = value;
                }
            })
            .setOnComplete(() =>
            {

            });

        // Fades the match text out in 0.2 seconds, the same duration as the other two fades.
        LeanTween.value(1f, 0f, 0.2f).setEase(LeanTweenType.easeOutQuart)
                    .setOnUpdate((float value) =>
                {
                var _color = txtMatch.color;
                _color.a = value;
                txtMatch.color = _color;
            })
            .setOnComplete(() =>
            {
                // Reset only when the fade completes, so the next panel visit starts with no
                // collapse pending.
                _isActiveToNo = false;

            });
    }

    /// <summary>
    /// Click Button Action  #
    /// </summary>   
    public void ButtonBack()
    {
        // The stop runs before the move-out, so the slide and fades started by PanelShiftMoveOut
        // come after it.
        StartGameManager.Instance.ForceStopAllLeanTween();
        // Taps are turned off for the slide-out; PanelShiftMoveIn turns them back on.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        // false brings the tree panel and the main button bar back and fades the whole background.
        PanelShiftMoveOut(false);
    }

    public void ButtonBread()
    {
        // A price of 150 with 100 coins opens the no-coins panel with 150 and returns, so no panel
        // moves and no coins are taken.
        if (PanelButton.Instance.GetCurrentC() < int.Parse(txtPrice.text))
        {
            UINoCoins.Instance.MoveInUI(int.Parse(txtPrice.text), true);
            return;
        }

        // After the tweens are stopped, the panel moves out keeping the background, the flower
        // panel moves in, and then the price is taken by adding its negative, so 150 becomes
        // AddcurrentC(-150).
        StartGameManager.Instance.ForceStopAllLeanTween();
        PanelShiftMoveOut(true);
        PanelShiftFlower.Instance.PanelShiftFlowerMoveIn();
        PanelButton.Instance.AddcurrentC(int.Parse(txtPrice.text) * -1);
    }

    public void AniButtonDown(int btnNumber)
    {
        // One press animation at a time: a tap while the last press is still running is ignored.
        if (_isBtnDownDone == false)
            return;
        _isBtnDownDone = false;

        // Only the press plays the tap sound; AniButtonUp plays none.
        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap", 1f);
        // 0 is the back button, 1 the breed button, and 2 both breed buttons together. Any other
        // value starts no tween, so the guard stays false and presses are ignored until
        // UpdateShiftBugSave sets it back to true.
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(btnBack.gameObject, Vector3.one * 0.8f, timetool).setEase(LeanTweenType.easeOutQuart)
                    .setOnComplete(() =>
                    {
                        _isBtnDownDone = true;
                    });
                break;
            case 1:
                LeanTween.scale(btnBreed.gameObject, Vector3.one * 0.8f, timetool).setEase(LeanTweenType.easeOutQuart)
                    .setOnComplete(() =>
                    {
                        _isBtnDownDone = true;
                    });
                break;
            case 2:
                LeanTween.scale(btnBreedActive.gameObject, Vector3.one * 0.8f, timetool).setEase(LeanTweenType.easeOutQuart)
                    .setOnComplete(() =>
                    {
                        _isBtnDownDone = true;
                    });
                // Both tweens have the same length and both set the guard on completion, so the
                // guard is released when they finish together.
                LeanTween.scale(btnBreed.gameObject, Vector3.one * 0.8f, timetool).setEase(LeanTweenType.easeOutQuart)
                    .setOnComplete(() =>
                    {
                        _isBtnDownDone = true;
                    });
                break;
        }
    }
    public void AniButtonUp(int btnNumber)
    {
        // Same guard as AniButtonDown, but with its own flag, so a release can animate while a
        // press is still running.
        if (_isBtnUpDone == false)
            return;
        _isBtnUpDone = false;

        // Same button numbers as AniButtonDown, scaling back to 1 in timetool seconds.
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(btnBack.gameObject, Vector3.one * 1f, timetool).setEase(LeanTweenType.easeOutQuart)
                    .setOnComplete(() =>
                    {
                        _isBtnUpDone = true;
                    });
                break;
            case 1:
                LeanTween.scale(btnBreed.gameObject, Vector3.one * 1f, timetool).setEase(LeanTweenType.easeOutQuart)
                    .setOnComplete(() =>
                    {
                        _isBtnUpDone = true;
                    });
                break;
            case 2:
                LeanTween.scale(btnBreedActive.gameObject, Vector3.one * 1f, timetool).setEase(LeanTweenType.easeOutQuart)
                    .setOnComplete(() =>
                    {
                        _isBtnUpDone = true;
                    });
                LeanTween.scale(btnBreed.gameObject, Vector3.one * 1f, timetool).setEase(LeanTweenType.easeOutQuart)
                    .setOnComplete(() =>
                    {
                        _isBtnUpDone = true;
                    });
                break;
        }
    }

    /// <summary>
    /// Works out the result rarity, price, shown percentage and a random success for the current
    /// pair. The first letter of shiftResult picks flowerRare and the price from the first row of
    /// the price table. A result of the first rarity uses a fixed 75 percent, and other results
    /// read the percentage table at the row of the lower pick rarity and the column of the higher
    /// one. Every branch compares one roll from 0 to 99 with the chance.
    /// </summary>
    public bool CheckSuccess()
    {
        //========Check
        if (curruntRightId == curruntLeftId)
        {
            // The same id on both sides points at the same save entry, since both columns are
            // built from one list; with a saved count of exactly 1 this returns false right away,
            // before the price and percentage texts are updated.
            BugSkinModel _bugSkin = SaveGameManager.SaveDataGame.FindSkin(_listShiftBugModelRight[curruntRightId].BugSkinId, _listShiftBugModelRight[curruntRightId].BugRare);
            if (_bugSkin != null)
            {
                if (_bugSkin.number == 1) { return false; }
            }
        }
        //========SHOW UI
        if (shiftResult != string.Empty)
        {
            // Only the first character is read: "C", "U", "R", "E" and "L" give flowerRare 0 to 4
            // and the price from the matching column, and any other letter is treated as "C".
            string _rare = shiftResult.Substring(0, 1);
            Debug.Log("Sub rare : " + _rare);
            if (_rare == "C")
            {
                flowerRare = 0;
                txtPrice.text = (DesignHelper.ExcelToInt(breed_PriceItemList.itemList[0].common)).ToString();
            }
            else if (_rare == "U")
            {
                flowerRare = 1;
                txtPrice.text = (DesignHelper.ExcelToInt(breed_PriceItemList.itemList[0].uncommon)).ToString();
            }
            else if (_rare == "R")
            {
                flowerRare = 2;
                txtPrice.text = (DesignHelper.ExcelToInt(breed_PriceItemList.itemList[0].rare)).ToString();
            }
            else if (_rare == "E")
            {
                flowerRare = 3;
                txtPrice.text = (DesignHelper.ExcelToInt(breed_PriceItemList.itemList[0].epic)).ToString();
            }
            else if (_rare == "L")
            {
                flowerRare = 4;
                txtPrice.text = (DesignHelper.ExcelToInt(breed_PriceItemList.itemList[0].legendary)).ToString();
            }
            else
            {
                // An unknown letter falls back to rarity 0 and the common price.
                flowerRare = 0;
                txtPrice.text = (DesignHelper.ExcelToInt(breed_PriceItemList.itemList[0].common)).ToString();
            }
        }
        //==================Random Persen==========
        bool _isSuccessfulBreeding = false;
        // Random.Range with int bounds excludes the upper bound, so the roll is 0 to 99 and a
        // chance of N succeeds on N of the 100 values.
        int randomNumber = Random.Range(0, 100);
        Debug.Log("randomNumber : " + randomNumber + "/ flowerRare : " + flowerRare);
        // A result of rarity 0 returns here with a fixed 75 percent, so a roll of 74 succeeds and
        // 75 fails, and the percentage table is never read.
        if (flowerRare == 0)
        {
            txtPersent.text = "75 %";
            if (randomNumber < 75)
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }

            return _isSuccessfulBreeding;
        }

        // The blocks below cover each unordered pair of pick rarities once: the lower rarity picks
        // the table row (0 to 3) and the higher one picks the column. Right 3 with left 1 reads
        // row 1, column epic. The tests never overlap, so at most one block runs; a pair of two
        // rarity-4 picks matches none and keeps the false default, leaving the percentage text
        // unchanged.
        if (_listShiftBugModelRight[curruntRightId].BugRare == 0 && _listShiftBugModelLeft[curruntLeftId].BugRare == 0)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[0].common));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[0].common))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        // Rarities 0 and 1 match in either order and read row 0, column uncommon.
        if (_listShiftBugModelRight[curruntRightId].BugRare == 0 && _listShiftBugModelLeft[curruntLeftId].BugRare == 1 || _listShiftBugModelRight[curruntRightId].BugRare == 1 && _listShiftBugModelLeft[curruntLeftId].BugRare == 0)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[0].uncommon));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[0].uncommon))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        if (_listShiftBugModelRight[curruntRightId].BugRare == 0 && _listShiftBugModelLeft[curruntLeftId].BugRare == 2 || _listShiftBugModelRight[curruntRightId].BugRare == 2 && _listShiftBugModelLeft[curruntLeftId].BugRare == 0)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[0].rare));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[0].rare))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        if (_listShiftBugModelRight[curruntRightId].BugRare == 0 && _listShiftBugModelLeft[curruntLeftId].BugRare == 3 || _listShiftBugModelRight[curruntRightId].BugRare == 3 && _listShiftBugModelLeft[curruntLeftId].BugRare == 0)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[0].epic));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[0].epic))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        if (_listShiftBugModelRight[curruntRightId].BugRare == 0 && _listShiftBugModelLeft[curruntLeftId].BugRare == 4 || _listShiftBugModelRight[curruntRightId].BugRare == 4 && _listShiftBugModelLeft[curruntLeftId].BugRare == 0)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[0].legendary));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[0].legendary))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        // ColumData is the row of the percentage table and also the lower rarity that must appear
        // in the pair; row 1 covers pairs whose lower rarity is 1.
        int ColumData = 1;
        if (_listShiftBugModelRight[curruntRightId].BugRare == ColumData && _listShiftBugModelLeft[curruntLeftId].BugRare == 1)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[ColumData].uncommon));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[ColumData].uncommon))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        if (_listShiftBugModelRight[curruntRightId].BugRare == ColumData && _listShiftBugModelLeft[curruntLeftId].BugRare == 2 || _listShiftBugModelRight[curruntRightId].BugRare == 2 && _listShiftBugModelLeft[curruntLeftId].BugRare == ColumData)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[ColumData].rare));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[ColumData].rare))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        if (_listShiftBugModelRight[curruntRightId].BugRare == ColumData && _listShiftBugModelLeft[curruntLeftId].BugRare == 3 || _listShiftBugModelRight[curruntRightId].BugRare == 3 && _listShiftBugModelLeft[curruntLeftId].BugRare == ColumData)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[ColumData].epic));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[ColumData].epic))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        if (_listShiftBugModelRight[curruntRightId].BugRare == ColumData && _listShiftBugModelLeft[curruntLeftId].BugRare == 4 || _listShiftBugModelRight[curruntRightId].BugRare == 4 && _listShiftBugModelLeft[curruntLeftId].BugRare == ColumData)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[ColumData].legendary));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[ColumData].legendary))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        // Row 2 covers pairs whose lower rarity is 2, with rare, epic or legendary as the higher
        // one.
        ColumData = 2;
        if (_listShiftBugModelRight[curruntRightId].BugRare == ColumData && _listShiftBugModelLeft[curruntLeftId].BugRare == 2)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[ColumData].rare));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[ColumData].rare))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        if (_listShiftBugModelRight[curruntRightId].BugRare == ColumData && _listShiftBugModelLeft[curruntLeftId].BugRare == 3 || _listShiftBugModelRight[curruntRightId].BugRare == 3 && _listShiftBugModelLeft[curruntLeftId].BugRare == ColumData)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[ColumData].epic));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[ColumData].epic))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }


        if (_listShiftBugModelRight[curruntRightId].BugRare == ColumData && _listShiftBugModelLeft[curruntLeftId].BugRare == 4 || _listShiftBugModelRight[curruntRightId].BugRare == 4 && _listShiftBugModelLeft[curruntLeftId].BugRare == ColumData)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[ColumData].legendary));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[ColumData].legendary))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }


        // Row 3 covers pairs whose lower rarity is 3, with epic or legendary as the higher one.
        ColumData = 3;
        if (_listShiftBugModelRight[curruntRightId].BugRare == ColumData && _listShiftBugModelLeft[curruntLeftId].BugRare == 3)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[ColumData].epic));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[ColumData].epic))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }

        if (_listShiftBugModelRight[curruntRightId].BugRare == ColumData && _listShiftBugModelLeft[curruntLeftId].BugRare == 4 || _listShiftBugModelRight[curruntRightId].BugRare == 4 && _listShiftBugModelLeft[curruntLeftId].BugRare == ColumData)
        {
            txtPersent.text = string.Format("{0} %", DesignHelper.ExcelToInt(breed_PercentItemList.itemList[ColumData].legendary));
            if (randomNumber < DesignHelper.ExcelToInt(Instance.breed_PercentItemList.itemList[ColumData].legendary))
            {
                _isSuccessfulBreeding = true;
            }
            else
            {
                _isSuccessfulBreeding = false;
            }
        }
        // Reached for every result above rarity 0, holding the value of whichever block matched,
        // or false if none did.
        return _isSuccessfulBreeding;
    }

    /// <summary>
    /// Flattens one Breed row into a list of 127 strings in a fixed order; CheckShiftDesign indexes
    /// this list with the flat skin index, so the order here decides which column a pick reads.
    /// </summary>
    public List<string> BreadItemList(Breed breeditem)
    {
        List<string> _listValue = new List<string>();

        // Indices 0 to 59 are C001 to C060; index 0 is C001.
        _listValue.Add(breeditem.C001);
        _listValue.Add(breeditem.C002);
        _listValue.Add(breeditem.C003);
        _listValue.Add(breeditem.C004);
        _listValue.Add(breeditem.C005);
        _listValue.Add(breeditem.C006);
        _listValue.Add(breeditem.C007);
        _listValue.Add(breeditem.C008);
        _listValue.Add(breeditem.C009);
        _listValue.Add(breeditem.C010);
        _listValue.Add(breeditem.C011);
        _listValue.Add(breeditem.C012);
        _listValue.Add(breeditem.C013);
        _listValue.Add(breeditem.C014);
        _listValue.Add(breeditem.C015);
        _listValue.Add(breeditem.C016);
        _listValue.Add(breeditem.C017);
        _listValue.Add(breeditem.C018);
        _listValue.Add(breeditem.C019);
        _listValue.Add(breeditem.C020);
        _listValue.Add(breeditem.C021);
        _listValue.Add(breeditem.C022);
        _listValue.Add(breeditem.C023);
        _listValue.Add(breeditem.C024);
        _listValue.Add(breeditem.C025);
        _listValue.Add(breeditem.C026);
        _listValue.Add(breeditem.C027);
        _listValue.Add(breeditem.C028);
        _listValue.Add(breeditem.C029);
        _listValue.Add(breeditem.C030);
        _listValue.Add(breeditem.C031);
        _listValue.Add(breeditem.C032);
        _listValue.Add(breeditem.C033);
        _listValue.Add(breeditem.C034);
        _listValue.Add(breeditem.C035);
        _listValue.Add(breeditem.C036);
        _listValue.Add(breeditem.C037);
        _listValue.Add(breeditem.C038);
        _listValue.Add(breeditem.C039);
        _listValue.Add(breeditem.C040);
        _listValue.Add(breeditem.C041);
        _listValue.Add(breeditem.C042);
        _listValue.Add(breeditem.C043);
        _listValue.Add(breeditem.C044);
        _listValue.Add(breeditem.C045);
        _listValue.Add(breeditem.C046);
        _listValue.Add(breeditem.C047);
        _listValue.Add(breeditem.C048);
        _listValue.Add(breeditem.C049);
        _listValue.Add(breeditem.C050);
        _listValue.Add(breeditem.C051);
        _listValue.Add(breeditem.C052);
        _listValue.Add(breeditem.C053);
        _listValue.Add(breeditem.C054);
        _listValue.Add(breeditem.C055);
        _listValue.Add(breeditem.C056);
        _listValue.Add(breeditem.C057);
        _listValue.Add(breeditem.C058);
        _listValue.Add(breeditem.C059);
        _listValue.Add(breeditem.C060);

        // Indices 60 to 91 are U001 to U032; index 60 is U001.
        _listValue.Add(breeditem.U001);
        _listValue.Add(breeditem.U002);
        _listValue.Add(breeditem.U003);
        _listValue.Add(breeditem.U004);
        _listValue.Add(breeditem.U005);
        _listValue.Add(breeditem.U006);
        _listValue.Add(breeditem.U007);
        _listValue.Add(breeditem.U008);
        _listValue.Add(breeditem.U009);
        _listValue.Add(breeditem.U010);
        _listValue.Add(breeditem.U011);
        _listValue.Add(breeditem.U012);
        _listValue.Add(breeditem.U013);
        _listValue.Add(breeditem.U014);
        _listValue.Add(breeditem.U015);
        _listValue.Add(breeditem.U016);
        _listValue.Add(breeditem.U017);
        _listValue.Add(breeditem.U018);
        _listValue.Add(breeditem.U019);
        _listValue.Add(breeditem.U020);
        _listValue.Add(breeditem.U021);
        _listValue.Add(breeditem.U022);
        _listValue.Add(breeditem.U023);
        _listValue.Add(breeditem.U024);
        _listValue.Add(breeditem.U025);
        _listValue.Add(breeditem.U026);
        _listValue.Add(breeditem.U027);
        _listValue.Add(breeditem.U028);
        _listValue.Add(breeditem.U029);
        _listValue.Add(breeditem.U030);
        _listValue.Add(breeditem.U031);
        _listValue.Add(breeditem.U032);
        // Indices 92 to 111 are R001 to R020; index 95 is R004.
        _listValue.Add(breeditem.R001);
        _listValue.Add(breeditem.R002);
        _listValue.Add(breeditem.R003);
        _listValue.Add(breeditem.R004);
        _listValue.Add(breeditem.R005);
        _listValue.Add(breeditem.R006);
        _listValue.Add(breeditem.R007);
        _listValue.Add(breeditem.R008);
        _listValue.Add(breeditem.R009);
        _listValue.Add(breeditem.R010);
        _listValue.Add(breeditem.R011);
        _listValue.Add(breeditem.R012);
        _listValue.Add(breeditem.R013);
        _listValue.Add(breeditem.R014);
        _listValue.Add(breeditem.R015);
        _listValue.Add(breeditem.R016);
        _listValue.Add(breeditem.R017);
        _listValue.Add(breeditem.R018);
        _listValue.Add(breeditem.R019);
        _listValue.Add(breeditem.R020);
        // Indices 112 to 121 are E001 to E010.
        _listValue.Add(breeditem.E001);
        _listValue.Add(breeditem.E002);
        _listValue.Add(breeditem.E003);
        _listValue.Add(breeditem.E004);
        _listValue.Add(breeditem.E005);
        _listValue.Add(breeditem.E006);
        _listValue.Add(breeditem.E007);
        _listValue.Add(breeditem.E008);
        _listValue.Add(breeditem.E009);
        _listValue.Add(breeditem.E010);
        // Indices 122 to 126 are L001 to L005, ending the list at 127 entries.
        _listValue.Add(breeditem.L001);
        _listValue.Add(breeditem.L002);
        _listValue.Add(breeditem.L003);
        _listValue.Add(breeditem.L004);
        _listValue.Add(breeditem.L005);
        return _listValue;
    }

}
