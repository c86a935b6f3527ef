/*
 * Runs a paged tutorial panel that the player moves through by button taps or horizontal swipes,
 * then closes it and starts loading the match. MoveIn resets the panel and fades it in, and it
 * sets _isActive so that Update starts the arrow bob loop and the swipe check. ButtonNext and
 * ButtonBack slide one page out and the neighbouring page in, and index and _isDoneRoll change
 * only when the incoming slide finishes. Next on the last page logs analytics, fades the panel out
 * and calls the offline or online loading path chosen in MoveIn. canvasGroup is cached by
 * ResetUITutorial, so MoveIn has to run before MoveOut.
 */
using MEC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITutorial : PineGameObject
{
    public static UITutorial Instance;

    public GameObject PanelTutorial;

    public Button btnNext;
    public Button btnBack;

    public Image imgControl;
    public Image imgGamePlay;

    /// <summary>
    /// Pages in order: index 0 shows item, and index N shows itemN. A forward slide sends the
    /// current page to x = -1000, and a backward slide sends it to x = 1000.
    /// </summary>
    public GameObject item;
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
    public GameObject item4;
    public GameObject item5;

    private CanvasGroup canvasGroup;
    /// <summary>
    /// Gates the work done in Update. MoveIn sets it, while ResetUITutorial and MoveOut clear it.
    /// </summary>
    [HideInInspector]
    public bool _isActive = false;

    /// <summary>
    /// Page count set in the Inspector. At index tutorialMaxStep - 1 Next closes the tutorial, and
    /// at tutorialMaxStep - 2 it swaps the Next button's image.
    /// </summary>
    public int tutorialMaxStep;

    /// <summary>
    /// Changes only in tween completion callbacks, so it keeps the old page number while a slide is
    /// still running.
    /// </summary>
    private int index = 0;

    /// <summary>
    /// Chooses the loading path in MoveOut. Only MoveIn sets it, and only when its argument is
    /// true, so once set it stays true for this instance.
    /// </summary>
    private bool _isOffline = false;

    #region Move

    /// <summary>
    /// Pairs an Ended touch with an earlier Began, so an Ended touch with no recorded start is
    /// ignored.
    /// </summary>
    private bool _isCheckTouch = false;

    /// <summary>
    /// True when no bob cycle is running. Only the last Back-button tween sets it back to true.
    /// </summary>
    private bool _isDoneMove = true;
    /// <summary>
    /// Lock for page slides. A tap clears it, and the incoming page's completion callback sets it
    /// again, so taps made during a slide are dropped.
    /// </summary>
    private bool _isDoneRoll = true;

    private float timeCheck = 0.2f;

    private Vector3 prePosi = new Vector3();
    private Vector3 newPosi = new Vector3();

    #endregion

    protected override void Awake()
    {
        base.Awake();
        CreateSingleton(ref Instance, false, false);
    }

    /// <summary>
    /// The arrow bob loop and the swipe check run only while the panel is active.
    /// </summary>
    private void Update()
    {
        if (_isActive)
        {
            MoveLeftRight();
            CheckTouch();
        }
    }

    /// <summary>
    /// Reads every current touch. Began stores the start point, and Ended compares the end point
    /// with it to turn the gesture into a page change.
    /// </summary>
    public void CheckTouch()
    {
        int Length = Input.touches.Length;
        for (int i = 0; i < Length; i++)
        {
            var touch = Input.touches[i];

            if (touch.phase == TouchPhase.Began)
            {
                _isCheckTouch = true;

                prePosi = touch.position;

            }

            else if (touch.phase == TouchPhase.Ended)
            {
                if (_isCheckTouch)
                {
                    _isCheckTouch = false;

                    newPosi = touch.position;

                    float distance = (Vector3.Distance(newPosi, prePosi));

                    // The threshold is in screen pixels. For example, a touch from (100,500) to
                    // (150,505) travels about 50.2, so it counts as a swipe, while a 10-pixel tap
                    // does nothing.
                    if (distance > 20)
                    {
                        // A swipe to the right, with x growing, calls Next. Any other swipe past
                        // the threshold calls Back, including one that is almost vertical.
                        if (newPosi.x > prePosi.x)
                        {
                            ButtonNext();
                        }
                        else
                        {
                            ButtonBack();
                        }
                    }

                }
            }

        }
    }

    /// <summary>
    /// Each call from Update returns at once until the cycle ends. Both buttons move outward for
    /// 0.5 s and back inward for 0.5 s. Once _isActive is false, the running cycle finishes and no
    /// new cycle starts.
    /// </summary>
    private void MoveLeftRight()
    {
        if (!_isDoneMove) { return; }

        _isDoneMove = false;

        float x = 540f;
        float _x = -540f;

        float RoofRight = 480f;
        float RoofLeft = -480f;

        float timeTool = 0.5f;

        LeanTween.moveLocalX(btnNext.gameObject, x, timeTool).setEaseInOutQuad().setOnComplete(() =>
        {
            LeanTween.moveLocalX(btnNext.gameObject, RoofRight, timeTool).setEaseInOutQuad();
        });

        LeanTween.moveLocalX(btnBack.gameObject, _x, timeTool).setEaseInOutQuad().setOnComplete(() =>
        {
            LeanTween.moveLocalX(btnBack.gameObject, RoofLeft, timeTool).setEaseInOutQuad().setOnComplete(() =>
            {
                _isDoneMove = true;
            });
        });
    }

    /// <summary>
    /// Advances one page, or on the last page ends the tutorial.
    /// </summary>
    public void ButtonNext()
    {
        if (!_isDoneRoll) { return; }

        _isDoneRoll = false;

        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap");

        // The last page returns with _isDoneRoll still false, so further Next and Back calls are
        // ignored until ResetUITutorial unlocks them.
        if (index == tutorialMaxStep - 1)
        {
            // Tutorial_02 is logged only while the saved log state is exactly 2.
            if (SaveGameManager.SaveDataGame._isLogState == 2)
            {
                FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_Tutorial_02();
            }

            // Checks again 60 seconds later so that Play_Game is logged once the state reaches 3,
            // even though the panel has closed by then. It runs on the persistent GameObjectHelper,
            // as the loading into the match stops every MEC coroutine (Timing.KillCoroutines).
            GameObjectHelper.Instance.StartCoroutine(GameObjectHelper.Instance.DelayMethodCore(60f, () =>
            {
                if (SaveGameManager.SaveDataGame._isLogState == 3)
                {
                    FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_Play_Game();
                }

            }));

            MoveOut();

            return;
        }

        // Moving onto the last page swaps the Next button's images. With tutorialMaxStep 6, index
        // 4 fades child 1 in over 0.3 s and hides child 0 at once.
        if (index == tutorialMaxStep - 2)
        {
            if (SaveGameManager.SaveDataGame._isLogState == 1)
            {
                FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_Tutorial_01();
            }

            Image img1 = btnNext.transform.GetChild(1).gameObject.GetComponent<Image>();
            Color colorImg1 = img1.color;

            LeanTween.value(0f, 1f, 0.3f).setOnUpdate((float value) =>
            {
                colorImg1.a = value;
                img1.color = colorImg1;
            });

            Image imgd1 = btnNext.transform.GetChild(0).gameObject.GetComponent<Image>();
            Color colorimgd1 = imgd1.color;
            colorimgd1.a = 0;
            imgd1.color = colorimgd1;
        }

        float time = 0.5f;

        switch (index)
        {
            // Leaving the first page also fades in the Back button's child image, because a
            // previous page now exists.
            case 0:

                LeanTween.moveLocalX(item.gameObject, -1000f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                // Only the incoming slide's callback unlocks input and sets index. The outgoing
                // slide's callback is empty.
                LeanTween.moveLocalX(item1.gameObject, 0, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 1;
                });

                Image img2 = btnBack.transform.GetChild(0).gameObject.GetComponent<Image>();
                Color colorImg2 = img2.color;

                LeanTween.value(0f, 1f, time).setOnUpdate((float value) =>
                {
                    colorImg2.a = value;
                    img2.color = colorImg2;
                });

                break;
            case 1:

                // On page 1 → 2, imgControl is hidden at once and imgGamePlay fades in over 0.3 s.
                // ButtonBack case 2 reverses this.
                Color colorImgC1 = imgControl.color;
                colorImgC1.a = 0f;
                imgControl.color = colorImgC1;

                Color colorImgG = imgGamePlay.color;

                LeanTween.value(0f, 1f, 0.3f).setOnUpdate((float value) =>
                {
                    colorImgG.a = value;
                    imgGamePlay.color = colorImgG;
                });


                LeanTween.moveLocalX(item1.gameObject, -1000f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                LeanTween.moveLocalX(item2.gameObject, 0, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 2;
                });

                break;


            case 2:

                LeanTween.moveLocalX(item2.gameObject, -1000f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                LeanTween.moveLocalX(item3.gameObject, 0, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 3;
                });

                break;

            case 3:

                LeanTween.moveLocalX(item3.gameObject, -1000f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                LeanTween.moveLocalX(item4.gameObject, 0, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 4;
                });

                break;

            case 4:

                LeanTween.moveLocalX(item4.gameObject, -1000f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                LeanTween.moveLocalX(item5.gameObject, 0, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 5;
                });

                break;
        }
    }

    /// <summary>
    /// Goes back one page. Nothing happens on page 0 or while a slide is still running.
    /// </summary>
    public void ButtonBack()
    {
        if (!_isDoneRoll || index == 0) { return; }

        _isDoneRoll = false;

        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap");

        float time = 0.5f;

        // Leaving the last page undoes the Next-button swap made in ButtonNext: child 1 is hidden
        // and child 0 fades back in.
        if (index == tutorialMaxStep - 1)
        {
            Image img1 = btnNext.transform.GetChild(1).gameObject.GetComponent<Image>();
            Color colorImg1 = img1.color;
            colorImg1.a = 0f;
            img1.color = colorImg1;

            Image imgd1 = btnNext.transform.GetChild(0).gameObject.GetComponent<Image>();
            Color colorimgd1 = imgd1.color;

            LeanTween.value(0f, 1f, time).setOnUpdate((float value) =>
            {
                colorimgd1.a = value;
                imgd1.color = colorimgd1;
            });
        }


        switch (index)
        {
            // Returning to page 0 fades the Back button's child image out, from 1 to 0, over the
            // same 0.5 s as the slide.
            case 1:

                LeanTween.moveLocalX(item.gameObject, 0f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                LeanTween.moveLocalX(item1.gameObject, 1000, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 0;
                });

                Image img2 = btnBack.transform.GetChild(0).gameObject.GetComponent<Image>();
                Color colorImg2 = img2.color;

                LeanTween.value(1f, 0f, time).setOnUpdate((float value) =>
                {
                    colorImg2.a = value;
                    img2.color = colorImg2;
                });

                break;
            case 2:

                Color colorImgC1 = imgControl.color;

                LeanTween.value(0f, 1f, 0.3f).setOnUpdate((float value) =>
                {
                    colorImgC1.a = value;
                    imgControl.color = colorImgC1;
                });

                Color colorImgG = imgGamePlay.color;
                colorImgG.a = 0f;
                imgGamePlay.color = colorImgG;


                LeanTween.moveLocalX(item1.gameObject, 0f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                LeanTween.moveLocalX(item2.gameObject, 1000, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 1;
                });

                break;


            case 3:

                LeanTween.moveLocalX(item2.gameObject, 0f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                LeanTween.moveLocalX(item3.gameObject, 1000, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 2;
                });

                break;

            case 4:

                LeanTween.moveLocalX(item3.gameObject, 0f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                LeanTween.moveLocalX(item4.gameObject, 1000, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 3;
                });

                break;

            case 5:

                LeanTween.moveLocalX(item4.gameObject, 0f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                LeanTween.moveLocalX(item5.gameObject, 1000, time).setEaseInOutQuad().setOnComplete(() =>
                {
                    _isDoneRoll = true;

                    index = 4;
                });

                break;
        }

    }

    #region Active

    /// <summary>
    /// Puts the panel back in its starting state: active, at y = 0, fully transparent, inactive for
    /// Update, unlocked and on page 0. Page positions are not changed here.
    /// </summary>
    public void ResetUITutorial()
    {
        PanelTutorial.gameObject.SetActive(true);
        ExtensionHelper.SetLocalPositionY(PanelTutorial.transform, 0f);

        // MoveIn and MoveOut fade this cached CanvasGroup.
        canvasGroup = PanelTutorial.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;

        _isActive = false;

        _isDoneRoll = true;

        index = 0;
    }

    /// <summary>
    /// Shows the tutorial. It resets the panel, logs Game_Start while the log state is 0, turns on
    /// the Update loop and fades in over 0.2 s.
    /// </summary>
    public void MoveIn(bool _isOffline = false)
    {
        ResetUITutorial();

        if (SaveGameManager.SaveDataGame._isLogState == 0)
        {
            FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_Game_Start();
        }

        _isActive = true;

        LeanTween.value(0, 1, 0.2f).setOnUpdate((float value) =>
        {
            canvasGroup.alpha = value;
        });

        if (_isOffline)
        {
            this._isOffline = _isOffline;
        }
    }

    /// <summary>
    /// Stops the bob and swipe loop at once, fades out over 0.2 s and starts loading straight away
    /// without waiting for the fade.
    /// </summary>
    public void MoveOut()
    {
        _isActive = false;

        LeanTween.value(1, 0, 0.2f).setOnUpdate((float value) =>
        {
            canvasGroup.alpha = value;
        }).setOnComplete(() =>
        {
            // The panel is deactivated only after the fade completes, so it stays visible during
            // the fade.
            PanelTutorial.gameObject.SetActive(false);
        });

        AdsController.Instance.ForceForCallShowAds();

        // _isOffline, latched by MoveIn, decides between offline and online loading.
        if (_isOffline)
        {
            StartGameManager.Instance.LoadingActiveOffline();
        }
        else
        {
            StartGameManager.Instance.LoadingActiveOnline();
        }
    }

    #endregion

}
