/*
 * Shows the same paged tutorial as a screen opened from the settings panel, with six fixed pages
 * and button-only navigation. Active shows the object, runs Init, slides PanelButton's
 * PanelSetting down and then fades the tutorial in. ButtonNext and ButtonBack use the same index
 * and _isDoneRoll slide protocol as UITutorial, and Update drives only the arrow bob loop. Next on
 * the last page fades out, slides PanelSetting back to y = 0 and calls DisActive. DisActive runs
 * ResetUI to park the pages and buttons in their first-page layout and hides the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorialSetting : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is set only after the object has been active at least once. The
    /// last instance to wake wins.
    /// </summary>
    public static UITutorialSetting Instance;

    public GameObject PanelTutorialSetting;

    public Button btnNext;
    public Button btnBack;

    public Image imgControl;
    public Image imgGamePlay;

    public GameObject item;
    public GameObject item1;
    public GameObject item2;
    public GameObject item3;
    public GameObject item4;
    public GameObject item5;

    /// <summary>
    /// Fixed at 6 by Init, which matches the six pages item..item5.
    /// </summary>
    private int tutorialMaxStep;

    private CanvasGroup canvasGroup;
    /// <summary>
    /// Drives the bob loop in Update. Init sets it and ResetUI clears it.
    /// </summary>
    private bool _isActive = false;

    private int index = 0;

    private bool _isOffline = false;

    /// <summary>
    /// Public flag that Active sets and DisActive clears. It is separate from _isActive, which only
    /// drives Update.
    /// </summary>
    public bool IsActive;

    #region Move

    private bool _isCheckTouch = false;

    private bool _isDoneMove = true;
    private bool _isDoneRoll = true;

    private float timeCheck = 0.2f;

    private Vector3 prePosi = new Vector3();
    private Vector3 newPosi = new Vector3();

    #endregion

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// There is no touch handling here, so pages change only through calls to ButtonNext and
    /// ButtonBack.
    /// </summary>
    private void Update()
    {
        if (_isActive)
        {
            MoveLeftRight();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Prepares a fresh run: enables the bob loop, sets six pages, makes the panel transparent,
    /// unlocks input and returns to page 0. canvasGroup is cached here, so MoveIn and MoveOut need
    /// Init to run first.
    /// </summary>
    public void Init()
    {
        _isActive = true;

        tutorialMaxStep = 6;

        ExtensionHelper.SetLocalPositionY(PanelTutorialSetting.transform, 0f);

        canvasGroup = PanelTutorialSetting.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;

        _isDoneRoll = true;

        index = 0;

        // This also zeroes x and z, which ResetUI left at x = 0 with y = 2000.
        PanelTutorialSetting.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The order matters. The object must be active before Init and the tweens run, and Init must
    /// cache canvasGroup before MoveIn fades it.
    /// </summary>
    public void Active()
    {
        gameObject.SetActive(true);
        Init();
        LeanTween.moveLocalY(PanelButton.Instance.PanelSetting, PanelButton.Instance.PostionBottom, PanelButton.Instance.timeHome).setEaseOutExpo();
        MoveIn();
        IsActive = true;
    }

    /// <summary>
    /// Resets the layout before hiding, so the next Active starts on page 0 with the first-page
    /// images.
    /// </summary>
    public void DisActive()
    {
        IsActive = false;
        ResetUI();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores the first-page layout that ButtonNext and ButtonBack change.
    /// </summary>
    public void ResetUI()
    {
        ExtensionHelper.SetLocalPositionX(PanelTutorialSetting.transform, 0);
        // Parks the panel 2000 units up. Init later brings it back to y = 0.
        ExtensionHelper.SetLocalPositionY(PanelTutorialSetting.transform, 2000);

        // Page 0 is centered. The other pages wait at x = 2000, on the side that ButtonNext slides
        // them in from.
        ExtensionHelper.SetLocalPositionX(item.transform, 0);
        ExtensionHelper.SetLocalPositionX(item1.transform, 2000); ;
        ExtensionHelper.SetLocalPositionX(item2.transform, 2000); ;
        ExtensionHelper.SetLocalPositionX(item3.transform, 2000); ;
        ExtensionHelper.SetLocalPositionX(item4.transform, 2000); ;
        ExtensionHelper.SetLocalPositionX(item5.transform, 2000); ;

        // The Back button's image starts hidden, and ButtonNext case 0 fades it in.
        Image imgd1 = btnBack.transform.GetChild(0).gameObject.GetComponent<Image>();
        Color colorimgd1 = imgd1.color;
        colorimgd1.a = 0;
        imgd1.color = colorimgd1;

        // Next button: child 1 hidden and child 0 shown, which undoes the swap made on the page
        // before the last.
        Image img1 = btnNext.transform.GetChild(1).gameObject.GetComponent<Image>();
        Color colorImg1 = img1.color;
        colorImg1.a = 0f;
        img1.color = colorImg1;

        Image imgd = btnNext.transform.GetChild(0).gameObject.GetComponent<Image>();
        Color colorimgd = imgd.color;
        colorimgd.a = 1;
        imgd.color = colorimgd;

        // The image that is visible on page 0 is imgControl, with imgGamePlay hidden, as on page
        // 1.
        Color colorImgC = imgControl.color;
        colorImgC.a = 1f;
        imgControl.color = colorImgC;

        Color colorImgG = imgGamePlay.color;
        colorImgG.a = 0f;
        imgGamePlay.color = colorImgG;

        _isActive = false;
    }


    /// <summary>
    /// Same bob cycle as UITutorial: each button moves outward for 0.5 s and back for 0.5 s, and
    /// the Back chain's end allows the next cycle.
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
    /// With six pages, index 5 closes the tutorial and index 4 also swaps the Next button's images.
    /// </summary>
    public void ButtonNext()
    {
        if (!_isDoneRoll) { return; }

        _isDoneRoll = false;

        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap");

        // On the last page, _isDoneRoll stays false here, and Init unlocks it again on the next
        // Active.
        if (index == tutorialMaxStep - 1)
        {
            MoveOut();

            return;
        }

        if (index == tutorialMaxStep - 2)
        {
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
            // The first forward slide also fades the Back button's image in over 0.5 s.
            case 0:

                LeanTween.moveLocalX(item.gameObject, -1000f, time).setEaseInOutQuad().setOnComplete(() =>
                {

                });

                // index advances only when the incoming slide completes.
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
            // imgControl is hidden at once and imgGamePlay fades in over 0.3 s. ButtonBack case 2
            // reverses this.
            case 1:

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
    /// Nothing happens on page 0 or while a slide is running. The current page slides to x = 1000
    /// and the previous page returns to 0.
    /// </summary>
    public void ButtonBack()
    {
        if (!_isDoneRoll || index == 0) { return; }

        _isDoneRoll = false;

        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap");

        float time = 0.5f;

        // Leaving the last page hides the Next button's child 1 and fades child 0 back in.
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

                // Back to page 0, so the Back button's image fades out.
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
    /// The 0.15 s delay lets the PanelSetting slide started in Active begin before the tutorial
    /// fades in.
    /// </summary>
    public void MoveIn()
    {
        LeanTween.value(0, 1, 0.2f).setDelay(0.15f).setOnUpdate((float value) =>
        {
            canvasGroup.alpha = value;
        });
    }

    /// <summary>
    /// PanelSetting returns and DisActive runs only after the fade completes, so the tutorial stays
    /// visible until it is transparent.
    /// </summary>
    public void MoveOut()
    {
        LeanTween.value(1, 0, 0.2f).setOnUpdate((float value) =>
        {
            canvasGroup.alpha = value;
        }).setOnComplete(() =>
        {
            LeanTween.moveLocalY(PanelButton.Instance.PanelSetting, 0f, PanelButton.Instance.timeHome).setEaseOutExpo();
            DisActive();
        });
    }

    #endregion

}
