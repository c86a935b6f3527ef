/*
 * Drives a horizontally scrolling shop strip of bug skins in five rarity tiers, with slots 200
 * units apart and two empty padding slots at each end. Init must run first: it turns the per-tier
 * counts into running totals, which AddContent, CheckRare, SetTextName, SplitScrollView and the
 * jump methods use to map between a tier, a skin id and a slot index. AddContent builds the slots
 * and several parallel lists indexed by slot. Each frame, Update reads the strip's x position to
 * find the centered slot, enlarges it and its neighbours, snaps to it, clamps to the current tier
 * and refreshes the name, rarity and select button through UpName. Bubble buttons and
 * MoveToTaGetBug tween the strip to a tier or a skin and, when the tween completes, show only that
 * tier's slots; ButtonSelect writes the centered slot to the save data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Slot index k is centered when the content's local x is (k - 2) * -200, and every position
/// formula below is a form of this: x = 0 centers slot 2, the first real skin, and x = -400 centers
/// slot 4.
/// </summary>
public class PanelShopBee : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other classes reach the instance that woke last.
    /// </summary>
    public static PanelShopBee Instance;
    public int StartIndex = 0;                 // start index of current selector
    public int EndIndex = 20;                 // end index of goal selector
    public ScrollRect scrollRectShop;
    public GameObject PanelTemplate;
    public GameObject ContentView;
    Transform ContentViewTransform;
    public Text txtName;
    public Text txtType;
    public Text txtBugCount;
    public Image imgSelected;
    public Image imgSelect;
    public Text txtSelect;
    public Button btnSelect;
    public Button btnBub;
    public Button btnBub1;
    public Button btnBub2;
    public Button btnBub3;
    public Button btnBub4;

    private List<ShopBeeModel> _listShopBee;
    /// <summary>
    /// _listItem, _listImage, _listImageBlock, _listText, _listBugSkinModel and later
    /// _listItemCanvasGroup are filled in the same order by AddContent, so one index names the same
    /// slot in each; slots 0, 1 and the last two are padding.
    /// </summary>
    private List<GameObject> _listItem;
    private List<GameObject> _listImage;
    private List<GameObject> _listImageBlock;
    private List<Image> _listImageFlower;
    private List<Text> _listText;
    public List<BugSkinModel> _listBugSkinModel;
    /// <summary>
    /// Slot indices of skins the player owns none of; CheckBlock searches it to hide the select
    /// button and to refuse selection.
    /// </summary>
    private List<int> _listBlock;
    private List<CanvasGroup> _listItemCanvasGroup;

    private bool _isInit = false;
    /// <summary>
    /// _isMoving is true while a bubble jump tween runs, and Update then only rescales;
    /// _isMovingTaget is true during MoveToTaGetBug's tween, and Update then does nothing.
    /// </summary>
    private bool _isMoving = false;
    private bool _isMovingTaget = false;
    /// <summary>
    /// Gates the call to UpName in Update; UpName sets it back to true on every path.
    /// </summary>
    private bool _isUpdateDone = true;
    public bool _isActive = false;

    /// <summary>
    /// True from mouse press until release; snapping to the nearest slot only happens while it is
    /// false.
    /// </summary>
    private bool _isFocus = true;
    /// <summary>
    /// Reused as each tier's skin count while AddContent builds, then left as the total slot count
    /// including the four padding slots.
    /// </summary>
    private int MaxCount;
    /// <summary>
    /// Slot index last passed to UpName, that is the centered slot; 4 matches the starting x of
    /// -400.
    /// </summary>
    public int oldIndex = 4;
    /// <summary>
    /// Slot index of the skin saved as chosen, compared directly with the centered slot in UpName.
    /// </summary>
    public int selectedIndex = 3;
    public BugSkinModel mainSkinChoosed;
    /// <summary>
    /// Rarity tier of the centered slot, 0 for Common up to 4 for Legendary, set by CheckRare.
    /// </summary>
    private int bugRare;
    private float numberIndexStart;
    private float numberIndexEnd;

    /// <summary>
    /// Filled by Init and then turned into running totals, so each holds the zero-based position
    /// just past its tier. With 5 common, 3 uncommon, 2 rare, 1 epic and 1 legendary skins they
    /// become 5, 8, 10, 11 and 12, and BugAllCount is 12.
    /// </summary>
    public int _CommonCount;
    public int _UncommonCount;
    public int _RareCount;
    public int _EpicCount;
    public int _LegendaryCount;
    public int BugAllCount;

    /// <summary>
    /// Re-entry guards for the press and release tweens of the bubble and select buttons; reopened
    /// when the tween completes and also by UpName whenever the centered slot is unchanged.
    /// </summary>
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;

    /// <summary>
    /// Duration in seconds of the button press and release scale tweens.
    /// </summary>
    private float timetool = 0.2f;
    public DoozyUI.UIElement ThisUiElement;
    /// <summary>
    /// Child panels found by child position in Init and shifted sideways by a share of
    /// StartGameManager's offset.
    /// </summary>
    private GameObject panelBugMenu;
    private GameObject panelBugCount;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Must run before AddContent, which needs the lists created here and _LegendaryCount already
    /// turned into a running total.
    /// </summary>
    public void Init()
    {
        _isInit = false;
        _listShopBee = new List<ShopBeeModel>();
        _listItem = new List<GameObject>();
        _listImage = new List<GameObject>();
        _listImageBlock = new List<GameObject>();
        _listImageFlower = new List<Image>();
        _listText = new List<Text>();
        _listBugSkinModel = new List<BugSkinModel>();
        _listBlock = new List<int>();
        ContentViewTransform = ContentView.transform;
        ExtensionHelper.SetLocalPositionX(ContentViewTransform, -400);
        ExtensionHelper.SetLocalPositionY(ContentViewTransform, 0f);
        // Moves this panel's own transform, not the content, to local y = -1000.
        ExtensionHelper.SetLocalPositionY(transform, -1000f);
        //data
        _CommonCount = SkinManager.Instance.GetBug_CommonItemList().itemList.Count;
        _UncommonCount = SkinManager.Instance.GetBug_UncommonItemList().itemList.Count;
        _RareCount = SkinManager.Instance.GetBug_RareItemList().itemList.Count;
        _EpicCount = SkinManager.Instance.GetBug_EpicItemList().itemList.Count;
        _LegendaryCount = SkinManager.Instance.GetBug_LegendaryItemList().itemList.Count;
        // Summed before the conversion below, while the counts still hold per-tier sizes.
        BugAllCount = _CommonCount + _UncommonCount + _RareCount + _EpicCount + _LegendaryCount;
        // Each count becomes the running total up to its tier; the order matters, since each line
        // adds to the previous count after that count was already converted.
        _UncommonCount = _CommonCount + _UncommonCount;
        _RareCount = _UncommonCount + _RareCount;
        _EpicCount = _RareCount + _EpicCount;
        _LegendaryCount = _EpicCount + _LegendaryCount;
        //panel
        _listImageFlower.Add(btnBub.transform.GetChild(0).gameObject.GetComponent<Image>());
        _listImageFlower.Add(btnBub1.transform.GetChild(0).gameObject.GetComponent<Image>());
        _listImageFlower.Add(btnBub2.transform.GetChild(0).gameObject.GetComponent<Image>());
        _listImageFlower.Add(btnBub3.transform.GetChild(0).gameObject.GetComponent<Image>());
        _listImageFlower.Add(btnBub4.transform.GetChild(0).gameObject.GetComponent<Image>());

        ButtonBubCheckActive(0);

        bugRare = 0;
        oldIndex = 4;
        // Restores the saved selection; selectedIndex is a slot index, so it matches slots only
        // while AddContent builds the same layout.
        selectedIndex = SaveGameManager.SaveDataGame.SkinSelectedIndex;
        mainSkinChoosed = SaveGameManager.SaveDataGame.SkinSelected;

        // Starts the tween to the Common tier; when it completes, SplitScrollView sets the visible
        // range.
        ButtonBub(0);
        // Depends on the panel's hierarchy: child 8, and child 0 of child 7; reordering the
        // children changes what these lookups find.
        panelBugMenu = gameObject.transform.GetChild(8).gameObject;
        ExtensionHelper.SetLocalPositionX(panelBugMenu.transform, panelBugMenu.transform.localPosition.x + StartGameManager.Instance.offsetPos.x * 0.4f);
        panelBugCount = gameObject.transform.GetChild(7).transform.GetChild(0).gameObject;
        ExtensionHelper.SetLocalPositionX(panelBugCount.transform, panelBugCount.transform.localPosition.x + StartGameManager.Instance.offsetPos.x * 0.4f);
        // Slot 4 matches oldIndex and the x of -400 set above, so the name shown is the third
        // Common skin (itemList[2]).
        SetTextName(0, 4);
        SetTypeText(0);
    }
    /// <summary>
    /// Maps a slot index to the skin's name: subtract the running total of the tiers before
    /// skinType, then 2 for the padding. With 5 common skins, slot 7 in tier 1 gives 7 - 5 - 2 = 0,
    /// the first uncommon skin. skinType must be the slot's own tier, or the index falls outside
    /// that tier's list; an unknown skinType sets an empty name.
    /// </summary>
    private void SetTextName(int skinType, int index)
    {
        //set TextName

        string skinNAme = string.Empty;
        switch (skinType)
        {
            case 0:
                skinNAme = SkinManager.Instance.GetBug_CommonItemList().itemList[index - 2].Name;
                break;
            case 1:
                index -= _CommonCount;
                skinNAme = SkinManager.Instance.GetBug_UncommonItemList().itemList[index - 2].Name;
                break;
            case 2:
                index -= _UncommonCount;
                skinNAme = SkinManager.Instance.GetBug_RareItemList().itemList[index - 2].Name;
                break;
            case 3:
                index -= _RareCount;
                skinNAme = SkinManager.Instance.GetBug_EpicItemList().itemList[index - 2].Name;
                break;
            case 4:
                index -= _EpicCount;
                skinNAme = SkinManager.Instance.GetBug_LegendaryItemList().itemList[index - 2].Name;
                break;
        }
        txtName.text = skinNAme;
    }
    /// <summary>
    /// Does nothing until AddContent sets _isInit. The scaling pass turns x into the centered slot
    /// (number) and enlarges it and its two neighbours; the later steps run only when the strip is
    /// not tweening and the panel is active.
    /// </summary>
    void Update()
    {
        // update scale
        if (_isMovingTaget)
        {
            return;
        }
        if (_isMoving && _isInit)
        {
            float temp;
            // temp = x - 400 and number = round(temp / -200): x = -250 gives temp -650 and number
            // 3, from 3.25 rounded.
            temp = (ContentViewTransform.localPosition.x - 400);
            int number = Mathf.RoundToInt(temp / -200);

            // Real slots only; the two padding slots at each end are never scaled.
            for (int i = 2; i < MaxCount - 2; i++)
            {
                if (i == number || i == number + 1 || i == (number - 1))
                {
                    // distance is 0 for the centered slot and 200 for a neighbour exactly one step
                    // away. At 0 the scale is 2.6, the font 36 and the label lowered by 100; at
                    // 100 they are 1.8, 28 and -50; at 200 the formula gives scale 1, font 20 and
                    // y 0, the same values as the far branch, so sizes change without a jump.
                    float distance = Mathf.Abs(((i - 2) * -200 * (-1)) - (temp * -1));
                    distance = Mathf.Abs(400 - distance);
                    if (distance > 200)
                    {
                        _listImage[i].transform.localScale = Vector3.one;
                        _listImageBlock[i].transform.localScale = Vector3.one;
                        _listText[i].fontSize = 20;
                        ExtensionHelper.SetLocalPositionY(_listText[i].transform,0);
                    }
                    else
                    {
                        _listImage[i].transform.localScale = Vector3.one * (2.6f - ((distance) * 0.008f));
                        _listImageBlock[i].transform.localScale = Vector3.one * (2.6f - ((distance) * 0.008f));
                        _listText[i].fontSize = 10 + (int)(_listImage[i].transform.localScale.x * 10);
                        ExtensionHelper.SetLocalPositionY(_listText[i].transform,-100 + (distance / 2));
                    }
                }
                else
                {
                    _listImage[i].transform.localScale = Vector3.one;
                    _listImageBlock[i].transform.localScale = Vector3.one;
                    _listText[i].fontSize = 20;
                    ExtensionHelper.SetLocalPositionY(_listText[i].transform, 0);
                }
            }
            return;
        }
        // update chon cai panel o before from localposition 
        if (_isInit)
        {
            // Same scaling pass as the _isMoving branch; here it is followed by pinning or
            // snapping, the UpName refresh and clamping.
            float temp;
            temp = (ContentViewTransform.localPosition.x - 400);
            int number = Mathf.RoundToInt(temp / -200);

            for (int i = 2; i < MaxCount - 2; i++)
            {
                if (i == number || i == number + 1 || i == (number - 1))
                {
                    float distance = Mathf.Abs(((i - 2) * -200 * (-1)) - (temp * -1));
                    distance = Mathf.Abs(400 - distance);
                    if (distance > 200)
                    {
                        _listImage[i].transform.localScale = Vector3.one;
                        _listImageBlock[i].transform.localScale = Vector3.one;
                        _listText[i].fontSize = 20;
                        ExtensionHelper.SetLocalPositionY(_listText[i].transform, 0);
                    }
                    else
                    {
                        _listImage[i].transform.localScale = Vector3.one * (2.6f - ((distance) * 0.008f));
                        _listImageBlock[i].transform.localScale = Vector3.one * (2.6f - ((distance) * 0.008f));
                        _listText[i].fontSize = 10 + (int)(_listImage[i].transform.localScale.x * 10);
                        ExtensionHelper.SetLocalPositionY(_listText[i].transform, -100 + (distance / 2));
                    }
                }
                else
                {
                    _listImage[i].transform.localScale = Vector3.one;
                    _listImageBlock[i].transform.localScale = Vector3.one;
                    _listText[i].fontSize = 20;
                    ExtensionHelper.SetLocalPositionY(_listText[i].transform, 0);

                }
            }
            // While the panel is inactive the strip is held on oldIndex, so dragging cannot move
            // it.
            if (_isActive == false)
            {
                ResetStay();
                return;
            }
            // update chon cai panel o giua so voi localposition
            if (_isUpdateDone == false)
            {
                return;
            }
            // UpName refreshes the texts and select button only when number differs from oldIndex,
            // and reopens _isUpdateDone.
            _isUpdateDone = false;
            UpName(number);
            if (Input.GetMouseButtonDown(0))
            {
                _isFocus = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                _isFocus = false;
            }
            // After release, each frame moves x 20% of the way toward the centered slot's
            // position: from x = -250 with number 3 the target is -200 and the new x is -240.
            // Padding slots are never snap targets.
            if (_isFocus == false && number > 1 && number < MaxCount - 2)
            {
                Vector3 temp2 = new Vector3((number - 2) * -200, ContentViewTransform.localPosition.y, ContentViewTransform.localPosition.z);
                Vector3 temC = Vector3.Lerp(ContentViewTransform.localPosition, temp2, 0.2f);
                ExtensionHelper.SetLocalPositionX(ContentViewTransform, temC.x);
            }

            // update Stop x 
            numberIndexStart = (StartIndex - 2) * -200;
            numberIndexEnd = ((EndIndex - 1) * -200) + 200;
            // numberIndexStart is the x that centers StartIndex, and numberIndexEnd simplifies to
            // (EndIndex - 2) * -200, the x that centers EndIndex. With StartIndex 7 and EndIndex
            // 9, x is held between -1000 and -1400, and at either limit the deceleration rate is
            // set to 0 to stop the remaining fling.
            if (ContentViewTransform.localPosition.x > (numberIndexStart))
            {
                scrollRectShop.decelerationRate = 0;
                ExtensionHelper.SetLocalPositionX(ContentViewTransform, numberIndexStart);
            }
            else if (ContentViewTransform.localPosition.x < (numberIndexEnd))
            {
                scrollRectShop.decelerationRate = 0;
                ExtensionHelper.SetLocalPositionX(ContentViewTransform, numberIndexEnd);
            }
            else
            {
                scrollRectShop.decelerationRate = 0.2f;
            }
        }
        //end update
    }
    /// <summary>
    /// Destroys every slot object, empties the item, image and overlay lists, and returns x to -400
    /// with oldIndex 4. The text, model, block and canvas group lists and _isInit are left as they
    /// are, so AddContent returns at once until Init runs again.
    /// </summary>
    public void ResetPanelShopBee()
    {
        foreach (GameObject item in _listItem)
        {
            Destroy(item);
        }
        _listShopBee = new List<ShopBeeModel>();
        _listItem = new List<GameObject>();
        _listImage = new List<GameObject>();
        _listImageBlock = new List<GameObject>();

        // reset
        ExtensionHelper.SetLocalPositionX(ContentViewTransform, -400);
        oldIndex = 4;
    }

    /// <summary>
    /// Puts x back on the slot oldIndex; oldIndex 5 gives x = -600.
    /// </summary>
    public void ResetStay()
    {
        ExtensionHelper.SetLocalPositionX(ContentViewTransform, (oldIndex - 2) * -200);
    }

    /// <summary>
    /// Linear search of the saved bugs for the first entry with this skin id and rarity; returns
    /// its count, or 0 when there is none, which AddContent treats as not owned.
    /// </summary>
    public int checkHaveBug(int skinID, int bugRare)
    {
        foreach (BugSkinModel item in SaveGameManager.SaveDataGame.ListBug)
        {
            if (item.skinId == skinID && item.bugRare == bugRare)
            {
                return item.number;
            }
        }
        return 0;
    }
    /// <summary>
    /// Refreshes the real slots against the save data, rebuilding _listBlock from scratch. A saved
    /// entry on a slot whose count was 0 when built gets the unlocked look; slots with no saved
    /// entry get the BLockSkin look and go back on _listBlock. The models' counts are not changed
    /// here, so the choice between the two saved branches keeps using the counts from AddContent.
    /// </summary>
    public void UpdateShopSave()
    {
        _listBlock = new List<int>();
        int checkCount = 0;
        for (int i = 2; i < (_listBugSkinModel.Count - 2); i++)
        {
            BugSkinModel bugSkin = _listBugSkinModel[i];
            BugSkinModel bugSkinSave = SaveGameManager.SaveDataGame.FindSkin(bugSkin.skinId, bugSkin.bugRare);
            if (bugSkinSave != null)
            {
                if (bugSkin.number == 0)
                {
                    UnLockSkin(bugSkinSave.skinId, bugSkinSave.bugRare, bugSkinSave.number, i);
                }
                else
                {
                    var gameObjectContent = _listItem[i];
                    // Slot was owned when built: only its count label is updated.
                    gameObjectContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Format("{0}/99", bugSkinSave.number);
                }
            }
            else
            {
                BLockSkin(bugSkin.skinId, bugSkin.bugRare, i);
            }
            checkCount++;
        }

        // Counts saved entries against the real slots; the 4 removes the padding slots.
        txtBugCount.text = string.Format("{0}/{1}", SaveGameManager.SaveDataGame.ListBug.Count, _listBugSkinModel.Count - 4);

        // update select button
        float index;
        // Same x-to-slot formula as Update; if the centered slot is now blocked, the select button
        // is hidden at once.
        index = (ContentViewTransform.localPosition.x - 400);
        int indexInt = Mathf.RoundToInt(index / -200);
        if (CheckBlock(indexInt))
        {
            LeanTween.scale(btnSelect.gameObject, Vector3.zero, 0.1f);
            btnSelect.gameObject.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Returns the first slot index whose model matches, or -1. Real skins are built with ids from
    /// 1, so id 0 with rarity 0 would match padding slot 0.
    /// </summary>
    public int FindBugShop(int skinID, int bugRare)
    {
        for (int i = 0; i < _listBugSkinModel.Count; i++)
        {
            BugSkinModel index = _listBugSkinModel[i];
            if (index.skinId == skinID && index.bugRare == bugRare)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Unlocked look for one slot: icon fully white, overlay (child 1) fully transparent, count
    /// label visible as n/99, and the icon's own child image made opaque. It does not touch
    /// _listBlock, so a caller has to rebuild that list as UpdateShopSave does.
    /// </summary>
    public void UnLockSkin(int skinID, int bugRare, int number, int indexSkin)
    {
        var gameObjectContent = _listItem[indexSkin];
        var tempColor = gameObjectContent.transform.GetChild(0).gameObject.GetComponent<Image>().color;
        tempColor = new Vector4(1f, 1f, 1f, 1f);
        gameObjectContent.transform.GetChild(0).gameObject.GetComponent<Image>().color = tempColor;
        tempColor = gameObjectContent.transform.GetChild(1).gameObject.GetComponent<Image>().color;
        tempColor = new Vector4(1f, 1f, 1f, 0f);
        gameObjectContent.transform.GetChild(1).gameObject.GetComponent<Image>().color = tempColor;
        tempColor = gameObjectContent.transform.GetChild(2).gameObject.GetComponent<Text>().color;
        tempColor.a = 1f;
        gameObjectContent.transform.GetChild(2).gameObject.GetComponent<Text>().color = tempColor;

        gameObjectContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Format("{0}/99", number);


        var image = gameObjectContent.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.GetComponent<Image>();
        var tempColor2 = image.color;
        tempColor2.a = 1f;
        image.color = tempColor2;
    }
    /// <summary>
    /// Locked look used by UpdateShopSave: icon tinted blue-grey, overlay opaque, label hidden by
    /// alpha 0, and the slot added to _listBlock. The tint differs from the 0.3 grey that BlockBug
    /// uses when slots are first built.
    /// </summary>
    public void BLockSkin(int skinID, int bugRare, int indexSkin)
    {
        var gameObjectContent = _listItem[indexSkin];
        var tempColor = gameObjectContent.transform.GetChild(0).gameObject.GetComponent<Image>().color;
        tempColor = new Vector4(0.53f, 0.58f, 0.75f, 1f);
        gameObjectContent.transform.GetChild(0).gameObject.GetComponent<Image>().color = tempColor;
        tempColor = gameObjectContent.transform.GetChild(1).gameObject.GetComponent<Image>().color;
        tempColor = Vector4.one;
        gameObjectContent.transform.GetChild(1).gameObject.GetComponent<Image>().color = tempColor;
        tempColor = gameObjectContent.transform.GetChild(2).gameObject.GetComponent<Text>().color;
        tempColor.a = 0f;
        gameObjectContent.transform.GetChild(2).gameObject.GetComponent<Text>().color = tempColor;

        _listBlock.Add(indexSkin);
    }

    /// <summary>
    /// Builds every slot once, and later calls return at once while _isInit is true. The order is
    /// two padding slots, one slot per skin for tiers 0 to 4 with skin ids 1 up to that tier's
    /// count, then two more padding slots, so a skin's slot index is its zero-based position across
    /// tiers plus 2.
    /// </summary>
    public void AddContent()
    {
        if (_isInit == true)
        {
            return;
        }
        for (int i = 0; i < 2; i++)
        {
            // Padding slot: icon alpha 0, empty label and a model with id 0 and count -1.
            GameObject newContent = Instantiate(PanelTemplate, PanelTemplate.transform.position, PanelTemplate.transform.rotation);
            newContent.transform.SetParent(ContentViewTransform);
            newContent.transform.localScale = Vector3.one;
            var color = newContent.transform.GetChild(0).gameObject.GetComponent<Image>().color;
            color.a = 0f;
            newContent.transform.GetChild(0).gameObject.GetComponent<Image>().color = color;
            _listImage.Add(newContent.transform.GetChild(0).gameObject);
            _listImageBlock.Add(newContent.transform.GetChild(1).gameObject);
            _listItem.Add(newContent);
            _listText.Add(newContent.transform.GetChild(2).gameObject.GetComponent<Text>());
            _listBugSkinModel.Add(new BugSkinModel(0, 0, -1));
            newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Empty;
        }
        bugRare = 0;
        MaxCount = SkinManager.Instance.GetBug_CommonItemList().itemList.Count;
        for (int i = 1; i < (MaxCount + 1); i++)
        {
            //added
            GameObject newContent = Instantiate(PanelTemplate, PanelTemplate.transform.position, PanelTemplate.transform.rotation);
            newContent.transform.SetParent(ContentViewTransform);
            newContent.transform.localScale = Vector3.one;

            var bugIcon = SkinManager.Instance.getBugSprite(i, bugRare);
            newContent.transform.GetChild(0).GetComponent<Image>().sprite = bugIcon;
            _listImage.Add(newContent.transform.GetChild(0).gameObject);
            _listItem.Add(newContent);
            _listImageBlock.Add(newContent.transform.GetChild(1).gameObject);
            _listText.Add(newContent.transform.GetChild(2).gameObject.GetComponent<Text>());
            //checkhave bug
            int numbber = checkHaveBug(i, bugRare);
            if (numbber == 0)
            {
                BlockBug(newContent);
                // _listImage.Count - 1 is the index of the slot just added, since every list grew
                // by one for it.
                _listBlock.Add((_listImage.Count - 1));
            }
            //added to list
            _listBugSkinModel.Add(new BugSkinModel(i, bugRare, numbber));
            if (numbber == 0)
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Format("{0}/99", numbber);
            }
        }
        // =============================================rare 1
        bugRare = 1;
        // Tiers 1 to 4 repeat the Common loop with their own rarity and item list.
        MaxCount = SkinManager.Instance.GetBug_UncommonItemList().itemList.Count;
        for (int i = 1; i < (MaxCount + 1); i++)
        {
            //added
            GameObject newContent = Instantiate(PanelTemplate, PanelTemplate.transform.position, PanelTemplate.transform.rotation);
            newContent.transform.SetParent(ContentViewTransform);
            newContent.transform.localScale = Vector3.one;

            var bugIcon = SkinManager.Instance.getBugSprite(i, bugRare);
            newContent.transform.GetChild(0).GetComponent<Image>().sprite = bugIcon;
            _listImage.Add(newContent.transform.GetChild(0).gameObject);
            _listItem.Add(newContent);
            _listImageBlock.Add(newContent.transform.GetChild(1).gameObject);
            _listText.Add(newContent.transform.GetChild(2).gameObject.GetComponent<Text>());
            //checkhave bug
            int numbber = checkHaveBug(i, bugRare);
            if (numbber == 0)
            {
                BlockBug(newContent);
                _listBlock.Add((_listImage.Count - 1));
            }
            //added to list
            _listBugSkinModel.Add(new BugSkinModel(i, bugRare, numbber));
            if (numbber == 0)
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Format("{0}/99", numbber);
            }
        }
        // =============================================rare 2
        bugRare = 2;
        MaxCount = SkinManager.Instance.GetBug_RareItemList().itemList.Count;
        for (int i = 1; i < (MaxCount + 1); i++)
        {
            //added
            GameObject newContent = Instantiate(PanelTemplate, PanelTemplate.transform.position, PanelTemplate.transform.rotation);
            newContent.transform.SetParent(ContentViewTransform);
            newContent.transform.localScale = Vector3.one;

            var bugIcon = SkinManager.Instance.getBugSprite(i, bugRare);
            newContent.transform.GetChild(0).GetComponent<Image>().sprite = bugIcon;
            _listImage.Add(newContent.transform.GetChild(0).gameObject);
            _listItem.Add(newContent);
            _listImageBlock.Add(newContent.transform.GetChild(1).gameObject);
            _listText.Add(newContent.transform.GetChild(2).gameObject.GetComponent<Text>());
            //checkhave bug
            int numbber = checkHaveBug(i, bugRare);
            if (numbber == 0)
            {
                BlockBug(newContent);
                _listBlock.Add((_listImage.Count - 1));
            }
            //added to list
            _listBugSkinModel.Add(new BugSkinModel(i, bugRare, numbber));
            if (numbber == 0)
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Format("{0}/99", numbber);
            }
        }
        bugRare = 3;
        MaxCount = SkinManager.Instance.GetBug_EpicItemList().itemList.Count;
        for (int i = 1; i < (MaxCount + 1); i++)
        {
            //added
            GameObject newContent = Instantiate(PanelTemplate, PanelTemplate.transform.position, PanelTemplate.transform.rotation);
            newContent.transform.SetParent(ContentViewTransform);
            newContent.transform.localScale = Vector3.one;

            var bugIcon = SkinManager.Instance.getBugSprite(i, bugRare);
            newContent.transform.GetChild(0).GetComponent<Image>().sprite = bugIcon;
            _listImage.Add(newContent.transform.GetChild(0).gameObject);
            _listItem.Add(newContent);
            _listImageBlock.Add(newContent.transform.GetChild(1).gameObject);
            _listText.Add(newContent.transform.GetChild(2).gameObject.GetComponent<Text>());
            //checkhave bug
            int numbber = checkHaveBug(i, bugRare);
            if (numbber == 0)
            {
                BlockBug(newContent);
                _listBlock.Add((_listImage.Count - 1));
            }
            //added to list
            _listBugSkinModel.Add(new BugSkinModel(i, bugRare, numbber));
            if (numbber == 0)
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Format("{0}/99", numbber);
            }
        }
        bugRare = 4;
        MaxCount = SkinManager.Instance.GetBug_LegendaryItemList().itemList.Count;
        for (int i = 1; i < (MaxCount + 1); i++)
        {
            //added
            GameObject newContent = Instantiate(PanelTemplate, PanelTemplate.transform.position, PanelTemplate.transform.rotation);
            newContent.transform.SetParent(ContentViewTransform);
            newContent.transform.localScale = Vector3.one;

            var bugIcon = SkinManager.Instance.getBugSprite(i, bugRare);
            newContent.transform.GetChild(0).GetComponent<Image>().sprite = bugIcon;
            _listImage.Add(newContent.transform.GetChild(0).gameObject);
            _listItem.Add(newContent);
            _listImageBlock.Add(newContent.transform.GetChild(1).gameObject);
            _listText.Add(newContent.transform.GetChild(2).gameObject.GetComponent<Text>());
            //checkhave bug
            int numbber = checkHaveBug(i, bugRare);
            if (numbber == 0)
            {
                BlockBug(newContent);
                _listBlock.Add((_listImage.Count - 1));
            }
            //added to list
            _listBugSkinModel.Add(new BugSkinModel(i, bugRare, numbber));
            if (numbber == 0)
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Empty;
            }
            else
            {
                newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Format("{0}/99", numbber);
            }
        }
        for (int i = 0; i < 2; i++)
        {
            GameObject newContent = Instantiate(PanelTemplate, PanelTemplate.transform.position, PanelTemplate.transform.rotation);
            newContent.transform.SetParent(ContentViewTransform);
            newContent.transform.localScale = Vector3.one;
            var color = newContent.transform.GetChild(0).gameObject.GetComponent<Image>().color;
            color.a = 0f;
            newContent.transform.GetChild(0).gameObject.GetComponent<Image>().color = color;
            _listImage.Add(newContent.transform.GetChild(0).gameObject);
            _listItem.Add(newContent);
            _listImageBlock.Add(newContent.transform.GetChild(1).gameObject);
            _listText.Add(newContent.transform.GetChild(2).gameObject.GetComponent<Text>());
            _listBugSkinModel.Add(new BugSkinModel(0, 0, -1));
            newContent.transform.GetChild(2).gameObject.GetComponent<Text>().text = string.Empty;
        }
        // MaxCount becomes the total slot count: all skins plus the four padding slots.
        MaxCount = _LegendaryCount + 4;
        txtBugCount.text = string.Format("{0}/{1}", SaveGameManager.SaveDataGame.ListBug.Count, _listBugSkinModel.Count - 4);

        // setup list item can group
        _listItemCanvasGroup = new List<CanvasGroup>();
        // Each slot's template has to carry a CanvasGroup, since SplitScrollView fades slots
        // through this list.
        for (int i = 0; i < _listItem.Count; i++)
        {
            _listItemCanvasGroup.Add(_listItem[i].gameObject.GetComponent<CanvasGroup>());
        }
        // Set last, so Update waits until the lists are complete.
        _isInit = true;
    }
    /// <summary>
    /// Locked look applied while building: icon dark grey, overlay opaque, label hidden. Unlike
    /// BLockSkin it does not add to _listBlock; AddContent does that itself.
    /// </summary>
    private void BlockBug(GameObject gameObjectContent)
    {
        var tempColor = gameObjectContent.transform.GetChild(0).gameObject.GetComponent<Image>().color;
        tempColor = new Vector4(0.3f, 0.3f, 0.3f, 1f);
        gameObjectContent.transform.GetChild(0).gameObject.GetComponent<Image>().color = tempColor;
        tempColor = gameObjectContent.transform.GetChild(1).gameObject.GetComponent<Image>().color;
        tempColor = Vector4.one;
        gameObjectContent.transform.GetChild(1).gameObject.GetComponent<Image>().color = tempColor;
        tempColor = gameObjectContent.transform.GetChild(2).gameObject.GetComponent<Text>().color;
        tempColor.a = 0f;
        gameObjectContent.transform.GetChild(2).gameObject.GetComponent<Text>().color = tempColor;
    }
    /// <summary>
    /// Sets the rarity label and takes its color from PanelTree's list at the same index, with
    /// alpha forced to 1; values outside 0 to 4 leave the label unchanged.
    /// </summary>
    private void SetTypeText(int bugRare)
    {
        switch (bugRare)
        {
            case 0:
                txtType.text = "Common";
                Vector3 temColor = PanelTree.Instance._listNameGiftColor[0];
                Color rareColor = new Color(temColor.x, temColor.y, temColor.z, 1);
                txtType.color = rareColor;
                break;
            case 1:
                txtType.text = "Uncommon";
                Vector3 temColor2 = PanelTree.Instance._listNameGiftColor[1];
                Color rareColor2 = new Color(temColor2.x, temColor2.y, temColor2.z, 1);
                txtType.color = rareColor2;
                break;
            case 2:
                txtType.text = "Rare";
                Vector3 temColor3 = PanelTree.Instance._listNameGiftColor[2];
                Color rareColor3 = new Color(temColor3.x, temColor3.y, temColor3.z, 1);
                txtType.color = rareColor3;
                break;
            case 3:
                txtType.text = "Epic";
                Vector3 temColor4 = PanelTree.Instance._listNameGiftColor[3];
                Color rareColor4 = new Color(temColor4.x, temColor4.y, temColor4.z, 1);
                txtType.color = rareColor4;
                break;
            case 4:
                txtType.text = "Legendary";
                Vector3 temColor5 = PanelTree.Instance._listNameGiftColor[4];
                Color rareColor5 = new Color(temColor5.x, temColor5.y, temColor5.z, 1);
                txtType.color = rareColor5;
                break;
        }
    }
    /// <summary>
    /// Called from Update on active frames with the centered slot. An unchanged slot only reopens
    /// the button and update flags. A new slot is stored in oldIndex even when it is padding, but
    /// only a real slot refreshes the select button (Selected, hidden when blocked, otherwise
    /// Select), the rarity label and the name; only the loop pass where i equals index does work.
    /// </summary>
    public void UpName(int index)
    {
        if (oldIndex == index)
        {
            _isBtnUpDone = true;
            _isBtnDownDone = true;
            _isUpdateDone = true;
            return;
        }
        oldIndex = index;

        if (index > 1 && index < MaxCount - 2)
            for (int i = 2; i < MaxCount - 2; i++)
            {
                if (i == index)
                {
                    if (index == selectedIndex)
                    {
                        LeanTween.scale(btnSelect.gameObject, Vector3.one, 0.1f);
                        ButtonSelectedActive();
                    }
                    else if (CheckBlock(i))
                    {
                        // Setting the scale directly makes the button vanish at once rather than
                        // after the tween.
                        LeanTween.scale(btnSelect.gameObject, Vector3.zero, 0.1f);
                        btnSelect.gameObject.transform.localScale = Vector3.zero;
                    }
                    else
                    {
                        LeanTween.scale(btnSelect.gameObject, Vector3.one, 0.1f);
                        ButtonSelectActive();
                    }
                    CheckRare(index);
                    SetTextName(bugRare, index);
                }
            }
        _isUpdateDone = true;
    }
    /// <summary>
    /// Turns a slot index into zero-based order and finds the first running total it is under. With
    /// totals 5, 8, 10, 11 and 12, slot 9 gives 7, which is below 8, so tier 1. An index past every
    /// total leaves bugRare as it was.
    /// </summary>
    private void CheckRare(int index)
    {
        index -= 2;
        if (index < _CommonCount)
        {
            bugRare = 0;
        }
        else if (index < _UncommonCount)
        {
            bugRare = 1;
        }
        else if (index < _RareCount)
        {
            bugRare = 2;
        }
        else if (index < _EpicCount)
        {
            bugRare = 3;
        }
        else if (index < _LegendaryCount)
        {
            bugRare = 4;
        }
        SetTypeText(bugRare);
    }

    /// <summary>
    /// Linear search of _listBlock; true when the slot is marked as not owned.
    /// </summary>
    bool CheckBlock(int checkIndex)
    {
        for (int i = 0; i < _listBlock.Count; i++)
        {
            if (_listBlock[i] == checkIndex)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Selects the centered slot; ignored when it is blocked or already selected. The slot index
    /// and its model are written to the save data and saved, and _isActive ends set to true even if
    /// the panel was inactive before.
    /// </summary>
    public void ButtonSelect()
    {
        if (CheckBlock(oldIndex))
        {
            return;
        }

        if (selectedIndex == oldIndex)
        {
            return;
        }
        _isActive = false;
        selectedIndex = oldIndex;
        mainSkinChoosed = _listBugSkinModel[selectedIndex];
        imgSelected.gameObject.SetActive(true);
        imgSelect.gameObject.SetActive(false);
        txtSelect.text = "Selected!";
        SaveGameManager.SaveDataGame.SkinSelectedIndex = selectedIndex;
        SaveGameManager.SaveDataGame.SkinSelected = mainSkinChoosed;
        SaveGameManager.SaveGame();
        _isActive = true;
    }
    /// <summary>
    /// Jumps to one skin: skinCount is its zero-based position across tiers, the previous tier's
    /// running total plus skinID - 1, and x = skinCount * -200 centers slot skinCount + 2. With
    /// totals 5, 8, 10, skin type 2 and id 1 give skinCount 8, x = -1600 and slot 10.
    /// _isMovingTaget freezes Update for the 0.2 second tween, while the labels and bubble
    /// highlight change at once.
    /// </summary>
    public void MoveToTaGetBug(int skinType, int skinID)
    {
        _isMovingTaget = true;
        scrollRectShop.decelerationRate = 0;
        int skinCount = skinID - 1;
        float temppPos = skinCount * -200;
        float time = Mathf.Abs(skinCount - oldIndex) * 0.01f;
        switch (skinType)
        {
            case 1:
                skinCount = _CommonCount + skinID - 1;
                temppPos = skinCount * -200;
                time = Mathf.Abs(skinCount - oldIndex) * 0.01f;
                break;
            case 2:
                skinCount = _UncommonCount + skinID - 1;
                temppPos = skinCount * -200;
                time = Mathf.Abs(skinCount - oldIndex) * 0.01f;
                break;
            case 3:
                skinCount = _RareCount + skinID - 1;
                temppPos = skinCount * -200;
                time = Mathf.Abs(skinCount - oldIndex) * 0.01f;
                break;
            case 4:
                skinCount = _EpicCount + skinID - 1;
                temppPos = skinCount * -200;
                time = Mathf.Abs(skinCount - oldIndex) * 0.01f;
                break;
        }

        //btn bubble
        ButtonBubCheckActive(skinType);
        SetTypeText(skinType);
        SetTextName(skinType, skinCount + 2);
        // On completion the visible range is set, oldIndex becomes the new slot so the next UpName
        // sees no change, scrolling deceleration is restored, and the select button shows its
        // Select state.
        LeanTween.moveLocalX(ContentView, temppPos, 0.2f).setOnComplete(() =>
        {
            SplitScrollView(skinType);
            oldIndex = skinCount + 2;
            _isMovingTaget = false;
            scrollRectShop.decelerationRate = 0.2f;
            btnSelect.gameObject.transform.localScale = Vector3.one;
            ButtonSelectActive();
        });
    }

    /// <summary>
    /// The two states of the select button differ only in which image is active and in the label.
    /// </summary>
    private void ButtonSelectActive()
    {
        imgSelected.gameObject.SetActive(false);
        imgSelect.gameObject.SetActive(true);
        txtSelect.text = "Select!";
    }

    private void ButtonSelectedActive()
    {
        imgSelected.gameObject.SetActive(true);
        imgSelect.gameObject.SetActive(false);
        txtSelect.text = "Selected!";
    }

    /// <summary>
    /// Turns a tier into its slot range: from the previous running total plus 2 for the padding, to
    /// its own total plus 1, which is its last skin's slot. With totals 5 and 8, tier 1 gives slots
    /// 7 to 9. Slots outside the range, padding included, get alpha 0, and Update clamps scrolling
    /// to the same range.
    /// </summary>
    private void SplitScrollView(int numberButton)
    {
        switch (numberButton)
        {
            case 0:
                StartIndex = 0;
                EndIndex = _CommonCount;
                break;
            case 1:
                StartIndex = _CommonCount;
                EndIndex = _UncommonCount;
                break;
            case 2:
                StartIndex = _UncommonCount;
                EndIndex = _RareCount;
                break;
            case 3:
                StartIndex = _RareCount;
                EndIndex = _EpicCount;
                break;
            case 4:
                StartIndex = _EpicCount;
                EndIndex = _LegendaryCount;
                break;
        }
        StartIndex = StartIndex + 2;
        EndIndex = EndIndex + 1;

        for (int i = 0; i < _listItem.Count; i++)
        {
            if (i < StartIndex || i > EndIndex)
            {
                _listItemCanvasGroup[i].alpha = 0f;
            }
            else
            {
                _listItemCanvasGroup[i].alpha = 1f;
            }
        }


    }

    /// <summary>
    /// Tweens x to the first slot of a tier: the previous running total times -200, so 5 * -200 =
    /// -1000 centers slot 7, the first uncommon skin. The value set before the switch equals case
    /// 1. During the tween _isMoving limits Update to rescaling; on completion the range and
    /// scrolling are restored, and the next Update refreshes the labels through UpName.
    /// </summary>
    public void ButtonBub(int numberButton)
    {
        // btn state
        _isMoving = true;
        scrollRectShop.decelerationRate = 0;
        float temppPos = _CommonCount * -200;
        float time = Mathf.Abs(_CommonCount - oldIndex) * 0.01f;
        switch (numberButton)
        {
            case 0:
                temppPos = 0;
                time = Mathf.Abs((0) - oldIndex) * 0.01f;
                break;
            case 1:
                temppPos = _CommonCount * -200;
                time = Mathf.Abs(_CommonCount - oldIndex) * 0.01f;
                break;
            case 2:
                temppPos = _UncommonCount * -200;
                time = Mathf.Abs(_UncommonCount - oldIndex) * 0.01f;
                break;
            case 3:
                temppPos = _RareCount * -200;
                time = Mathf.Abs(_RareCount - oldIndex) * 0.01f;
                break;
            case 4:
                temppPos = _EpicCount * -200;
                time = Mathf.Abs(_EpicCount - oldIndex) * 0.01f;
                break;
        }
        LeanTween.moveLocalX(ContentView, temppPos, 0.2f).setOnComplete(() =>
        {
            //hide other item

            SplitScrollView(numberButton);
            _isMoving = false;
            scrollRectShop.decelerationRate = 0.2f;
        });
    }
    /// <summary>
    /// Highlights one bubble in full color at scale 1.4 and greys the rest at scale 1.2. A value
    /// equal to the bubble count, 5 for the select button, changes nothing.
    /// </summary>
    void ButtonBubCheckActive(int numberButton)
    {
        if (numberButton == _listImageFlower.Count)
        {
            return;
        }
        for (int i = 0; i < _listImageFlower.Count; i++)
        {
            if (numberButton == i)
            {
                Color colorTemp = new Color(1, 1, 1, 1);
                _listImageFlower[i].color = colorTemp;
                LeanTween.scale(_listImageFlower[i].gameObject, Vector3.one * 1.4f, 0.2f);
                //active
            }
            else
            {
                Color colorTemp = new Color(0.5f, 0.5f, 0.5f, 1);
                _listImageFlower[i].color = colorTemp;
                LeanTween.scale(_listImageFlower[i].gameObject, Vector3.one * 1.2f, 0.1f);
            }
        }
    }

    /// <summary>
    /// Press feedback for bubbles 0 to 4 and the select button 5: plays the tap sound, shrinks the
    /// button to 0.8 and updates the bubble highlight. _isBtnDownDone blocks another press until
    /// the tween completes; other numbers start no tween, so the flag reopens only through UpName.
    /// </summary>
    public void AniButtonDown(int btnNumber)
    {
        if (_isBtnDownDone == false)
        {
            return;
        }
        _isBtnDownDone = false;
        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap", 1f);
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(btnBub.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
            case 1:
                LeanTween.scale(btnBub1.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
            case 2:
                LeanTween.scale(btnBub2.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
            case 3:
                LeanTween.scale(btnBub3.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
            case 4:
                LeanTween.scale(btnBub4.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
            case 5:
                LeanTween.scale(btnSelect.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
        }
        ButtonBubCheckActive(btnNumber);
    }
    /// <summary>
    /// Release feedback: scales the button back to 1 and, for a bubble (below 5), starts the jump
    /// to that tier through ButtonBub.
    /// </summary>
    public void AniButtonUp(int btnNumber)
    {
        if (_isBtnUpDone == false)
        {
            return;
        }
        _isBtnUpDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(btnBub.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            case 1:
                LeanTween.scale(btnBub1.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            case 2:
                LeanTween.scale(btnBub2.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            case 3:
                LeanTween.scale(btnBub3.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            case 4:
                LeanTween.scale(btnBub4.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            case 5:
                LeanTween.scale(btnSelect.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
        }
        if (btnNumber < 5)
        {
            ButtonBub(btnNumber);
        }
    }

    /// <summary>
    /// Activates the object, shows the DoozyUI element and sets _isActive, so Update resumes
    /// snapping and selection.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        ThisUiElement.Show(false);
        _isActive = true;
    }

    /// <summary>
    /// Clears _isActive before hiding, so from the next frame Update holds the strip on oldIndex
    /// through ResetStay.
    /// </summary>
    public void Hide()
    {
        _isActive = false;
        ThisUiElement.Hide(false);
    }
}
