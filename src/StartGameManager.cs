/*
 * Runs the main menu scene. Start waits one second and then calls Init. Init sets the screen
 * offsets and loads the free-gift design, then starts InitStartGame, which steps stateInit from 0
 * to 6: gift settings and daily reset, in-app purchases, ads, the button panel, then effects and
 * the intro fade. The play buttons set _isStartGame and _isInGame, fade the home UI out, and write
 * the player's choices into DataMenuToPlay before the gameplay scene is loaded. BGBack, UIMoveIn
 * and the other return paths bring the panels back. The free-gift chest is shown by
 * HasActiveFreeGift and paid out by FreeGiftActive's flying coins, while OnApplicationPause
 * handles notifications, flower timers and reloading on resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Assets.SimpleAndroidNotifications;

using Spine.Unity;

using UnityEngine;
using UnityEngine.UI;

using MEC;

public class StartGameManager : MonoBehaviour
{
    #region Instance
    /// <summary>
    /// Assigned in Awake, so it refers to whichever StartGameManager woke most recently.
    /// </summary>
    public static StartGameManager Instance;

    private void Awake()
    {
        Instance = this;
        // stateInit starts at 0 so that OnApplicationPause ignores pause events until
        // InitStartGame has finished all its steps and set it to 6.
        stateInit = 0;
    }
    #endregion

    #region Support
    /// <summary>
    /// Prefab cloned once per flying coin in FreeGiftActive; its first child must carry the
    /// SpineAni component that AddCoinFreeGift looks up.
    /// </summary>
    public GameObject coinInChestObject;
    public CoroutineHandle CoroExceptionInit;
    /// <summary>
    /// Handle that ActivePanel kills whenever the home panels are restored.
    /// </summary>
    public CoroutineHandle CoroLoading;
    public Image imgSplash;
    public SkeletonGraphic anniMoveFirst;
    public GameObject PanelTutorial;

    public Text txtTimePlay;
    public GameObject PannelHud;

    //===InputText
    public InputField inputName;

    public GameObject PanelLoading;
    public SkeletonGraphic skeLoading;
    public SkeletonGraphic skeLoadingBlack;

    public GameObject PannelTop;
    public GameObject PannelBottom;
    public GameObject BlockDie;
    public GameObject BackGround;
    public Image ImgBack;
    private CanvasGroup canvasGroupBG;

    public Image ImgBackGroup;
    public Image ImgIcon;
    public Image ImgText;

    public Text txtName;
    public Text txtUserName;
    public Image ImgButtonClear;

    public Text txtRevenger;
    public Text txtTimeDie;

    public Image ImgButtonOff;
    public Image ImgButtonOn;

    public GameObject PannelAvatar;
    public GameObject PannelBitCoin;

    /// <summary>
    /// Guards against starting a match twice. ButtonOffLine and ButtonOnLine return while it is
    /// true, and Update skips the menu work. It is cleared when UIMoveIn's top slide completes or
    /// when the reveal fades in BGBack, InGameToHome and PauseTopHome run.
    /// </summary>
    private bool _isStartGame;

    private String animation = "animation";
    private String animation4 = "animation4";

    private float TimeTool = 2f;

    /// <summary>
    /// Each of these three flags locks its action until a tween or a delayed callback sets it back
    /// to true, so taps made during the animation are dropped.
    /// </summary>
    private bool _isClearDone = true;
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;

    public bool _isBtnHomeActive = true;
    public bool _isHomeActive = true;

    /// <summary>
    /// Locks for TopMoveUp and TopMoveDown. ButtonClear also sets both for 0.2 s, which stops
    /// Update's per-frame TopMoveDown from moving the panel during that time.
    /// </summary>
    private bool _isMoveTop = false;
    private bool _isMoveDown = false;
    /// <summary>
    /// Duration in seconds of the press and release scale tweens in AniButtonDown and AniButtonUp.
    /// </summary>
    private float timetool = 0.5f;
    public bool _isResetGame = false;
    public bool _isResetGameOnline = false;
    /// <summary>
    /// Incremented on every call to LoadingActiveOnline, whether or not a network connection is
    /// found.
    /// </summary>
    public int countOnlinePlay = 0;
    #endregion Support
    public Text txtDebug;
    /// <summary>
    /// Smoothed frame time used for the fps readout; it starts at 0 and settles after a few frames.
    /// </summary>
    private float deltaTime = 0.0f;
    private float fps = 0.0f;
    private int fpsInt = 0;

    public Text txtDelay;

    /// <summary>
    /// Adds this frame's scaled time to the saved play time and shows it as hours, minutes and
    /// seconds. TimeSpan.Hours wraps at 24, so 90061 s (1 day, 1 h, 1 min, 1 s) is shown as "1h:
    /// 1m: 1s" and the day is dropped.
    /// </summary>
    void UpdateTimePlay()
    {
        SaveGameManager.SaveDataGame.TimePlay += Time.deltaTime;
        TimeSpan PlayedTime = TimeSpan.FromSeconds(SaveGameManager.SaveDataGame.TimePlay);

        int timeHour = PlayedTime.Hours, timeMinute = PlayedTime.Minutes, timeSecond = PlayedTime.Seconds;
        txtTimePlay.text = string.Format("{0:0}h: {1:0}m: {2:0}s", timeHour, timeMinute, timeSecond);
    }
    // Update is called once per frame
    void Update()
    {
        if (GameDefineConstant.Instance.blockDebug == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
        {
            // Exponential moving average that moves 10% of the way toward the latest unscaled
            // frame time. For example, 0.016 followed by a 0.033 frame gives 0.0177, which is
            // about 56.5 fps.
            deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
            fps = 1.0f / deltaTime;
            // Scaling by 100, truncating to int and dividing by 100 cuts the value to two decimals
            // without rounding, so 56.497 becomes 5649 and is shown as "56.49".
            fpsInt = (int)(fps * 100);
            txtDebug.text = (fpsInt / 100f).ToString();

            // Play time accrues and is shown only inside this debug branch, and only while no
            // match is running.
            if (!_isInGame)
            {
                UpdateTimePlay();
            }
            if (PlayerController.Instance.isOnlineModeActive)
            {
                // Shows the sum of upload and download delay with two decimals, and only while
                // online mode is active.
                txtDelay.text = (MultiplayerGame.Instance.mUploadDelay + MultiplayerGame.Instance.mDownloadDelay).ToString("0.00");
            }
        }

        // Once a match is starting, the name panel, the free-gift polling and the ad timer below
        // are all skipped.
        if (_isStartGame)
        {
            return;
        }

        // The top panel stays where it is while the name field has focus. Otherwise TopMoveDown is
        // requested every frame, and its lock limits it to one tween per 0.4 s.
        if (inputName.isFocused)
        {
        }
        else
        {
            TopMoveDown();
        }

        if (!_isInGame)
        {
            // HasActiveFreeGift sets the wait flag when no reward ad is loaded. This retries it
            // once, as soon as an ad becomes available.
            if(isWaitingForActiveFreeGift && AdsController.Instance.HasRewardAds())
            {
                isWaitingForActiveFreeGift = false;
                HasActiveFreeGift();
            }

            // Countdown that runs only while timeReloadAds is positive; it starts at 0, so nothing
            // happens until it is set positive. At zero it becomes -1 and stops if a reward ad is
            // loaded, and otherwise restarts from 20000 s.
            if(timeReloadAds>0)
            {
                timeReloadAds += -Time.deltaTime;
                if(timeReloadAds <= 0)
                {
                    if(AdsController.Instance.HasRewardAds())
                    {
                        timeReloadAds = -1f;
                    }
                    else
                    {
                        timeReloadAds = 20000f;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Does nothing if ads have been removed. Otherwise AdsController decides, with forceShow
    /// passed through, whether an ad is due.
    /// </summary>
    public void CallShowAdsPopUp(bool forceShow = false)
    {
        Debug.Log("<^_^>CallShowAdsPopUp -- removeAds: " + SaveGameManager.SaveDataGame._IsNoAds);
        if (SaveGameManager.SaveDataGame._IsNoAds)
        {
            return;
        }

        bool callads = AdsController.Instance.CallShowAds(forceShow);
        Debug.Log("<^_^>CallShowAdsPopUp -- callads: " + callads);
        if (callads)
        {
            // Set before the ad opens so that the resume after the ad skips OnApplicationPause's
            // reload and gift check once.
            skipShowAdsPopUp = true;
            // numShowAdsPopUp must be a valid index into the saved adsType list, or this lookup
            // throws.
            AdsController.Instance.ShowAds(SaveGameManager.SaveDataGame.adsType[SaveGameManager.SaveDataGame.numShowAdsPopUp]);
        }
    }

    /// <summary>
    /// Registers every product from the IAPItemList design data with UnityIAPController. A
    /// typeProduct of "0" maps to Consumable and "1" to NonConsumable; any other string keeps the
    /// default-constructed enum value.
    /// </summary>
    private void InitIAP()
    {
        IAPItemList itemDesign = new IAPItemList();
        foreach (IAP iapdata in itemDesign.itemList)
        {
            UnityEngine.Purchasing.ProductType pType = new UnityEngine.Purchasing.ProductType();
            if (iapdata.typeProduct.Equals("0"))
            {
                pType = UnityEngine.Purchasing.ProductType.Consumable;
            }
            else if (iapdata.typeProduct.Equals("1"))
            {
                pType = UnityEngine.Purchasing.ProductType.NonConsumable;
            }
            UnityIAPController.Instance.AddProduct(iapdata.storeID, pType,
                new UnityEngine.Purchasing.IDs
                {
                { iapdata.appleID, UnityEngine.Purchasing.AppleAppStore.Name},
                    { iapdata.googleID, UnityEngine.Purchasing.GooglePlay.Name }
                });
        }
        // Purchasing is initialized only after the loop has added every product, so all products
        // must be registered before this call.
        UnityIAPController.Instance.InitializeProductPurchasing();
    }

    // Use this for initialization
    void Start()
    {
        // On the first menu load of the session, when no match has been played, a waiting overlay
        // is shown; InitStartGame's last step ends it.
        if (DataMenuToPlay.Instance.CountPlayGame < 1)
        {
            LoadingWaiting.Instance.StartWaiting();
        }
        // Init runs one second later through MEC's Timing.CallDelayed.
        Timing.CallDelayed(1, () =>
        {
            Init();
        });
    }

    /// <summary>
    /// Order matters here. Offsets must be set before InitStartGame places the gift button with
    /// offsetPos, and _giftDesign must exist before step 0 reads itemList[0].
    /// </summary>
    public void Init()
    {
        SetOffsetForScence();
        _giftDesign = new FreegiftItemList();
        LetStartGame();
    }

    private void SetOffsetForScence()
    {
        // Everything is reset to neutral first: zero offsets and scale 1. Only the iPhone X screen
        // type changes them, which moves the gift button to x = 0 − 100 × 0.4 = −40 and shifts the
        // coin spawn x by −50.
        deviceScenceType = (GameDefineConstant.enumDeviceScenceType)GameObjectHelper.DetectScreen();
        offsetPos = new Vector2(0, 0);
        offsetVideo = 0;
        offSetScale = 1f;
        switch (deviceScenceType)
        {
            case GameDefineConstant.enumDeviceScenceType.DEVICE_TYPE_IPHONEX:
                {
                    offsetPos = new Vector2(100, 30);
                    offsetVideo = -50;
                    offSetScale = 1.22f;
                }
                break;
            default:
                break;
        }
    }

    public void LetStartGame()
    {
        StartCoroutine(InitStartGame());
    }
    /// <summary>
    /// Progress of InitStartGame, from 0 up to 6, which means initialization is complete.
    /// </summary>
    public int stateInit = 0;
    public GameObject btnSkin;
    public GameObject btnOffLine;
    public GameObject btnOnLine;
    public Sprite btnOffLineSelect;
    public Sprite btnOnLineSelect;
    public Sprite btnOffLineNonSelect;
    public Sprite btnOnLineNonSelect;
    public GameObject btnAds;
    public GameObject btnPlay;
    public Sprite btnAdsSelect;
    public Sprite btnPlaySelect;
    public Sprite btnAdsNonSelect;
    public Sprite btnPlayNonSelect;
    public GameObject btnNo;
    public GameObject btnYes;
    public Sprite btnNoSelect;
    public Sprite btnYesSelect;
    public Sprite btnNoNonSelect;
    public Sprite btnYesNonSelect;
    public GameObject btnFreeGift;
    [HideInInspector]
    public GameObject btnFreeGiftViewAds;
    public GameObject btnRateYes;
    public GameObject btnRateLater;

    /// <summary>
    /// Coins of the current gift that have reached AddCoinFreeGift. They are destroyed once all
    /// have landed, or in ForceOffEffectCoin.
    /// </summary>
    private List<GameObject> listCoinCollected = new List<GameObject>();

    public FreegiftItemList _giftDesign;

    /// <summary>
    /// Counts coins that have finished their flight; it is compared with numCoinEffTotal to decide
    /// when the gift is paid out.
    /// </summary>
    private int numCoinEffCollected = 0;
    /// <summary>
    /// Number of gift coins each flying object stands for, used for the running counter.
    /// </summary>
    private int numCoininCoinOb = 0;
    private int numCoinEffTotal = 0;
    /// <summary>
    /// Tween ids and coroutine handles kept so that ForceOffEffectCoin can cancel flights still in
    /// progress and spawns still pending.
    /// </summary>
    private List<System.Int32> _listLeanTween = new List<System.Int32>();
    private List<CoroutineHandle> _listCoroutine = new List<CoroutineHandle>();

    /// <summary>
    /// Six loop passes over a switch on stateInit. Each case does one step, moves stateInit on by
    /// exactly one and yields 0.01 s, so pass i runs case i and the work is spread over several
    /// frames. If a step throws, the coroutine ends with stateInit below 6.
    /// </summary>
    public IEnumerator InitStartGame()
    {
        stateInit = 0;
        for (int i = 0; i < 6; i++)
        {
            switch (stateInit)
            {
                case 0:
                    {
                        stateInit = 1;

                        // The design values come from the first gift entry and are parsed with
                        // int.Parse. The list must have an entry and these fields must be numeric,
                        // or Parse throws and initialization stops with stateInit at 1.
                        SaveGameManager.SaveDataGame.designNumPlayForAGift = int.Parse(_giftDesign.itemList[0].PlayCount);
                        SaveGameManager.SaveDataGame.designNumCoinAGift = int.Parse(_giftDesign.itemList[0].Coin);
                        SaveGameManager.SaveDataGame.designViewAdsAGift = int.Parse(_giftDesign.itemList[0].OpenCount);
                        SaveGameManager.SaveDataGame.designtimingInteruptForAGift = int.Parse(_giftDesign.itemList[0].RespawnSeconds);
                        SaveGameManager.SaveDataGame.designMaxGiftADay = int.Parse(_giftDesign.itemList[0].MaxonDay);

                        // dayCurrent holds the tick time of the last daily reset: once a day has
                        // passed, the gift counters are reset and the time is stamped again.
                        if (DateTime.Now.Ticks - SaveGameManager.SaveDataGame.dayCurrent >= TimeSpan.TicksPerDay)
                        {
                            // For example, if dayCurrent was stamped 30 hours ago, the gap is more
                            // than a day, so the counters reset and the stamp restarts from now.
                            // The next reset therefore comes 24 h after this launch, not at
                            // midnight.
                            ResetInfoFreeGift();
                            SaveGameManager.SaveDataGame.numFreeGiftCollectADay = 0;
                            SaveGameManager.SaveDataGame.dayCurrent = DateTime.Now.Ticks;
                        }

                        // A new notification manager is created on each init; OnApplicationPause
                        // and the notification popups null-check it before use.
                        notifyManager = new PushLocalNotification();
                        needShowNotifyRequest = false;
                        needShowRate = false;

                        btnFreeGift.transform.SetLocalPositionX(0 - (offsetPos.x * 0.4f));

                        // The gift button is expected to have a base image with a CanvasGroup as
                        // child 0 and a Button as child 1; ShowFreeGiftIcon and HideFreeGiftIcon
                        // depend on that layout.
                        btnFreeGiftViewAds = btnFreeGift.transform.GetChild(1).gameObject;

                        if (DataMenuToPlay.Instance.CountPlayGame < 1)
                        {
                            // On the first load the icon starts hidden; the HasActiveFreeGift call
                            // below may show it again.
                            HideFreeGiftIcon();
                        }

                        HasActiveFreeGift();
                        countForceRewardAds = 0;
                        justPlayGame = false;
                        isWaitingForActiveFreeGift = false;
                        skipShowAdsPopUp = false;
                        yield return new WaitForSeconds(0.01f);
                    }
                    break;
                case 1:
                    {
                        // The IAP controller is initialized in this step, before step 2 adds
                        // products and starts purchasing.
                        UnityIAPController.Instance.Init(); // first
                        stateInit = 2;
                        yield return new WaitForSeconds(0.01f);
                    }
                    break;
                case 2:
                    {
                        InitIAP();
                        stateInit = 3;
                        yield return new WaitForSeconds(0.01f);
                    }
                    break;
                case 3:
                    {
                        AdsController.Instance.InitAds();
                        stateInit = 4;
                        yield return new WaitForSeconds(0.01f);
                    }
                    break;
                case 4:
                    {
                        PanelButton.Instance.Init(); // fourth
                        stateInit = 5;
                        yield return new WaitForSeconds(0.01f);
                    }
                    break;
                case 5:
                    {
                        // The scene effect starts off. It is turned on only when quality settings
                        // allow effects and the remote Optimate_Effect value is 0; IsActiveEffect
                        // still becomes true for any other value.
                        effectMainScence.SetActive(false);
                        Debug.Log("IsDisableEffect : "+ QualitySettingManager.Instance.IsDisableEffect()+"/"+ QualitySettingManager.Instance.indexQuality);
                        if (!QualitySettingManager.Instance.IsDisableEffect())
                        {
                            DataMenuToPlay.Instance.IsActiveEffect = true;
                            switch (FirebaseRemoteController.Instance.Get_Optimate_Effect())
                            {
                                case 0:
                                    {
                                        effectMainScence.SetActive(true);
                                        break;
                                    }
                                case 1:
                                    {
                                        break;
                                    }

                            }
                        }
                        else
                        {
                            DataMenuToPlay.Instance.IsActiveEffect = false;
                        }


                        // Starts the intro fade and removes the waiting overlay. Setting stateInit
                        // to 6 is what lets OnApplicationPause begin handling pauses.
                        MoveInFirstTime();
                        LoadingWaiting.Instance.EndWaiting();
                        stateInit = 6;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Makes ImgBack fully opaque, then fades it to 0 over 1 s. After that, nested delays of 0.1 s
    /// and 0.1 s split into two branches: 0.5 s later the home layout is set up (0.7 s after the
    /// fade), and 1.33 s later the intro is marked done and the name fades in (1.53 s after the
    /// fade).
    /// </summary>
    public void MoveInFirstTime()
    {
        ImgBack.gameObject.SetActive(true);
        // Color is a struct, so the closure keeps this copy and writes it back to ImgBack on every
        // tween update.
        Color colorFL = ImgBack.color;
        colorFL.a = 1;
        ImgBack.color = colorFL;

        LeanTween.value(1, 0, 1).setEaseLinear().setOnUpdate((float value) =>
        {
            colorFL.a = value;
            ImgBack.color = colorFL;

        }).setOnComplete(() =>
        {
            if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
            {
                PannelTop.SetActive(false);
                PannelBottom.SetActive(false);
            }
            float timeDelay = .1f;
            // Parks the button panel off to the side at x 1167 before the delayed calls below
            // bring the UI in.
            PanelButton.Instance.gameObject.transform.SetLocalPositionX(1167f);
            StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(timeDelay, () =>
            {
                StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(timeDelay, () =>
                {
                    StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(0.5f, () =>
                    {
                        if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
                        {
                            _isBtnHomeActive = true;
                            if (!SaveGameManager.SaveDataGame._isDoneTutorial)
                            {
                                // A player who has not finished the tutorial goes straight into
                                // the online path, and UIMoveOutOnline then opens the tutorial.
                                ButtonOnLine();
                            }
                            else
                            {
                                isDisableAdsPopUp = true;
                                PannelTop.transform.SetLocalPositionY(0);
                                PannelBottom.transform.SetLocalPositionY(0);
                                PanelButton.Instance.PanelTreeHabi.transform.SetLocalPositionY(PanelButton.Instance.PostionRoof);
                                PanelButton.Instance.onClickButton(2);
                                PanelButton.Instance.PanelButtonUIIn();

                                // CountPlayGame is incremented in AddDataToPlay, so a value above
                                // 0 means a match has been played this session.
                                if (DataMenuToPlay.Instance.CountPlayGame > 0)
                                {
                                    // The menu was loaded on the way back from a match (game over,
                                    // home from pause or an exception), so BGBack finishes that return.
                                    BGBack();

                                    // A pending rating prompt takes the place of the ads popup;
                                    // the return value of CallRating is not used here.
                                    if (DataMenuToPlay.Instance.NeedRating)
                                    {
                                        CallRating();
                                    }
                                    else
                                    {
                                        // means play  game at again        
                                        CallShowAdsPopUp();
                                    }
                                }
                            }
                        }
                        else
                        {
                            PanelButton.Instance.PanelButtonUIIn();
                        }
                    }));

                    StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(1.33f, () =>
                    {
                        // From this point OnApplicationPause may reload on a long resume, because
                        // it checks this flag.
                        _isMoveFirstTimeDone = true;
                        if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
                        {
                            PannelTop.SetActive(true);
                            PannelBottom.SetActive(true);
                        }
                        LeanTween.value(0, 1, 0.2f).setOnUpdate((float value) =>
                        {
                            Color color = txtName.color;
                            color.a = value;
                            txtName.color = color;
                        });
                    }));
                }));
            }));
        });
    }

    bool _isMoveFirstTimeDone = false;

    /// <summary>
    /// When no name has been saved, focuses the name field and, through NameChangeColorUp, raises
    /// the top panel.
    /// </summary>
    private void AddNameFirst()
    {
        if (SaveGameManager.SaveDataGame.Name == String.Empty)
        {
            inputName.Select();
            inputName.ActivateInputField();
            NameChangeColorUp();
        }
    }

    /// <summary>
    /// Hides the home UI. Clearing _isHomeActive is what allows the next UIMoveIn to rebuild the
    /// home UI; DoneOnlineEffect calls this when its fade completes.
    /// </summary>
    public void DisActivePanel()
    {
        _isHomeActive = false;
        if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
        {
            PannelTop.SetActive(false);
            PannelBottom.SetActive(false);
        }
        PannelAvatar.SetActive(false);
        PannelBitCoin.SetActive(false);
        BackGround.SetActive(false);
        PanelTree.Instance.gameObject.SetActive(false);
        PanelShopBee.Instance.gameObject.SetActive(false);
        PanelButton.Instance.gameObject.SetActive(false);

        UISetting.Instance.gameObject.SetActive(false);
        UIShopCoin.Instance.gameObject.SetActive(false);
        PanelTree.Instance._isActive = false;
    }

    /// <summary>
    /// The reverse of DisActivePanel. Avatar visibility depends on the tree-layout setting, and
    /// BackGround stays hidden in both methods.
    /// </summary>
    public void ActivePanel()
    {
        //===Analytic 

        FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_EVENT_INIT_SCREEN();

        _isHomeActive = true;
        PanelLoading.SetActive(false);
        skeLoading.gameObject.SetActive(false);

        if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_DISABLE)
        {
            PannelTop.SetActive(true);
            PannelBottom.SetActive(true);
            PannelAvatar.SetActive(true);
        }
        else
        {
            PannelAvatar.SetActive(false);
        }
        BackGround.SetActive(false);

        PanelTree.Instance.gameObject.SetActive(true);
        PanelButton.Instance.gameObject.SetActive(true);

        PanelTree.Instance._isActive = true;

        Timing.KillCoroutines(CoroLoading);
    }

    /// <summary>
    /// Offline start: slides PannelTop up 500 and PannelBottom down 500 over 2 s and fades the home
    /// widgets out. It starts loading gameplay straight away rather than waiting for the tweens.
    /// </summary>
    public void UIMoveOut()
    {
        PanelButton.Instance.PanelButtonUIOut();
        LeanTween.moveLocalY(PannelTop, 500, 2f).setEaseOutExpo();
        LeanTween.moveLocalY(PannelBottom, -500, 2f).setEaseOutExpo();
        DisAppearImage(ImgIcon, 1, 0, 0.5f);
        DisAppearImage(ImgText, 1, 0, 0.5f);
        DisAppearImage(ImgButtonClear, 1, 0, 0.5f);
        DisAppearText(txtName, 1, 0, 0.2f);
        DisAppearImage(ImgButtonOff, 1, 0, 0.5f);
        DisAppearImage(ImgButtonOn, 1, 0, 0.5f);
        LoadingActiveOffline();
    }
    /// <summary>
    /// Online start: moves PanelButton's own top and bottom panels over timeHome. A player who has
    /// not finished the tutorial is sent to the tutorial instead of loading a match.
    /// </summary>
    public void UIMoveOutOnline()
    {
        PanelButton.Instance.PanelButtonUIOut();
        LeanTween.moveLocalY(PanelButton.Instance.PanelTop, 500, PanelButton.Instance.timeHome).setEaseOutExpo();
        LeanTween.moveLocalY(PanelButton.Instance.PanelBottom, -500, PanelButton.Instance.timeHome).setEaseOutExpo();
        DisAppearImage(ImgIcon, 1, 0, 0.5f);
        DisAppearImage(ImgText, 1, 0, 0.5f);
        DisAppearImage(ImgButtonClear, 1, 0, 0.5f);
        DisAppearText(txtName, 1, 0, 0.2f);
        DisAppearImage(ImgButtonOff, 1, 0, 0.5f);
        DisAppearImage(ImgButtonOn, 1, 0, 0.5f);
        if (!SaveGameManager.SaveDataGame._isDoneTutorial)
        {
            UITutorial.Instance.MoveIn(false);
        }
        else
        {
            LoadingActiveOnline();
        }
    }

    public GameObject effectMainScence;
    public void LoadingActiveOffline()
    {
        if (GameDefineConstant.Instance.particalBg == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
        {
            PanelButton.Instance.Panel_Main_menu_effect.gameObject.SetActive(false);
        }
        LoadGamePlay(false);
    }

    /// <summary>
    /// AddDataToPlay writes DataMenuToPlay and the save file before the gameplay scene load is
    /// requested.
    /// </summary>
    public void LoadGamePlay(bool IsOnlineMode)
    {
        Debug.Log("<====###### LoadGamePlay");
        AddDataToPlay(IsOnlineMode);
        NorreraGameManager.Instance.LoadGamePlayScene();
    }

    /// <summary>
    /// Records the mode, the name from txtName, the chosen skin's id and rarity, and the match
    /// length from remote config. It then increments CountPlayGame, which the first-load checks in
    /// Start, InitStartGame and MoveInFirstTime read, and saves the name.
    /// </summary>
    public void AddDataToPlay(bool IsOnlineMode)
    {
        DataMenuToPlay.Instance.IsOnlineMode = IsOnlineMode;
        DataMenuToPlay.Instance.BugName = txtName.text;
        DataMenuToPlay.Instance.BugSkinId = PanelShopBee.Instance.mainSkinChoosed.skinId;
        DataMenuToPlay.Instance.BugSkinType = PanelShopBee.Instance.mainSkinChoosed.bugRare;
        DataMenuToPlay.Instance.TimeEndRoom = FirebaseRemoteController.Instance.Get_Match_Seconds();
        DataMenuToPlay.Instance.CountPlayGame += 1;
        PanelButton.Instance.AddPlayCount();

        SaveGameManager.SaveDataGame.Name = DataMenuToPlay.Instance.BugName;
        SaveGameManager.SaveGame();
    }

    /// <summary>
    /// Logs the play event only when _isLogState is 6. Without a network connection, a player who
    /// has finished the tutorial sees the exception UI after 1 s, and one who has not still loads
    /// the online mode. With a connection, the online match loads whatever Get_OnlineMode_Active
    /// returns.
    /// </summary>
    public void LoadingActiveOnline()
    {
        Debug.Log("<===### _isResetGameOnline : " + _isResetGameOnline);
        if (SaveGameManager.SaveDataGame._isLogState == 6)
        {
            FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_Play_Button();
        }

        countOnlinePlay++;

        if (!NorreraGameManager.Instance.CheckNetWork())
        {
            Debug.Log("<===## Error No Internet!");
            if (SaveGameManager.SaveDataGame._isDoneTutorial)
            {
                StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(1f, () =>
                 {
                     UIException.Instance.MoveIn(0);
                 }));
            }
            else
            {
                LoadGamePlay(true);
            }
        }
        else 
        {
            if (FirebaseRemoteController.Instance.Get_OnlineMode_Active() != 0)
            {
                LoadGamePlay(true);
            }
            else
            {
                LoadGamePlay(true);
            }
        }
    }

    /// <summary>
    /// After 0.2 s, brings in the in-game UI. Meanwhile ImgBackGroup and skeLoading fade from alpha
    /// 1 to 0 over 0.5 s, both using ImgBackGroup's RGB. When the fade completes, the overlay stops
    /// catching clicks and the home panels are hidden.
    /// </summary>
    public void DoneOnlineEffect()
    {
        StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(0.2f, () =>
        {
            PanelInGame.Instance.UIInGameMoveIn();
            if (GameDefineConstant.Instance.particalBg == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
            {
                PanelButton.Instance.Panel_Main_menu_effect.gameObject.SetActive(false);
            }
        }));

        LeanTween.value(1, 0, 0.5f).setEaseLinear().setOnUpdate((float value) =>
        {
            Color color = ImgBackGroup.color;
            color.a = value;
            ImgBackGroup.color = color;
            skeLoading.color = color;

        }).setOnComplete(() =>
        {
            ImgBackGroup.raycastTarget = false;
            skeLoading.gameObject.SetActive(false);
            DisActivePanel();
        });
    }
    /// <summary>
    /// Adds the seconds since timeJoinGame to PanelButton's play time; for example, a match joined
    /// 3 minutes ago adds 180.
    /// </summary>
    public void BackToHome()
    {
        MusicGameController.Instance.MusicBackGroudPlay();
        MusicGameController.Instance.PlaySoundOneShort("sfx_menu_slide_out", 1f);
        float totalSeconds = (float)(DateTime.Now - timeJoinGame).TotalSeconds;
        PanelButton.Instance.UpdateTimePlay(totalSeconds);
        UIMoveIn();
        if (GameDefineConstant.Instance.particalBg == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
        {
            PanelButton.Instance.Panel_Main_menu_effect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts with ImgBack transparent and fades it to 0.95 over 0.3 s to cover the UI swap. It
    /// then rebuilds home with UIMoveIn under that cover and fades back to 0 over 1 s. Only after
    /// the reveal does it turn the menu effect on again and clear _isStartGame.
    /// </summary>
    public void BGBack()
    {
        Color color = ImgBack.color;
        color.a = 0f;
        ImgBack.color = color;

        MusicGameController.Instance.MusicBackGroudPlay();
        MusicGameController.Instance.PlaySoundOneShort("sfx_menu_slide_out", 1f);
        float totalSeconds = (float)(DateTime.Now - timeJoinGame).TotalSeconds;
        // The main-menu analytics event is logged only when _isLogState is 5.
        if (SaveGameManager.SaveDataGame._isLogState == 5)
        {
            FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_Main_Menu();
        }

        PanelButton.Instance.UpdateTimePlay(totalSeconds);

        LeanTween.value(0, 0.95f, 0.3f).setEaseLinear().setOnUpdate((float value) =>
        {
            color.a = value;
            ImgBack.color = color;

        }).setOnComplete(() =>
        {
            PanelInGame.Instance.PanelTreasure.gameObject.SetActive(false);
            // Uploads progress once the screen is covered; experience is refreshed only when
            // _isDoneOnline is set.
            SyncingDataController.Instance.UploadNewDataProgress();
            if (_isDoneOnline)
            {
                PanelButton.Instance.UpdateExp();
            }
            UIMoveIn();
            LeanTween.value(0.95f, 0, 1f).setEaseLinear().setOnUpdate((float value) =>
            {
                color.a = value;
                ImgBack.color = color;

            }).setOnComplete(() =>
            {
                if (GameDefineConstant.Instance.particalBg == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
                {
                    PanelButton.Instance.Panel_Main_menu_effect.gameObject.SetActive(true);
                }
                _isStartGame = false;

            });
        });
    }

    /// <summary>
    /// Active when from game go out to home
    /// </summary>
    public void InGameToHome()
    {
        Color color = ImgBack.color;

        LeanTween.value(0, 0.95f, 0.3f).setEaseLinear().setOnUpdate((float value) =>
        {
            color.a = value;
            ImgBack.color = color;

        }).setOnComplete(() =>
        {
            UIMoveIn();
            LeanTween.value(0.95f, 0, 1f).setEaseLinear().setOnUpdate((float value) =>
            {
                color.a = value;
                ImgBack.color = color;
                _isStartGame = false;
            });
        });
    }

    /// <summary>
    /// Stops the in-game music and starts the menu music, then runs the same cover, swap and reveal
    /// as InGameToHome.
    /// </summary>
    public void PauseTopHome()
    {
        MusicGameController.Instance.MusicInGameStop();
        MusicGameController.Instance.MusicBackGroudPlay();
        Color color = ImgBack.color;

        LeanTween.value(0, 0.95f, 0.3f).setEaseLinear().setOnUpdate((float value) =>
        {
            color.a = value;
            ImgBack.color = color;

        }).setOnComplete(() =>
        {
            UIMoveIn();
            LeanTween.value(0.95f, 0, 1f).setEaseLinear().setOnUpdate((float value) =>
            {
                color.a = value;
                ImgBack.color = color;
                _isStartGame = false;
            });
        });
    }

    /// <summary>
    /// Returns early while home is already active, so repeated calls do nothing until
    /// DisActivePanel clears the flag. Otherwise it makes ImgBackGroup opaque, restores the panels,
    /// slides them in, and fades the home widgets back in over 0.01 s.
    /// </summary>
    public void UIMoveIn()
    {
        if (_isHomeActive)
        {
            return;
        }

        Color colorBack = ImgBackGroup.color;
        colorBack.a = 1f;
        ImgBackGroup.color = colorBack;

        _isInGame = false;
        ActivePanel();
        TimeTool = 0.01f;
        // With the tree layout the panels slide to y 0. Without it they slide to PostionRoof, and
        // the gift check runs again when the top slide completes. Both paths clear _isStartGame
        // when that slide completes.
        if (GameDefineConstant.Instance.mainScenceWithTree == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
        {
            PanelButton.Instance.currentBtn = 0;
            PanelButton.Instance.onClickButton(2);
            LeanTween.moveLocalY(PanelButton.Instance.PanelTop, 0, PanelButton.Instance.timeHome).setEaseOutExpo().setOnComplete(() =>
            {
                _isStartGame = false;
            });

            LeanTween.moveLocalY(PanelButton.Instance.PanelBottom, 0, PanelButton.Instance.timeHome).setEaseOutExpo();
            PanelButton.Instance.PanelButtonUIIn();
        }
        else
        {
            LeanTween.moveLocalY(PanelButton.Instance.PanelTop, PanelButton.Instance.PostionRoof, PanelButton.Instance.timeHome).setEaseOutExpo().setOnComplete(() =>
            {
                _isStartGame = false;
                HasActiveFreeGift();
            });

            LeanTween.moveLocalY(PanelButton.Instance.PanelBottom, PanelButton.Instance.PostionRoof, PanelButton.Instance.timeHome).setEaseOutExpo();
            PanelButton.Instance.PanelButtonUIIn();
        }



        DisAppearImage(ImgIcon, 0, 1, 0.01f);
        DisAppearImage(ImgText, 0, 1, 0.01f);
        DisAppearImage(ImgButtonClear, 0, 1, 0.01f);
        DisAppearText(txtName, 0, 1, 0.01f);
        DisAppearImage(ImgButtonOff, 0, 1, 0.01f);
        DisAppearImage(ImgButtonOn, 0, 1, 0.01f);
    }

    /// <summary>
    /// Starts an offline match once. It records the join time used by BackToHome and BGBack, and
    /// marks the manager as in a match.
    /// </summary>
    public void ButtonOffLine()
    {
        UnityEngine.Debug.Log("<======##### QualitySettings " + QualitySettings.GetQualityLevel());
        if (_isStartGame)
        {
            return;
        }
        _isStartGame = true;

        #region Support
        timeJoinGame = System.DateTime.Now;
        string name = inputName.text;
        if (name.Length < 1)
        {
            inputName.text = String.Empty;
        }
        #endregion Support

        _isInGame = true;

        _isDoneOnline = false;
        // Plays count toward the next gift only while no gift is pending. For example, with
        // designNumPlayForAGift at 3, three such plays make CountPlayAds 3, and the next
        // HasActiveFreeGift shows the chest.
        if (DataMenuToPlay.Instance.NumGetFreeGift <= 0)
        {
            DataMenuToPlay.Instance.CountPlayAds += 1;
        }
        justPlayGame = true;
        UIMoveOut();
    }
    /// <summary>
    /// Online counterpart of ButtonOffLine. It also sets _isDoneOnline, which BGBack checks before
    /// refreshing experience.
    /// </summary>
    public void ButtonOnLine()
    {
        if (_isStartGame)
        {
            return;
        }
        _isStartGame = true;

        #region Support
        timeJoinGame = System.DateTime.Now;
        string name = inputName.text;
        if (name.Length < 1)
        {
            inputName.text = String.Empty;
        }
        #endregion Support


        _isInGame = true;

        _isDoneOnline = true;
        UIMoveOutOnline();

        if (DataMenuToPlay.Instance.NumGetFreeGift <= 0)
        {
            DataMenuToPlay.Instance.CountPlayAds += 1;
        }
        justPlayGame = true;
    }


    #region removeAds
    public void AdsRemoveActive()
    {
    }
    #endregion removeAds

    #region Setting

    /// <summary>
    /// Clears the name and holds both top-panel locks for 0.2 s, so Update does not move the panel
    /// meanwhile; _isClearDone blocks re-entry until then.
    /// </summary>
    public void ButtonClear()
    {
        if (!_isClearDone)
        {
            return;
        }
        _isClearDone = false;
        _isMoveTop = true;
        _isMoveDown = true;
        inputName.text = String.Empty;
        Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.2f, () => { _isMoveTop = false; _isMoveDown = false; _isClearDone = true; }));
    }

    /// <summary>
    /// Sets the name field's highlight to light grey; NameChangeColorUp sets it back to white and
    /// also raises the top panel.
    /// </summary>
    public void NameChangeColorDown()
    {
        Color color = new Color(0.8f, 0.8f, 0.8f, 1f);
        ColorBlock a = inputName.colors;
        a.highlightedColor = color;
        inputName.colors = a;
    }


    public void NameChangeColorUp()
    {
        Color color = new Color(1f, 1f, 1f, 1f);
        ColorBlock a = inputName.colors;
        a.highlightedColor = color;
        inputName.colors = a;
        TopMoveUp();
    }
    #endregion Setting

    /// <summary>
    /// Raises PannelTop to local y 120 over 0.4 s and releases the lock after the same 0.4 s, so
    /// only one raise tween runs at a time.
    /// </summary>
    public void TopMoveUp()
    {
        if (_isMoveTop)
        {
            return;
        }
        _isMoveTop = true;

        LeanTween.moveLocalY(PannelTop, 120, 0.4f).setEaseOutExpo();
        Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.4f, () => { _isMoveTop = false; }));
    }

    /// <summary>
    /// Lowers PannelTop to y 0. Update calls this every frame while the name field is unfocused,
    /// and the lock keeps it to one tween per 0.4 s.
    /// </summary>
    public void TopMoveDown()
    {
        if (_isMoveDown)
        {
            return;
        }
        _isMoveDown = true;

        LeanTween.moveLocalY(PannelTop, 0, 0.4f).setEaseOutExpo();
        Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.4f, () => { _isMoveDown = false; }));
    }

    #region character

    /// <summary>
    /// disapear image
    /// </summary>
    public void DisAppearImage(Image imgTaget, float from, float to, float timeDis = 0.5f)
    {
        // The RGB is captured once at call time and only alpha is tweened. UIMoveOut passes 1 to 0
        // to fade out, and UIMoveIn passes 0 to 1 to fade in.
        Color color = imgTaget.color;
        LeanTween.value(from, to, timeDis).setEaseLinear().setOnUpdate((float value) =>
        {
            color.a = value;
            imgTaget.color = color;
        });
    }


    /// <summary>
    /// disapear text
    /// </summary>
    public void DisAppearText(Text txtTaget, float from, float to, float timeDis = 0.2f)
    {
        Color color = txtTaget.color;
        LeanTween.value(from, to, timeDis).setEaseLinear().setOnUpdate((float value) =>
        {
            color.a = value;
            txtTaget.color = color;
        });
    }

    #endregion character

    /// <summary>
    /// A name is accepted only if it has 1 to 10 characters.
    /// </summary>
    private bool checkName()
    {
        string name = inputName.text;
        if (name.Length < 1 || name.Length > 10)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Button indexes are 0 skin, 1 offline, 2 online, 3 ads, 4 play, 5 no, 6 yes, 7 free gift, 8
    /// rate yes and 9 rate later. Indexes 1 to 6 also swap child 0's sprite to the selected
    /// version. The press shrinks the button to 0.9, or 0.8 for the skin button, and the lock stays
    /// held until the 0.5 s tween completes.
    /// </summary>
    public void AniButtonDown(int btnNumber)
    {
        if (!_isBtnDownDone)
        {
            return;
        }
        _isBtnDownDone = false;
        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap", 1f);
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(btnSkin, Vector3.one * 0.8f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                }); ;
                break;
            case 1:
                btnOffLine.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnOffLineSelect;
                LeanTween.scale(btnOffLine, Vector3.one * 0.9f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
            case 2:
                btnOnLine.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnOnLineSelect;
                LeanTween.scale(btnOnLine, Vector3.one * 0.9f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                }); ;
                break;
            case 3:
                btnAds.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnAdsSelect;
                LeanTween.scale(btnAds, Vector3.one * 0.9f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
            case 4:
                btnPlay.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnPlaySelect;
                LeanTween.scale(btnPlay, Vector3.one * 0.9f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                }); ;
                break;
            case 5:
                btnNo.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnNoSelect;
                LeanTween.scale(btnNo, Vector3.one * 0.9f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                }); ;
                break;
            case 6:
                btnYes.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnYesSelect;
                LeanTween.scale(btnYes, Vector3.one * 0.9f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                }); ;
                break;
            case 7:
                LeanTween.scale(btnFreeGift, Vector3.one * 0.9f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                }); ;
                break;
            case 8:
                LeanTween.scale(btnRateYes, Vector3.one * 0.9f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                }); ;
                break;
            case 9:
                LeanTween.scale(btnRateLater, Vector3.one * 0.9f, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                }); ;
                break;
        }
    }
    /// <summary>
    /// Same index map as AniButtonDown, with its own lock. It restores the unselected sprite and
    /// scales back to 1 over 0.5 s.
    /// </summary>
    public void AniButtonUp(int btnNumber)
    {
        if (!_isBtnUpDone)
        {
            return;
        }
        _isBtnUpDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(btnSkin, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
            case 1:
                btnOffLine.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnOffLineNonSelect;
                LeanTween.scale(btnOffLine, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
            case 2:
                btnOnLine.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnOnLineNonSelect;
                LeanTween.scale(btnOnLine, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
            case 3:
                btnAds.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnAdsNonSelect;
                LeanTween.scale(btnAds, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
            case 4:
                btnPlay.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnPlayNonSelect;
                LeanTween.scale(btnPlay, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
            case 5:
                btnNo.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnNoNonSelect;
                LeanTween.scale(btnNo, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
            case 6:
                btnYes.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = btnYesNonSelect;
                LeanTween.scale(btnYes, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
            case 7:
                LeanTween.scale(btnFreeGift, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
            case 8:
                LeanTween.scale(btnRateYes, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
            case 9:
                LeanTween.scale(btnRateLater, Vector3.one, timetool).setEaseOutExpo().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                }); ;
                break;
        }

    }


    /// <summary>
    /// Shows ImgBack and the black loading skeleton. ImgBack's CanvasGroup must exist, since its
    /// alpha is forced to 1. Over 0.3 s the image fades to 0.8 and the skeleton to 1, and
    /// raycastTarget blocks clicks underneath.
    /// </summary>
    public void ActiveLoadingBlack()
    {
        ImgBack.gameObject.SetActive(true);
        skeLoadingBlack.gameObject.SetActive(true);
        ImgBack.transform.GetComponent<CanvasGroup>().alpha = 1;
        Color color = ImgBack.color;
        color.a = 0;
        ImgBack.color = color;
        ImgBack.raycastTarget = true;
        Color colorBug = skeLoadingBlack.color;
        colorBug.a = 0;
        skeLoadingBlack.color = colorBug;

        LeanTween.value(0, 0.8f, 0.3f).setEaseLinear().setOnUpdate((float value) =>
        {
            color.a = value;
            ImgBack.color = color;

        });

        LeanTween.value(0, 1f, 0.3f).setEaseLinear().setOnUpdate((float value) =>
        {
            colorBug.a = value;
            skeLoadingBlack.color = colorBug;
        });
    }

    /// <summary>
    /// Fades both from 1, not from the 0.8 that ActiveLoadingBlack reached, down to 0 over 0.3 s.
    /// When the skeleton fade completes, click blocking is removed and both objects are hidden.
    /// </summary>
    public void DisActiveLoadingBlack()
    {
        Color colorBug = skeLoadingBlack.color;
        Color color = ImgBack.color;
        LeanTween.value(1, 0, 0.3f).setEaseLinear().setOnUpdate((float value) =>
        {
            color.a = value;
            ImgBack.color = color;

        });

        LeanTween.value(1, 0, 0.3f).setEaseLinear().setOnUpdate((float value) =>
        {
            colorBug.a = value;
            skeLoadingBlack.color = colorBug;
        }).setOnComplete(() =>
        {
            ImgBack.raycastTarget = false;
            skeLoadingBlack.gameObject.SetActive(false);
            ImgBack.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Returns the smallest positive FTimeCount among flowers with FRare of 2 or more, capped at
    /// 172800 s, and truncated by the cast. For counts 500.7 (rare 3), 90 (rare 1) and 0 (rare 2),
    /// only 500.7 qualifies, so it returns 500; with no match it returns 172800.
    /// </summary>
    public long GetTimeEggMin()
    {
        float minSecond = 172800f;
        for (int i = 0; i < SaveGameManager.SaveDataGame.ListFlower.Count; i++)
        {
            if ((SaveGameManager.SaveDataGame.ListFlower[i].FTimeCount > 0) && (SaveGameManager.SaveDataGame.ListFlower[i].FRare >= 2))
            {
                if (SaveGameManager.SaveDataGame.ListFlower[i].FTimeCount < minSecond)
                {
                    minSecond = SaveGameManager.SaveDataGame.ListFlower[i].FTimeCount;
                }
            }
        }
        return (long)minSecond;
    }

    /// <summary>
    /// On pause it stamps the time, schedules a notification and sets the gift timer. On resume it
    /// clears notifications and measures the time away. Unless the resume follows an ad or the
    /// store, a resume more than 30 s after the intro reloads through UILoading, and the gift is
    /// rechecked. The skip flag is used up by a single resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (stateInit < 6)
        {
            return;
        }

        if (pauseStatus)
        {
            SaveGameManager.SaveDataGame.timeInteruptForFlower = DateTime.Now;


            if (SaveGameManager.SaveDataGame.isNotifyEnable)
            {
                long timeEggMin = GetTimeEggMin();
                TimeSpan delayNoti = TimeSpan.FromSeconds(timeEggMin);

                // A notification is scheduled only when the next qualifying flower is more than 10
                // s away.
                if (timeEggMin > 10)
                {
                    string msg = "A new beetle is ready to collect!";
                    if (notifyManager != null)
                    {
                        notifyManager.AddNotification(msg, delayNoti);
                    }
                }
            }

            if (DataMenuToPlay.Instance.NumGetFreeGift <= 0)
            {
                // Sets the gift time from the design interval when no gift is pending; for
                // example, 600 s makes HasActiveFreeGift's timer check pass 10 minutes after the
                // pause.
                SaveGameManager.SaveDataGame.timeInterupt = DateTime.Now + TimeSpan.FromSeconds(SaveGameManager.SaveDataGame.designtimingInteruptForAGift);
            }
        }
        else
        {
            if (notifyManager != null)
            {
                notifyManager.ClearAllScheduleLocalNotification();
            }

            double totalSeconds = (DateTime.Now - SaveGameManager.SaveDataGame.timeInteruptForFlower).TotalSeconds;
            if (!skipShowAdsPopUp)
            {
                if (_isMoveFirstTimeDone && totalSeconds > 30)
                {
                    Debug.Log("<^_^> Interupt ==> loading");
                    AdsController.Instance.HasRewardAds();
                    AdsController.Instance.HasAdsPopUp();
                    FirebaseRemoteController.Instance.FetchData();
                    UILoading.Instance.Active();
                }
                HasActiveFreeGift();
            }
            else
            {
                skipShowAdsPopUp = false;
            }

            if (PanelTree.Instance._isActive)
            {
                // When the tree is active and the app was away more than 2 s, every flower's FTime
                // is moved earlier by the time away, for example 45 s, and then ResetFlower runs.
                if (totalSeconds > 2)
                {
                    UnityEngine.Debug.Log("Update Flower : " + totalSeconds);
                    for (int i = 0; i < SaveGameManager.SaveDataGame.ListFlower.Count; i++)
                    {
                        SaveGameManager.SaveDataGame.ListFlower[i].FTime = SaveGameManager.SaveDataGame.ListFlower[i].FTime - TimeSpan.FromSeconds(totalSeconds);
                    }

                    PanelTree.Instance.ResetFlower();
                }
            }
        }
    }

    /// <summary>
    /// Shows the rating panel, scaling it and fading its CanvasGroup from 0 to 1 over 0.2 s;
    /// IsRateActive records that it is open.
    /// </summary>
    public void PopUpRateActive()
    {
        IsRateActive = true;
        panelPopUpRate.SetActive(true);
        LeanTween.value(0, 1, 0.2f).setEaseInOutQuad().setOnUpdate((float value) =>
        {
            panelPopUpRate.GetComponent<RectTransform>().SetLocalScaleX(value);
            panelPopUpRate.GetComponent<RectTransform>().SetLocalScaleY(value);
            panelPopUpRate.GetComponent<CanvasGroup>().alpha = value;
        });

    }

    /// <summary>
    /// If the player has not rated, stores dayCurrent + 2 as rateNextDay, which CallRating compares
    /// against dayCurrent, and saves.
    /// </summary>
    public void PopUpRateDeActive()
    {
        IsRateActive = false;
        if (!SaveGameManager.SaveDataGame.hasRated)
        {
            SaveGameManager.SaveDataGame.rateNextDay = SaveGameManager.SaveDataGame.dayCurrent + 2;
            SaveGameManager.SaveGame();
        }

        LeanTween.value(1, 0, 0.2f).setEaseInOutQuad().setOnUpdate((float value) =>
        {
            panelPopUpRate.GetComponent<RectTransform>().SetLocalScaleX(value);
            panelPopUpRate.GetComponent<RectTransform>().SetLocalScaleY(value);
            panelPopUpRate.GetComponent<CanvasGroup>().alpha = value;
            panelPopUpRate.SetActive(false);
        });
    }

    /// <summary>
    /// Marks the game as rated and saves before opening the store. skipShowAdsPopUp makes the
    /// resume from the store skip the reload and the gift check.
    /// </summary>
    public void GotoAndroidStore()
    {
        SaveGameManager.SaveDataGame.hasRated = true;
        SaveGameManager.SaveGame();
        skipShowAdsPopUp = true;
        Application.OpenURL(GameDefineConstant.GameGoogleStore);
    }

    /// <summary>
    /// Returns true whenever the player has not rated and the rating is due, even if the rating UI
    /// stays hidden because RatingTopCount is below the remote threshold.
    /// </summary>
    public bool CallRating()
    {
        if (!SaveGameManager.SaveDataGame.hasRated && SaveGameManager.SaveDataGame.rateNextDay <= SaveGameManager.SaveDataGame.dayCurrent)
        {
            if (SaveGameManager.SaveDataGame.RatingTopCount >= FirebaseRemoteController.Instance.Get_Rating_Top_Count())
            {
                UIRating.Instance.ActiveUI();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Opens the notification permission popup only if it was never granted here and notifyNextDay
    /// has come.
    /// </summary>
    public void PopUpNotifyAutho()
    {
        Debug.Log($"PopUpNotifyAutho - hasPopUpNotifyAuth: {SaveGameManager.SaveDataGame.hasPopUpNotifyAuth} -- notifyNextDay: {SaveGameManager.SaveDataGame.notifyNextDay} -- dayCurrent: {SaveGameManager.SaveDataGame.dayCurrent}");
        if (!SaveGameManager.SaveDataGame.hasPopUpNotifyAuth && SaveGameManager.SaveDataGame.notifyNextDay <= SaveGameManager.SaveDataGame.dayCurrent)
        {
            PopUpActive();
        }
    }

    /// <summary>
    /// The granted flag is set only when a notification manager exists.
    /// </summary>
    public void CallSystemPopUpNotifyAutho()
    {
        if (notifyManager != null)
        {
            notifyManager.EnableLocalNotification();
            SaveGameManager.SaveDataGame.hasPopUpNotifyAuth = true;
        }
    }

    #region POPUP
    /// <summary>
    /// Scales and fades the notification popup in over 0.2 s, saving the game on every tween
    /// update.
    /// </summary>
    public void PopUpActive()
    {
        IsNotyActive = true;
        panelPopUP.SetActive(true);
        LeanTween.value(0, 1, 0.2f).setEaseInOutQuad().setOnUpdate((float value) =>
        {
            panelPopUP.GetComponent<RectTransform>().SetLocalScaleX(value);
            panelPopUP.GetComponent<RectTransform>().SetLocalScaleY(value);
            panelPopUP.GetComponent<CanvasGroup>().alpha = value;
            SaveGameManager.SaveGame();
        });

    }

    public void PupOpDeActive()
    {
        IsNotyActive = false;
        LeanTween.value(1, 0, 0.2f).setEaseInOutQuad().setOnUpdate((float value) =>
        {
            panelPopUP.GetComponent<RectTransform>().SetLocalScaleX(value);
            panelPopUP.GetComponent<RectTransform>().SetLocalScaleY(value);
            panelPopUP.GetComponent<CanvasGroup>().alpha = value;
            panelPopUP.SetActive(false);
            SaveGameManager.SaveGame();
        });
    }

    public void PopUpYesButton()
    {
        CallSystemPopUpNotifyAutho();
        PupOpDeActive();
    }

    /// <summary>
    /// PupOpDeActive's saves run on later frames, so the notifyNextDay written after the call is
    /// still included in them.
    /// </summary>
    public void PopUpNoButton()
    {
        PupOpDeActive();
        SaveGameManager.SaveDataGame.notifyNextDay = SaveGameManager.SaveDataGame.dayCurrent + 3;
    }
    #endregion POPUP


    /// <summary>
    /// called when player click Watch Ads button
    /// </summary>
    public void FreeGiftActive()
    {
        DataMenuToPlay.Instance.NumGetFreeGift--;
        SaveGameManager.SaveDataGame.numFreeGiftCollectADay++;

        listCoinCollected = new List<GameObject>();
        numCoinEffCollected = 0;
        int numEffCoinSpawn = 30;
        // With integer division, 100 coins give 3 per object across 30 objects. Below 30, for
        // example 12, it falls back to 1 per object and 12 objects. With 0 coins nothing spawns
        // and nothing is paid out.
        numCoininCoinOb = (int)(SaveGameManager.SaveDataGame.designNumCoinAGift / numEffCoinSpawn);
        if (numCoininCoinOb < 1)
        {
            numCoininCoinOb = 1;
            numEffCoinSpawn = SaveGameManager.SaveDataGame.designNumCoinAGift;
        }
        numCoinEffTotal = numEffCoinSpawn;

        for (int i = 0; i < numEffCoinSpawn; i++)
        {
            float delaySpawn = UnityEngine.Random.Range(.3f, 1.2f);

            CoroutineHandle a = Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(delaySpawn, () =>
            {
                GameObject ob = GameObject.Instantiate(coinInChestObject);
                ob.transform.SetParent(btnFreeGift.transform, false);
                Vector3 tempPos = ob.transform.localPosition;
                // The int Random.Range excludes its maximum, so the offset is x in −50..45 and y
                // in −25..45, in steps of 5, with offsetVideo added to x.
                tempPos += new Vector3(UnityEngine.Random.Range(-10, 10) * 5 + offsetVideo, UnityEngine.Random.Range(-5, 10) * 5);
                ob.transform.localPosition = tempPos;
                ob.transform.localScale = Vector3.one * 0.7f;
                AddCoinFreeGift(ob);
            }));
            _listCoroutine.Add(a);

        }
    }

    /// <summary>
    /// Loops the coin animation at 2.5× speed, registers the coin, plays a sound, and starts its
    /// flight after a random 0.1 to 0.3 s.
    /// </summary>
    private void AddCoinFreeGift(GameObject coinOb)
    {
        if (coinOb == null)
        {
            return;
        }
        SpineAni ani = coinOb.transform.GetChild(0).GetComponent<SpineAni>();
        ani.PlayAnimationLoop("anim_Gold_loop");
        ani.SetTimeScale(2.5f);
        listCoinCollected.Add(coinOb);
        MusicGameController.Instance.PlaySoundOneShort("sfx_use_suns", 1f);
        float randomTime = UnityEngine.Random.Range(0.1f, 0.3f);
        Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(randomTime, () =>
        {
            ActiveEffCoinCollect(coinOb);
        }));
    }
    /// <summary>
    /// Flies the coin to the coin icon's world position in 0.6 s. Each arrival shows the current
    /// balance plus collected × per-coin on the active currency label and pops the icon from 1.6
    /// back to 1.1. The tween id is stored so the flight can be cancelled.
    /// </summary>
    private void ActiveEffCoinCollect(GameObject coinOb)
    {
        if (coinOb == null)
        {
            return;
        }

        Vector3 target = PanelTree.Instance.SunCoinIcon.transform.position;
        var id = LeanTween.move(coinOb, target, 0.6f).setEaseOutExpo().setEaseInBack().setOnComplete((complete)
        =>
        {
            numCoinEffCollected += 1;
            if (GameDefineConstant.Instance.currentCostIsSun != GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
            {
                // Running counter only: with 100 coins, the 30th arrival shows +90. The full 100
                // is credited once all coins have landed.
                PanelButton.Instance.txtBitCoin.text = (PanelButton.Instance.GetCurrentC() + (numCoinEffCollected * numCoininCoinOb)).ToString();
            }
            else
            {
                PanelButton.Instance.txtSunCoin.text = (PanelButton.Instance.GetCurrentC() + (numCoinEffCollected * numCoininCoinOb)).ToString();
            }

            Vector3 scaleTemp = PanelTree.Instance.SunCoinIcon.transform.localScale;
            scaleTemp.x = scaleTemp.y = 1.6f;
            PanelTree.Instance.SunCoinIcon.transform.localScale = scaleTemp;

            LeanTween.value(PanelTree.Instance.SunCoinIcon.gameObject, scaleTemp.x, 1.1f, 0.1f).setOnUpdate((value) =>
            {
                scaleTemp.x = value;
                scaleTemp.y = value;

                MusicGameController.Instance.PlaySoundOneShort("sfx_purchase_done", 1f);
                PanelTree.Instance.SunCoinIcon.transform.localScale = scaleTemp;
            });

            // Pays out only when every spawned coin has landed. It then destroys them from the end
            // of the list, credits the whole design amount once, and resets the counter.
            if (numCoinEffCollected >= numCoinEffTotal && numCoinEffCollected >= listCoinCollected.Count)
            {
                for (int i = numCoinEffCollected - 1; i >= 0; i--)
                {
                    GameObject.Destroy(listCoinCollected[i]);
                    listCoinCollected.RemoveAt(i);
                }

                PanelButton.Instance.AddcurrentC(SaveGameManager.SaveDataGame.designNumCoinAGift);
                numCoinEffCollected = 0;
            }
        }).id;

        _listLeanTween.Add(id);
    }

    /// <summary>
    /// Returns early if no coin has spawned yet, so pending spawns continue in that case. Otherwise
    /// it cancels the flights still running (LeanTween.descr returns null for finished ones), kills
    /// the pending spawns, destroys the coins and credits the full gift amount at once.
    /// </summary>
    public void ForceOffEffectCoin()
    {
        if (listCoinCollected == null)
        {
            return;
        }

        if (listCoinCollected.Count <= 0)
        {
            return;
        }

        foreach (int tweenId in _listLeanTween)
        {
            LTDescr ob = LeanTween.descr(tweenId);
            if (ob != null)
            {
                LeanTween.cancel(tweenId);
            }
        }

        foreach (var items in _listCoroutine)
        {
            Timing.KillCoroutines(items);
        }

        _listCoroutine.Clear();
        _listLeanTween.Clear();

        for (int i = listCoinCollected.Count - 1; i >= 0; i--)
        {
            GameObject.Destroy(listCoinCollected[i]);
            listCoinCollected.RemoveAt(i);
        }

        PanelButton.Instance.AddcurrentC(SaveGameManager.SaveDataGame.designNumCoinAGift);
        numCoinEffCollected = 0;
    }

    /// <summary>
    /// reset number watch ads viewed and number play game
    /// </summary>
    public void ResetInfoFreeGift()
    {
        // NumGetFreeGift set to 0 means no gift is pending, so ButtonOffLine and ButtonOnLine
        // count plays toward the next gift again.
        DataMenuToPlay.Instance.NumGetFreeGift = 0;
        DataMenuToPlay.Instance.CountPlayAds = 0;
    }

    /// <summary>
    /// Check if value time show a gif has satisfied the condition, will show free gif button to let player click
    /// </summary>
    public void HasActiveFreeGift()
    {
        if(SaveGameManager.SaveDataGame.numFreeGiftCollectADay >= SaveGameManager.SaveDataGame.designMaxGiftADay)
        {
            return;
        }

        // When no reward ad is loaded, the icon is hidden and, because of isWaitingForActiveFreeGift,
        // Update checks again once one is.
        if (!AdsController.Instance.HasRewardAds())
        {
            HideFreeGiftIcon();
            isWaitingForActiveFreeGift = true;
            return;
        }

        //check satisfied playgame
        if (DataMenuToPlay.Instance.CountPlayAds >= SaveGameManager.SaveDataGame.designNumPlayForAGift)
        {
            ResetInfoFreeGift();
            DataMenuToPlay.Instance.NumGetFreeGift = SaveGameManager.SaveDataGame.designViewAdsAGift;
            ShowFreeGiftIcon();
            return;
        }
        else
        {
            //check satisfied time
            if (Facebook.Unity.Utilities.TotalSeconds(SaveGameManager.SaveDataGame.timeInterupt) <= Facebook.Unity.Utilities.TotalSeconds(DateTime.Now))
            {
                ResetInfoFreeGift();
                DataMenuToPlay.Instance.NumGetFreeGift = SaveGameManager.SaveDataGame.designViewAdsAGift;
                ShowFreeGiftIcon();

                SaveGameManager.SaveDataGame.timeInterupt = DateTime.Now + TimeSpan.FromHours(48);
            }
        }
    }

    /// <summary>
    /// Returns if the view-ads button is already interactable. Otherwise it logs the analytics
    /// events and parks the button and the base image at x 500 with the base fully visible. It then
    /// slides the base to 0 over timeHome and brings the button to 0 when the slide completes.
    /// </summary>
    public void ShowFreeGiftIcon()
    {
        if (btnFreeGiftViewAds.GetComponent<Button>().interactable)
        {
            return;
        }
        btnFreeGiftViewAds.GetComponent<Button>().interactable = true;
        FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_EVENT_ADS_SHOW();
        FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_INIT_CHEST();
        isWaitingForActiveFreeGift = false;
        countForceRewardAds = 0;
        FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_EVENT_ADS_SHOW();
        FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_INIT_CHEST();
        btnFreeGiftViewAds.transform.SetLocalPositionX(500);
        UnityEngine.Debug.Log("<^_^> ShowFreeGiftIcon");
        GameObject baseImage = btnFreeGift.transform.GetChild(0).gameObject;
        baseImage.transform.SetLocalPositionX(500);
        baseImage.GetComponent<CanvasGroup>().alpha = 1;
        ltFreeGiftMoveIn = LeanTween.moveLocalX(baseImage, 0, PanelButton.Instance.timeHome).setEaseOutQuart().setOnComplete(() =>
        {
            btnFreeGiftViewAds.transform.SetLocalPositionX(0);
            btnFreeGiftViewAds.GetComponent<Button>().interactable = true;
            ltFreeGiftMoveIn = null;
        });
    }

    /// <summary>
    /// Fades the base image's CanvasGroup to 0 over half of timeHome. The view-ads button is
    /// disabled and moved back to x 500 only when the fade completes.
    /// </summary>
    public void HideFreeGiftIcon()
    {
        UnityEngine.Debug.Log("<^_^> HideFreeGiftIcon");
        GameObject baseImage = btnFreeGift.transform.GetChild(0).gameObject;
        CanvasGroup canvas = baseImage.GetComponent<CanvasGroup>();
        ltFreeGiftMoveOut = LeanTween.alphaCanvas(canvas, 0f, PanelButton.Instance.timeHome * .5f).setEaseOutQuart().setOnComplete(
            (object complete) =>
            {
                btnFreeGiftViewAds.GetComponent<Button>().interactable = false;
                btnFreeGiftViewAds.transform.SetLocalPositionX(500);
                ltFreeGiftMoveOut = null;
                UnityEngine.Debug.Log("<^_^> HideFreeGiftIcon Completed");
            }
        );
    }

    /// <summary>
    /// Show Reward Video system
    /// </summary>
    public void ShowRewardVideo(int index)
    {
        AdsController.Instance.ShowRewardVideo(index);
    }

    /// <summary>
    /// this method stop all animation. This method will be called when video is closed
    /// </summary>
    public void ForceStopAllLeanTween()
    {

        List<LTDescr> listLeanTween = new List<LTDescr>();
        if (ltFreeGiftMoveIn != null)
        {
            listLeanTween.Add(ltFreeGiftMoveIn);
        }

        if (ltFreeGiftMoveOut != null)
        {
            listLeanTween.Add(ltFreeGiftMoveOut);
        }


        LeanTween.ForceStopNotCase(listLeanTween);
    }

   /// <summary>
   /// Hold the running slide-in and fade-out tweens of the gift icon, or null when none is running.
   /// </summary>
   public LTDescr ltFreeGiftMoveIn;
   public LTDescr ltFreeGiftMoveOut;

   public bool needShowRate;
   public bool needShowNotifyRequest;

    /// <summary>
    /// Screen type from GameObjectHelper.DetectScreen; it decides the offsets set in
    /// SetOffsetForScence.
    /// </summary>
    public GameDefineConstant.enumDeviceScenceType deviceScenceType;
    public float offSetScale;
    public Vector2 offsetPos;
    public float offsetVideo = 0f;
    public bool justPlayGame = false;
    /// <summary>
    /// One-shot flag: CallShowAdsPopUp and GotoAndroidStore set it, and the next resume in
    /// OnApplicationPause clears it instead of reloading.
    /// </summary>
    public bool skipShowAdsPopUp = false;
    public bool isDisableAdsPopUp = false;
    /// <summary>
    /// Seconds left on Update's ad reload countdown; 0 or below means no countdown is running.
    /// </summary>
    public float timeReloadAds = 0f;

    /// <summary>
    /// True from a play-button press until UIMoveIn; Update accrues play time and polls for the
    /// gift only while it is false.
    /// </summary>
    public bool _isInGame;
    public bool _isDoneOnline;
    // Static so that it outlives the reload of the menu scene and BGBack can time the match.
    private static DateTime timeJoinGame;
    private DateTime timeOutGame;
    public PushLocalNotification notifyManager;
    public GameObject panelPopUP;
    public GameObject panelPopUpRate;
    public bool IsRateActive;
    public bool IsNotyActive;
    public int countForceRewardAds;
    /// <summary>
    /// Set when HasActiveFreeGift finds no reward ad; Update clears it and retries once an ad is
    /// loaded.
    /// </summary>
    private bool isWaitingForActiveFreeGift;
}
