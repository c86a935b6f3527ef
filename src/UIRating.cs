/*
 * Shows a rating popup with a row of stars, fades and scales it in and out with LeanTween, and
 * sends a star tap either to a thank-you view plus the store or to a written-feedback dialog.
 * ActiveUI runs Init, then MoveIn, and allows closing two seconds later. MoveOut tweens everything
 * away and ends in DisActiveUI, which calls Reset and, if the player has not rated yet, moves the
 * next prompt two days ahead and saves. Star objects are the first ten children of PanelStar, and
 * those at index 5 and up are hidden until a tap shows them. IsCanCanel blocks MoveOut while the
 * popup is entering or right after the dialogs switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UIRating : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so this field refers to whichever instance woke last.
    /// </summary>
    public static UIRating Instance;

    /// <summary>
    /// While false, MoveOut returns at once. Init clears it, and delayed calls in ActiveUI and
    /// MoveInDialogWrite set it again.
    /// </summary>
    public bool IsCanCanel = false;
    public bool IsInited = false;
    public bool IsActive = false;

    public GameObject PanelRating;
    public GameObject PanelStar;
    public GameObject PanelDialogStar;
    public GameObject PanelDialogWrite;

    public Image imgBG;
    public Image imgDialog;

    public Button btnLatter;
    public Button btnSubmit;

    public Text txtBody;
    public Text txtFeedBack;

    public DoozyUI.UIElement ThisUiElement;

    private CanvasGroup canvasGroupShow;
    private CanvasGroup canvasGroupDialogStar;
    private CanvasGroup canvasGroupDialogWrite;

    /// <summary>
    /// Holds the first numStar children of PanelStar in child order. Indices 5 and up are the
    /// objects that onClickStar shows and Reset hides.
    /// </summary>
    private List<GameObject> _listStar;

    /// <summary>
    /// Must not exceed PanelStar's child count, or GetChild throws during the first Init.
    /// </summary>
    private int numStar = 10;

    private string LIKE_GAME = "Like the game? \n How about giving us a rating";
    private string THANK_GAME = "\n \nThank for your feedback!";
    /// <summary>
    /// The 1-based rating from the last star tap, sent as the rating field.
    /// </summary>
    private int voteStar;
    /// <summary>
    /// Stays 0 until MoveInDialogWrite draws a random id. MoveInThank sends a response only when it
    /// is nonzero.
    /// </summary>
    private int UserId;

    [SerializeField]
    private string BASE_URL = "https://docs.google.com/forms/d/e/FORM_ID_PLACEHOLDER/formResponse";

    void Awake() {
        Instance = this;
    }

    public void Init() {
        // Component lookups and the star list are built only on the first call. Later calls reuse
        // them and only reset the view state below.
        if (!IsInited) {
            canvasGroupShow = PanelRating.gameObject.GetComponent<CanvasGroup>();
            canvasGroupDialogStar = PanelDialogStar.gameObject.GetComponent<CanvasGroup>();
            canvasGroupDialogWrite = PanelDialogWrite.gameObject.GetComponent<CanvasGroup>();

            _listStar = new List<GameObject>();
            for (int i = 0; i < numStar; i++) {
                _listStar.Add(PanelStar.transform.GetChild(i).gameObject);

                if (i > 4) {
                    _listStar[i].SetActive(false);
                }
            }
        }

        // The write dialog is switched on, given zero alpha, then switched off again, so it starts
        // hidden and transparent when MoveInDialogWrite fades it in.
        PanelDialogStar.SetActive(true);
        PanelStar.SetActive(true);
        PanelDialogWrite.SetActive(true);

        canvasGroupShow.alpha = 1.0f;
        canvasGroupDialogStar.alpha = 1.0f;
        canvasGroupDialogWrite.alpha = 0.0f;

        PanelDialogWrite.SetActive(false);

        txtBody.text = LIKE_GAME;

        this.transform.localPosition = Vector3.zero;
        // The dialog starts at zero scale so that MoveIn's scale tween grows it from nothing.
        imgDialog.transform.localScale = Vector3.zero;

        IsActive = true;
        IsInited = true;
        IsCanCanel = false;
    }

    /// <summary>
    /// Needs Init to have run first, because _listStar is created there. Clears the background
    /// alpha, frees both button locks and hides stars 5 and up, so the next showing starts with no
    /// rating lit.
    /// </summary>
    public void Reset() {
        Color colorBG = imgBG.color;
        colorBG.a = 0.0f;
        imgBG.color = colorBG;

        _isBtnUpDone = true;
        _isBtnDownDone = true;

        for (int i = 5; i < _listStar.Count; i++) {
            _listStar[i].SetActive(false);
        }

        IsActive = false;
    }

    public void ActiveUI() {
        PanelRating.SetActive(true);

        Init();

        MoveIn();

        // Dismissal is blocked for the first two seconds, which covers the entry tweens.
        MEC.Timing.CallDelayed(2.0f, () => {
            IsCanCanel = true;
        });
    }

    public void DisActiveUI() {
        Reset();

        PanelRating.SetActive(false);

        if (!SaveGameManager.SaveDataGame.hasRated) {
            // Runs only while hasRated is false. Example: dayCurrent 10 gives rateNextDay 12.
            SaveGameManager.SaveDataGame.rateNextDay = SaveGameManager.SaveDataGame.dayCurrent + 2;
            SaveGameManager.SaveGame();// Save
        }
    }

    private void MoveIn() {
        gameObject.SetActive(true);

        Color colorBG = imgBG.color;
        // Fades the background to 0.95 alpha over 0.4 s. colorBG is a struct copy, so each update
        // writes the whole color back to the Image.
        LeanTween.value(0.0f, 0.95f, 0.4f).setOnUpdate((float value) => {
            colorBG.a = value;
            imgBG.color = colorBG;
        });

        // After a 0.1 s delay the dialog overshoots to scale 1.2 in 0.2 s, then settles to 1 in
        // 0.1 s.
        LeanTween.scale(imgDialog.gameObject, Vector3.one * 1.2f, 0.2f).setDelay(0.1f).setOnComplete(() => {
            LeanTween.scale(imgDialog.gameObject, Vector3.one, 0.1f);
        });
    }

    public void MoveOut() {
        if (IsCanCanel == false) {
            return;
        }

        canvasGroupShow.alpha = 1.0f;

        Color colorBG = imgBG.color;
        LeanTween.value(0.95f, 0.0f, 0.3f).setOnUpdate((float value) => {
            colorBG.a = value;
            imgBG.color = colorBG;
        });

        // DisActiveUI runs when this 0.3 s fade completes, so the panel is switched off only after
        // it has fully faded.
        LeanTween.value(1.0f, 0.0f, 0.3f).setOnUpdate((float value) => {
            canvasGroupShow.alpha = value;
        }).setOnComplete(() => {
            DisActiveUI();
        });

        LeanTween.scale(imgDialog.gameObject, Vector3.zero, 0.2f);
    }

    /// <summary>
    /// starNumber is the 0-based index of the tapped star. Example: starNumber 3 gives numStarOn 8
    /// and voteStar 4, shows indices 5 to 8 and, since 3 &gt; 2, opens the thank view and the
    /// store. starNumber 1 shows indices 5 and 6 and opens the write dialog after 0.25 s. The loop
    /// only switches objects on; Reset switches them off.
    /// </summary>
    public void onClickStar(int starNumber) {
        int numStarOn = 5 + starNumber;
        voteStar = starNumber + 1;

        for (int i = 5; i < _listStar.Count; i++) {
            if (i <= numStarOn) {
                _listStar[i].SetActive(true);
            }
        }

        if (starNumber > 2) {
            MoveInThank();
            // MoveInThank sends a response on this path only if an earlier write dialog has
            // already set UserId.
            StartGameManager.Instance.GotoAndroidStore();
        }
        else {
            MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(0.25f, () => {
                MoveInDialogWrite();
            }));
        }
    }

    /// <summary>
    /// Closing is blocked for one second while the dialogs swap, and a new random UserId is drawn
    /// on each call.
    /// </summary>
    private void MoveInDialogWrite() {
        IsCanCanel = false;
        MEC.Timing.CallDelayed(1.0f, () => {
            IsCanCanel = true;

        });

        UserId = MultiplayerGame.GenerateRandomId();

        canvasGroupDialogStar.alpha = 0.0f;
        PanelDialogStar.SetActive(false);
        PanelDialogWrite.SetActive(true);

        LeanTween.value(0.0f, 1.0f, 0.5f).setOnUpdate((float value) => {
            canvasGroupDialogWrite.alpha = value;
        });
    }

    /// <summary>
    /// Reuses the star dialog with the star row hidden and the thank-you text in place. It sends
    /// the id, rating and feedback text when UserId is set, then fades the dialog in over 0.5 s.
    /// </summary>
    public void MoveInThank() {
        PanelDialogStar.SetActive(true);
        PanelStar.SetActive(false);
        PanelDialogWrite.SetActive(false);

        txtBody.text = THANK_GAME;

        if (UserId != 0) {
            Send(UserId.ToString(), voteStar.ToString(), txtFeedBack.text);
        }
        LeanTween.value(0.0f, 1.0f, 0.5f).setOnUpdate((float value) => {
            canvasGroupDialogStar.alpha = value;
        });
    }

    /// <summary>
    /// Builds the same three-field form as Send, and yields on the request when run as a coroutine.
    /// </summary>
    IEnumerator Post(string userID, string rating, string feedBack) {
        WWWForm form = new WWWForm();
        form.AddField("entry.1474299015", userID);
        form.AddField("entry.355308449", rating);
        form.AddField("entry.91258040", feedBack);

        byte[] rawData = form.data;
        WWW www = new WWW(BASE_URL, rawData);
        yield return www;
    }

    /// <summary>
    /// Returns without sending when the device reports no network. Otherwise it posts the id, the
    /// 1-based rating and the feedback text as form fields to BASE_URL. Creating the WWW object
    /// starts the request, and no result is read.
    /// </summary>
    public void Send(string userID, string rating, string feedBack) {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return;
        }

        WWWForm form = new WWWForm();
        form.AddField("entry.1474299015", userID);
        form.AddField("entry.355308449", rating);
        form.AddField("entry.91258040", feedBack);

        byte[] rawData = form.data;
        WWW www = new WWW(BASE_URL, rawData);
    }

    /// <summary>
    /// Each lock is closed when a 0.2 s scale tween starts and opened again when it completes, so
    /// presses during a running tween are ignored. Reset opens both locks.
    /// </summary>
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;
    private float timetool = 0.2f;
    /// <summary>
    /// btnNumber 0 scales btnLatter and 1 scales btnSubmit, each to 0.8. Any other value starts no
    /// tween, so the lock stays closed until Reset.
    /// </summary>
    public void AniButtonDown(int btnNumber) {
        if (!_isBtnDownDone) {
            return;
        }

        _isBtnDownDone = false;

        switch (btnNumber) {
            case 0:
                LeanTween.scale(this.btnLatter.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnDownDone = true;
                });
                break;
            case 1:
                LeanTween.scale(this.btnSubmit.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnDownDone = true;
                });
                break;
        }
    }

    /// <summary>
    /// Returns the same button to scale 1 over timetool, using the up lock in the same way.
    /// </summary>
    public void AniButtonUp(int btnNumber) {
        if (!_isBtnUpDone) {
            return;
        }

        _isBtnUpDone = false;
        switch (btnNumber) {
            case 0:
                LeanTween.scale(this.btnLatter.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnUpDone = true;
                });
                break;
            case 1:
                LeanTween.scale(this.btnSubmit.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnUpDone = true;
                });
                break;
        }
    }
}
