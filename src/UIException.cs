/*
 * Shows a modal error dialog for lost connection, a required update or lost focus, picked by an
 * integer case code. MoveIn stores the code, and ResetUI lays out the panel and chooses the
 * message and button text. MoveIn then fades the backdrop in and pops the dialog. MoveOut hides
 * the dialog and acts on the same stored code: it may load the menu scene, open the store and
 * quit, retry the network check, or fade a loading skeleton. The static Instance survives scene
 * loads, and IsActive tells other screens, such as the back-key router, that the dialog is up.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using MEC;

public class UIException : MonoBehaviour {

    /// <summary>
    /// Claimed by the first copy to run Awake, which then persists across scene loads; any later
    /// copy destroys itself.
    /// </summary>
    public static UIException Instance;

    /// <summary>
    /// Written by MoveIn before ResetUI reads it, and read again by MoveOut, so closing always acts
    /// on the code last shown.
    /// </summary>
    int mExceptionCase;

    public GameObject PanelException;

    public Image imgBG;
    public Image imgDialog;

    public Text txtMessage;

    public Image imgButtonBig;
    public Button btnDialog;
    public Text txtButton;

    public SkeletonGraphic skeLoadingBlack;

    /// <summary>
    /// Set true at the end of ResetUI and cleared as soon as MoveOut starts, before its animations
    /// finish.
    /// </summary>
    public bool IsActive;

    private readonly string NO_INTERNET = "No internet connection detected.";
    private readonly string NO_FIREBASE = "No server connection detected.";
    private readonly string NO_UPDATE = "Please update to the newest version of the game to continue playing !";
    private readonly string NO_FOCUS = "You’re disconnected from the game !";
    private readonly string TEXT_HOME = "OK";
    private readonly string TEXT_UPDATE = "Update";
    private readonly string TEXT_EXIT = "Reconnect";

    /// <summary>
    /// Press-animation guards: while a tween is running, a new press of the same kind is ignored;
    /// ResetUI re-arms both.
    /// </summary>
    private bool _isBtnUpDone = true;   

    private bool _isBtnDownDone = true;

    /// <summary>
    /// Duration in seconds of the button press and release tweens.
    /// </summary>
    private float timetool = 0.2f;

    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if(Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Init()
    {
        PanelException.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the panel into the start state for the entry animation: active, transparent backdrop,
    /// panel at y 0, dialog scaled to zero, and the default button layout with the big button image
    /// hidden and the button at y -84.
    /// </summary>
    public void ResetUI()
    {
        PanelException.gameObject.SetActive(true);

        Color colorBG = imgBG.color;
        colorBG.a = 0f;
        imgBG.color = colorBG;

        PanelException.transform.SetLocalPositionY(0f);

        imgDialog.transform.localScale = Vector3.zero;

        imgButtonBig.gameObject.SetActive(false);

        btnDialog.transform.SetLocalPositionY(-84f);

        // Cases 0 and 5 produce the same screen, as do cases 1 and 6; they differ only in what
        // MoveOut does. Case 3 alone shows the big button image, raises the button to y -69 and
        // labels it with TEXT_EXIT. A code outside 0–6 keeps the previous texts.
        switch (mExceptionCase)
        {
            case 0:

                txtMessage.text = NO_INTERNET;
                txtButton.text = TEXT_HOME;

                break;

            case 1:

                txtMessage.text = NO_FIREBASE;
                txtButton.text = TEXT_HOME;

                break;

            case 2:

                txtMessage.text = NO_UPDATE;
                txtButton.text = TEXT_UPDATE;

                break;

            case 3:

                txtMessage.text = NO_INTERNET;
                txtButton.text = TEXT_EXIT;

                imgButtonBig.gameObject.SetActive(true);
                btnDialog.transform.SetLocalPositionY(-69f);

                break;

            case 4:

                txtMessage.text = NO_FOCUS;
                txtButton.text = TEXT_HOME;

                break;

            case 5:
                txtMessage.text = NO_INTERNET;
                txtButton.text = TEXT_HOME;
                break;

            case 6:

                txtMessage.text = NO_FIREBASE;
                txtButton.text = TEXT_HOME;
                break;

        }

        // Re-arm both press guards for the new showing.
        _isBtnUpDone = true;
        _isBtnDownDone = true;

        IsActive = true;
    }

    public void MoveIn(int ExceptionCase)
    {
        // Must be stored before ResetUI, which chooses the texts from it.
        mExceptionCase = ExceptionCase;
       
        ResetUI();

        // The usual MoveOut path fades this CanvasGroup to 0, so it is restored to 1 here; the
        // panel needs a CanvasGroup component.
        CanvasGroup canvasGroupShow = PanelException.gameObject.GetComponent<CanvasGroup>();
        canvasGroupShow.alpha = 1f;

        // Color is a struct, so the lambda captures this copy, changes only its alpha and writes
        // it back on each update, taking the backdrop from 0 to 0.8 over 0.4 s.
        Color colorBG = imgBG.color;
        LeanTween.value(0, 0.8f, 0.4f)
                            .setOnUpdate((float value) =>
        {
            colorBG.a = value;
            imgBG.color = colorBG;

        });


        // Pop-in: after a 0.1 s delay the dialog grows from 0 to 1.2 in 0.2 s, then settles to 1
        // in 0.1 s. That ends at 0.4 s, the same moment the backdrop fade ends.
        LeanTween
            .scale(imgDialog.gameObject, Vector3.one * 1.2f, 0.2f)
            .setDelay(0.1f)
            .setOnComplete(() => {

                LeanTween
                    .scale(imgDialog.gameObject, Vector3.one, 0.1f);
                    });
       

    }


    /// <summary>
    /// Moves the panel far off-screen to y 5000 and deactivates it; used when case 3 recovers and
    /// at the end of case 6's fade.
    /// </summary>
    private void UIDisActive()
    {
        PanelException.transform.SetLocalPositionY(5000f);
        PanelException.SetActive(false);
    }

    public void MoveOut()
    {
        Debug.Log("<===## MoveOut MoveOut MoveOut MoveOut! : " + mExceptionCase);
        IsActive = false;

        // Case 3 only shrinks the dialog and then shows the black loading skeleton. The backdrop
        // and panel stay up while the network is checked again below.
        if (mExceptionCase == 3)
        {
            LeanTween
            .scale(imgDialog.gameObject, Vector3.zero, 0.2f).setOnComplete(()=> {

                skeLoadingBlack.gameObject.SetActive(true);
            });
        }
        else
        {
            // In every other case the backdrop fades from 0.8 to 0 and the whole group from 1 to 0
            // in 0.3 s, while the dialog shrinks in 0.2 s. The panel itself is deactivated later
            // by the per-case code.
            CanvasGroup canvasGroupShow = PanelException.gameObject.GetComponent<CanvasGroup>();
            canvasGroupShow.alpha = 1f;

            Color colorBG = imgBG.color;
            LeanTween.value(0.8f, 0f, 0.3f)
                                .setOnUpdate((float value) =>
                                {
                                    colorBG.a = value;
                                    imgBG.color = colorBG;

                                });
            LeanTween.value(1f, 0f, 0.3f)
                                .setOnUpdate((float value) =>
                                {
                                    canvasGroupShow.alpha = value;
                                });


            LeanTween
                .scale(imgDialog.gameObject, Vector3.zero, 0.2f);
        }

        switch (mExceptionCase)
        {
            case 0:


                // Cases 0, 1, 4 and 5 behave the same: start the waiting indicator, then after 2 s
                // hide the panel and load the menu scene.
                LoadingWaiting.Instance.StartWaiting();
                Timing.CallDelayed(2f, () =>
                {
                    PanelException.gameObject.SetActive(false);
                    NorreraGameManager.Instance.LoadMenuScene();
                });

                break;

            case 1:

                LoadingWaiting.Instance.StartWaiting();
                Timing.CallDelayed(2f, () =>
                {
                    PanelException.gameObject.SetActive(false);
                    NorreraGameManager.Instance.LoadMenuScene();
                });

                break;

            case 2:

                Debug.Log("<===## User No Update!");
                // The flag on StartGameManager is set before the store link in GameDefineConstant
                // is opened and the application quits.
                StartGameManager.Instance.skipShowAdsPopUp = true;
                Application.OpenURL(GameDefineConstant.GameGoogleStore);
                Application.Quit();

                break;

            case 3:

                Debug.Log("<===## User No Internet When Open Game!");

                // After 2 s the network is checked again. If it is still down, the dialog pops
                // back without ResetUI, so its text stays, and the skeleton is hidden. If it is
                // up, the panel is parked off-screen and the game starts.
                Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(2f, () =>
                {
                    if (!NorreraGameManager.Instance.CheckNetWork())
                    {
                        Debug.Log("<===## Error No Internet!");
                        MoveInForNoNetOpen();
                               
                    }
                    else
                    {
                        UIDisActive();
                        StartGameManager.Instance.LetStartGame();                      
                    }
                }));


                break;

            case 4:

                Debug.Log("<===## User Our Focus!");

                LoadingWaiting.Instance.StartWaiting();
                Timing.CallDelayed(2f, () =>
                {
                    PanelException.gameObject.SetActive(false);
                    NorreraGameManager.Instance.LoadMenuScene();
                });

                break;

            case 5:

                Debug.Log("<===## User No Internet When Play Online!");

                LoadingWaiting.Instance.StartWaiting();
                Timing.CallDelayed(2f, () =>
                {
                    PanelException.gameObject.SetActive(false);
                    NorreraGameManager.Instance.LoadMenuScene();
                });

                break;
            case 6:

                // Fades StartGameManager's loading skeleton alpha from 1 to 0 over 0.5 s. The
                // panel is parked after the same 0.5 s, so both finish together.
                LeanTween
                    .value(1, 0, 0.5f).setEaseLinear()
                                 .setOnUpdate((float value) =>
                    {
                        Color color = StartGameManager.Instance.skeLoading.color;
                        color.a = value;
                        StartGameManager.Instance.skeLoading.color = color;
                    });

                Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.5f, () =>
                {
                    UIDisActive();
                }));

                break;
        }
    }

    /// <summary>
    /// Replays the pop-in from the dialog's current scale, which is zero after the case 3 MoveOut,
    /// and hides the loading skeleton once the overshoot finishes.
    /// </summary>
    private void MoveInForNoNetOpen()
    {

        LeanTween
            .scale(imgDialog.gameObject, Vector3.one * 1.2f, 0.2f)
            .setDelay(0.1f)
            .setOnComplete(() => {

                LeanTween
                    .scale(imgDialog.gameObject, Vector3.one, 0.1f);

                skeLoadingBlack.gameObject.SetActive(false);
            });
    }
    private void MoveOutForNoNetOpen()
    {
        LeanTween
            .scale(imgDialog.gameObject, Vector3.one * 1.2f, 0.2f)
            .setDelay(0.1f)
            .setOnComplete(() => {

                LeanTween
                    .scale(imgDialog.gameObject, Vector3.one, 0.1f);


                skeLoadingBlack.gameObject.SetActive(false);
            });
    }

    /// <summary>
    /// Press feedback: button 0 shrinks btnDialog to 0.8 over timetool with an ease-out quart
    /// curve, and the guard re-arms when the tween completes.
    /// </summary>
    public void AniButtonDown(int btnNumber)
    {
        if (!_isBtnDownDone)
            return;

        _isBtnDownDone = false;

        switch (btnNumber)
        {
            case 0:
                LeanTween
                 .scale(btnDialog.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                 {
                     _isBtnDownDone = true;
                 });
                break;
            
        }
    }

    /// <summary>
    /// Release feedback: button 0 scales btnDialog back to 1 in the same way.
    /// </summary>
    public void AniButtonUp(int btnNumber)
    {
        if (!_isBtnUpDone)
            return;

        _isBtnUpDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween
                .scale(btnDialog.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;

        }
    }

    /// <summary>
    /// Only hides the panel; IsActive is left unchanged.
    /// </summary>
    public void CheckActive()
    {
        PanelException.gameObject.SetActive(false);
    }

   
}
