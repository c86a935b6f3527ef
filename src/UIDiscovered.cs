/*
 * Reveal popup for newly collected bugs. AddNewSkin is called once per new bug, writing its sprite
 * into the next of seven slots and counting it in NumSkinCount. MoveIn resets the panel, waits for
 * PanelButton's home delay and pops the panel in. It then lays out and staggers as many gift slots
 * as the count asks for, and counts up the owned and still-missing totals. MoveOut does nothing
 * until _isCanOut is set; it then fades and shrinks everything and clears the count and
 * _haveNewBug for the next round.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using MEC;

public class UIDiscovered : MonoBehaviour
{
    public static UIDiscovered Instance;
    /// <summary>
    /// Bugs added since the last MoveOut; it picks the sprite slot in AddNewSkin and the layout in
    /// MoveIn.
    /// </summary>
    int NumSkinCount = 0;

    public GameObject PanelBlock, PanelDiscovered;
    public GameObject imgButtonOK;
    public Image imgBG;
    public ParticleSystem partiLong;
    public ParticleSystem partiResult;

    public GameObject imgGiftTemplate1, imgGiftTemplate2, imgGiftTemplate3, imgGiftTemplate4, imgGiftTemplate5, imgGiftTemplate6, imgGiftTemplate7;
    public MatrixModel imgGift1, imgGift2, imgGift3, imgGift4, imgGift5, imgGift6, imgGift7;
    public Image imgBug1, imgBug2, imgBug3, imgBug4, imgBug5, imgBug6, imgBug7;

    /// <summary>
    /// Set by AddNewSkin and cleared when MoveOut's shrink completes.
    /// </summary>
    public bool _haveNewBug = false;
    public Text txtBugHave, txtBugNeed;

    /// <summary>
    /// Gate for MoveOut, set one second after the panel settles in MoveIn.
    /// </summary>
    bool _isCanOut = false;
    /// <summary>
    /// Stagger step between gift slots: slot k (from 1) starts growing after (k-1) × 0.05s, e.g.
    /// slot 7 after 0.3s.
    /// </summary>
    float timeAppear = 0.05f;
    /// <summary>
    /// Separate guards for the press and release tweens. Each blocks a repeat of its own tween
    /// until that tween completes.
    /// </summary>
    bool _isBtnUpDone = true, _isBtnDownDone = true;
    float timetool = 0.2f;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Hides the panel and replaces imgGift1 to imgGift3 with new MatrixModel(0, 1) values.
    /// </summary>
    public void Init()
    {
        PanelDiscovered.SetActive(false);
        imgGift1 = new MatrixModel(0, 1);
        imgGift2 = new MatrixModel(0, 1);
        imgGift3 = new MatrixModel(0, 1);
    }

    /// <summary>
    /// Puts the panel and all seven slots at scale zero, so slots the layout skips stay invisible.
    /// It also stops the particles, sets the background alpha to 0, reopens both button guards,
    /// makes the panel fully opaque, sets PanelBlock to y 0 and blanks both counters.
    /// </summary>
    public void Reset()
    {
        PanelBlock.SetActive(true);
        PanelDiscovered.SetActive(true);

        PanelDiscovered.transform.localScale = Vector3.zero;
        imgGiftTemplate1.transform.localScale = Vector3.zero;
        imgGiftTemplate2.transform.localScale = Vector3.zero;
        imgGiftTemplate3.transform.localScale = Vector3.zero;
        imgGiftTemplate4.transform.localScale = Vector3.zero;
        imgGiftTemplate5.transform.localScale = Vector3.zero;
        imgGiftTemplate6.transform.localScale = Vector3.zero;
        imgGiftTemplate7.transform.localScale = Vector3.zero;
        partiLong.Stop();
        partiResult.Stop();

        Color c = imgBG.color;
        c.a = 0;
        imgBG.color = c;

        _isBtnUpDone = true;
        _isBtnDownDone = true;

        CanvasGroup a = PanelDiscovered.gameObject.GetComponent<CanvasGroup>();
        a.alpha = 1;

        PanelBlock.transform.SetLocalPositionY(0f);
        txtBugHave.text = string.Empty;
        txtBugNeed.text = string.Empty;
    }

    public void MoveIn()
    {
        Reset();

        // Nothing visible changes until PanelButton.timeHome plus 0.1s has passed.
        StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(PanelButton.Instance.timeHome + 0.1f, () =>
        {
            MusicGameController.Instance.PlaySoundOneShort("sfx_level_up", 1f);

            // Color is a struct, so the local copy is changed and written back on every update.
            Color ColorBG = imgBG.color;
            LeanTween.value(0, 0.8f, 0.3f).setOnUpdate((float value) => {
                ColorBG.a = value;
                imgBG.color = ColorBG;
            });

            // Pop from 0.4x to 1.2x in 0.2s. The tween below, delayed by the same 0.2s, settles
            // the panel at 1x in 0.1s.
            PanelDiscovered.transform.localScale = Vector3.one * 0.4f;
            LeanTween.scale(PanelDiscovered, Vector3.one * 1.2f, 0.2f).setOnComplete(() => {
                Debug.Log("<====#### NumSkinCount : " + NumSkinCount);
                // Layout by count: 0 or 1 uses MoveOne, 2 to 6 use the matching method, and 7 or
                // more use MoveSeven. For example, a count of 4 calls MoveFour and shows slots 1
                // to 4.
                if (NumSkinCount < 2)
                {
                    MoveOne();
                }
                else if (NumSkinCount < 3)
                {
                    MoveTwo();
                }
                else if (NumSkinCount < 4)
                {
                    MoveThree();
                }
                else if (NumSkinCount < 5)
                {
                    MoveFour();
                }
                else if (NumSkinCount < 6)
                {
                    MoveFive();
                }
                else if (NumSkinCount < 7)
                {
                    MoveSix();
                }
                else
                {
                    MoveSeven();
                }
            });

            LeanTween.scale(PanelDiscovered, Vector3.one, 0.1f).setDelay(0.2f).setOnComplete(() => {
                partiLong.Simulate(0, true);
                partiResult.Simulate(0, true);
                NumberRun();
                StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(1f, () =>
                {
                    _isCanOut = true;
                }));
            });
        }));
    }

    void NumberRun()
    {
        int TempNumskin = NumSkinCount;
        // Still-missing count is all bugs in the shop minus saved bugs, e.g. 30 - 12 = 18.
        int tempBugNeed = PanelShopBee.Instance.BugAllCount - SaveGameManager.SaveDataGame.ListBug.Count;
        float TempNumskinFloat = (float)TempNumskin;
        float tempBugNeedFloat = (float)tempBugNeed;

        // Both counters start after 0.5s and run from 0 to their targets over 0.5s. Each step is
        // truncated to an int, so 2.9 shows as "2".
        LeanTween.value(0f, TempNumskinFloat, 0.5f).setDelay(0.5f).setOnUpdate((float value) => {
            float a = value;
            txtBugHave.text = ((int)a).ToString();
        });
        LeanTween.value(0f, tempBugNeedFloat, 0.5f).setDelay(0.5f).setOnUpdate((float value) => {
            float a = value;
            txtBugNeed.text = ((int)a).ToString();
        });
    }

    public void AddNewSkin(int indexSkin, int bugRare)
    {
        /// Check skin
        _haveNewBug = true;
        Debug.Log("AddNewSkin NumSkinCount : " + NumSkinCount);
        // Fills the slot that matches the current count. From the eighth call on, no sprite is
        // written, but the count still rises.
        switch (NumSkinCount)
        {
            case 0:
                imgBug1.sprite = SkinManager.Instance.getBugSprite(indexSkin,bugRare);
                break;
            case 1:
                imgBug2.sprite = SkinManager.Instance.getBugSprite(indexSkin,bugRare);
                break;
            case 2:
                imgBug3.sprite = SkinManager.Instance.getBugSprite(indexSkin,bugRare);
                break;
            case 3:
                imgBug4.sprite = SkinManager.Instance.getBugSprite(indexSkin,bugRare);
                break;
            case 4:
                imgBug5.sprite = SkinManager.Instance.getBugSprite(indexSkin, bugRare);
                break;
            case 5:
                imgBug6.sprite = SkinManager.Instance.getBugSprite(indexSkin, bugRare);
                break;
            case 6:
                imgBug7.sprite = SkinManager.Instance.getBugSprite(indexSkin, bugRare);
                break;
            default:
                break;
        }
        NumSkinCount++;
    }

    /// <summary>
    /// Two rows: slots 1, 4 and 6 sit at y 100, and slots 2, 3, 5 and 7 at y 40, spread from x -190
    /// to 190. They appear in index order, which is not strictly left to right.
    /// </summary>
    void MoveSeven()
    {
        Debug.Log("<===### Move 7");
        imgGiftTemplate1.transform.SetLocalPositionX(-130f);
        imgGiftTemplate1.transform.SetLocalPositionY(100f);

        imgGiftTemplate2.transform.SetLocalPositionX(-190f);
        imgGiftTemplate2.transform.SetLocalPositionY(40f);

        imgGiftTemplate3.transform.SetLocalPositionX(-65f);
        imgGiftTemplate3.transform.SetLocalPositionY(40f);

        imgGiftTemplate4.transform.SetLocalPositionX(0f);
        imgGiftTemplate4.transform.SetLocalPositionY(100f);

        imgGiftTemplate5.transform.SetLocalPositionX(60);
        imgGiftTemplate5.transform.SetLocalPositionY(40f);

        imgGiftTemplate6.transform.SetLocalPositionX(130f);
        imgGiftTemplate6.transform.SetLocalPositionY(100f);

        imgGiftTemplate7.transform.SetLocalPositionX(190);
        imgGiftTemplate7.transform.SetLocalPositionY(40f);

        /// Anime show
        BugNewAppear(imgGiftTemplate1, 0);
        BugNewAppear(imgGiftTemplate2, timeAppear);
        BugNewAppear(imgGiftTemplate3, timeAppear * 2);
        BugNewAppear(imgGiftTemplate4, timeAppear * 3);
        BugNewAppear(imgGiftTemplate5, timeAppear * 4);
        BugNewAppear(imgGiftTemplate6, timeAppear * 5);
        BugNewAppear(imgGiftTemplate7, timeAppear * 6);
    }

    /// <summary>
    /// Same positions as MoveSeven for slots 1 to 6, each shifted 30 to the right.
    /// </summary>
    void MoveSix()
    {
        Debug.Log("<===### Move 6");
        imgGiftTemplate1.transform.SetLocalPositionX(-100f);
        imgGiftTemplate1.transform.SetLocalPositionY(100f);

        imgGiftTemplate2.transform.SetLocalPositionX(-160f);
        imgGiftTemplate2.transform.SetLocalPositionY(40f);

        imgGiftTemplate3.transform.SetLocalPositionX(-35f);
        imgGiftTemplate3.transform.SetLocalPositionY(40f);

        imgGiftTemplate4.transform.SetLocalPositionX(30f);
        imgGiftTemplate4.transform.SetLocalPositionY(100f);

        imgGiftTemplate5.transform.SetLocalPositionX(90);
        imgGiftTemplate5.transform.SetLocalPositionY(40f);

        imgGiftTemplate6.transform.SetLocalPositionX(160f);
        imgGiftTemplate6.transform.SetLocalPositionY(100f);

        /// Anime show
        BugNewAppear(imgGiftTemplate1, 0);
        BugNewAppear(imgGiftTemplate2, timeAppear);
        BugNewAppear(imgGiftTemplate3, timeAppear * 2);
        BugNewAppear(imgGiftTemplate4, timeAppear * 3);
        BugNewAppear(imgGiftTemplate5, timeAppear * 4);
        BugNewAppear(imgGiftTemplate6, timeAppear * 5);
    }

    /// <summary>
    /// Same positions as MoveSeven for slots 1 to 5, each shifted 65 to the right.
    /// </summary>
    void MoveFive()
    {
        Debug.Log("<===### Move 5");
        imgGiftTemplate1.transform.SetLocalPositionX(-65f);
        imgGiftTemplate1.transform.SetLocalPositionY(100f);

        imgGiftTemplate2.transform.SetLocalPositionX(-125f);
        imgGiftTemplate2.transform.SetLocalPositionY(40f);

        imgGiftTemplate3.transform.SetLocalPositionX(0f);
        imgGiftTemplate3.transform.SetLocalPositionY(40f);

        imgGiftTemplate4.transform.SetLocalPositionX(65f);
        imgGiftTemplate4.transform.SetLocalPositionY(100f);

        imgGiftTemplate5.transform.SetLocalPositionX(125f);
        imgGiftTemplate5.transform.SetLocalPositionY(40f);


        /// Anime show
        BugNewAppear(imgGiftTemplate1, 0);
        BugNewAppear(imgGiftTemplate2, timeAppear);
        BugNewAppear(imgGiftTemplate3, timeAppear * 2);
        BugNewAppear(imgGiftTemplate4, timeAppear * 3);
        BugNewAppear(imgGiftTemplate5, timeAppear * 4);
    }

    /// <summary>
    /// Slots 1 and 4 on the upper row (y 100), slots 2 and 3 on the lower row (y 40).
    /// </summary>
    void MoveFour()
    {
        Debug.Log("<===### Move 4");
        imgGiftTemplate1.transform.SetLocalPositionY(100f);
        imgGiftTemplate1.transform.SetLocalPositionX(-40f);

        imgGiftTemplate2.transform.SetLocalPositionY(40f);
        imgGiftTemplate2.transform.SetLocalPositionX(-100f);

        imgGiftTemplate3.transform.SetLocalPositionY(40f);
        imgGiftTemplate3.transform.SetLocalPositionX(30f);

        imgGiftTemplate4.transform.SetLocalPositionY(100f);
        imgGiftTemplate4.transform.SetLocalPositionX(90f);

        /// Anime show
        BugNewAppear(imgGiftTemplate1, 0);
        BugNewAppear(imgGiftTemplate2, timeAppear);
        BugNewAppear(imgGiftTemplate3, timeAppear * 2);
        BugNewAppear(imgGiftTemplate4, timeAppear * 3);
    }

    /// <summary>
    /// Slot 1 centred on top at (0, 100), with slots 2 and 3 below at x 65 and -65.
    /// </summary>
    void MoveThree()
    {
        Debug.Log("<===### Move 3");
        imgGiftTemplate1.transform.SetLocalPositionY(100f);
        imgGiftTemplate1.transform.SetLocalPositionX(0f);

        imgGiftTemplate2.transform.SetLocalPositionY(40f);
        imgGiftTemplate2.transform.SetLocalPositionX(65f);

        imgGiftTemplate3.transform.SetLocalPositionY(40f);
        imgGiftTemplate3.transform.SetLocalPositionX(-65f);
        /// Anime show
        BugNewAppear(imgGiftTemplate1, 0);
        BugNewAppear(imgGiftTemplate2, timeAppear);
        BugNewAppear(imgGiftTemplate3, timeAppear * 2);
    }

    /// <summary>
    /// Side by side at y 40: slot 1 on the right at 65, slot 2 on the left at -65.
    /// </summary>
    void MoveTwo()
    {
        Debug.Log("<===### Move 2");
        imgGiftTemplate1.transform.SetLocalPositionY(40f);
        imgGiftTemplate1.transform.SetLocalPositionX(65f);

        imgGiftTemplate2.transform.SetLocalPositionY(40f);
        imgGiftTemplate2.transform.SetLocalPositionX(-65f);

        /// Anime show
        BugNewAppear(imgGiftTemplate1, 0);
        BugNewAppear(imgGiftTemplate2, timeAppear);
    }

    /// <summary>
    /// Single slot centred at (0, 40).
    /// </summary>
    void MoveOne()
    {
        Debug.Log("<===### Move 1");
        imgGiftTemplate1.transform.SetLocalPositionY(40f);
        imgGiftTemplate1.transform.SetLocalPositionX(0f);

        /// Anime show
        BugNewAppear(imgGiftTemplate1, 0);
    }
    /// <summary>
    /// Starts at half size, grows to 1.1x in 0.2s after the given delay, then settles at 0.9x in
    /// 0.1s.
    /// </summary>
    void BugNewAppear(GameObject imgGiftTemp, float timeDelay)
    {
        imgGiftTemp.transform.localScale = Vector3.one * 0.5f;
        LeanTween.scale(imgGiftTemp, Vector3.one * 1.1f, 0.2f).setDelay(timeDelay).setOnComplete(() => {
            LeanTween.scale(imgGiftTemp, Vector3.one * 0.9f, 0.1f);
        });
    }

    public void MoveOut()
    {
        if (!_isCanOut)
            return;

        CanvasGroup currCGPanelShow = PanelDiscovered.gameObject.GetComponent<CanvasGroup>();
        currCGPanelShow.alpha = 1;

        Color ColorBG = imgBG.color;
        LeanTween.value(0.8f, 0f, 0.2f).setOnUpdate((float value) => {
            ColorBG.a = value;
            imgBG.color = ColorBG;
        });
        LeanTween.value(1, 0, 0.2f).setOnUpdate((float value) => {
            currCGPanelShow.alpha = value;
        });

        // Cleanup waits for the 0.3s shrink; resetting the count makes the next AddNewSkin write
        // to slot 1 again.
        LeanTween.scale(PanelDiscovered, Vector3.zero, 0.3f).setOnComplete(()=> {
            PanelDiscovered.SetActive(false);
            PanelBlock.SetActive(false);
            NumSkinCount = 0;
            _haveNewBug = false;
        });
    }

    public void AniButtonDown(int btnNumber)
    {
        // A press that comes while the previous press tween still runs is ignored. For btnNumber
        // 0, imgButtonOK scales down to 0.8x in 0.2s.
        if (!_isBtnDownDone)
            return;
        _isBtnDownDone = false;
        switch (btnNumber)

        {
            case 0:
                LeanTween.scale(imgButtonOK, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnDownDone = true;
                });
                break;
            default:
                break;
        }
    }

    public void AniButtonUp(int btnNumber)
    {
        // Release tween back to 1x in 0.2s, guarded the same way as the press.
        if (!_isBtnUpDone)
            return;
        _isBtnUpDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(imgButtonOK, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnUpDone = true;
                });
                break;
            default:
                break;
        }
    }
}
