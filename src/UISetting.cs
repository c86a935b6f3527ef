/*
 * Drives the settings screen. It builds a list of buttons, scrolls seven item panels upward in a
 * loop each frame, and handles the sound, notification, link, restore, no-ads and tutorial
 * buttons. Init must run before ResetPanelSetting, which indexes _listButton, lays out the panels
 * and labels, and starts the scroll by setting _isActive. Sound and notification state are read
 * from, and written to, the Text on each button's second child, and stored in SaveGameManager.
 * Restore and no-ads show a waiting popup that is closed either by a callback or by a timeout
 * coroutine, and both share the handle coroHandleTimeOut.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISetting : MonoBehaviour {
    public static UISetting Instance;

    /// <summary>
    /// While true, Update scrolls the panels. ResetPanelSetting sets it, and Init and ButtonBack
    /// clear it.
    /// </summary>
    private bool _isActive = false;

    public Text buildVertion;

    public Button btnSound;
    public Button btnNoti;
    public Button btnContact;
    public Button btnFb;
    public Button btnTw;

    public Button btnBack;
    public Button btnRestore;
    public Button btnNoAds;
    public Button btnFbBackup;
    public Button btnTutorial;

    public GameObject PanelItem;
    public GameObject PanelItem1;
    public GameObject PanelItem2;
    public GameObject PanelItem3;
    public GameObject PanelItem4;
    public GameObject PanelItem5;
    public GameObject PanelItem6;


    /// <summary>
    /// Taken in Init from the third child of this object, not from btnBack.
    /// </summary>
    GameObject btnBackOb;

    public DoozyUI.UIElement ThisUiElement;

    /// <summary>
    /// Indices follow Init's order: 0 sound, 1 notification, 5 back. ResetPanelSetting and the
    /// animation handlers reach buttons by these numbers, so reordering the initializer changes
    /// which button they act on. btnNoAds is appended last, at index 9, only when no-ads is not
    /// owned.
    /// </summary>
    public List<Button> _listButton;

    void Awake() {
        Instance = this;
    }

    public void Init()
    {
        _listButton = new List<Button> { btnSound, btnNoti, 
            btnContact, btnFb, btnTw, btnBack, btnRestore,
            btnFbBackup ,btnTutorial};

        // When no-ads is owned, its button is hidden and left out of the list, so nothing here
        // rescales or animates it.
        if (!SaveGameManager.SaveDataGame._IsNoAds)
        {
            _listButton.Add(btnNoAds);
        }
        else
        {
            btnNoAds.gameObject.SetActive(false);
        }

        _isActive = false;

        btnBackOb = gameObject.transform.GetChild(2).gameObject;
        // Moves the back object left by 0.4 of offsetPos.x. Example: offsetPos.x 100 moves it 40
        // units left.
        this.btnBackOb.transform.SetLocalPositionX(btnBackOb.transform.localPosition.x
                - (StartGameManager.Instance.offsetPos.x * 0.4f));

        // The label shows Application.version after a fixed prefix.
        buildVertion.text = "Version : " + Application.version;
    }

    /// <summary>
    /// Reads _listButton indices 0, 1 and 5, so Init must have filled the list first. It returns
    /// each button to scale 1, stacks the panels, syncs the two toggle labels with saved data,
    /// frees the button locks and starts the scroll.
    /// </summary>
    public void ResetPanelSetting() {
        foreach (var item in _listButton) {
            item.transform.localScale = Vector3.one;
        }

        // The back button's first child is what the press animations scale for index 5, so it is
        // reset here as well.
        _listButton[5].gameObject.transform.GetChild(0).gameObject.transform.localScale = Vector3.one;

        // Stacks the panels downward, each placed 50 units per child below the one before.
        // Example: PanelItem with 3 children sits at 0, so PanelItem1 sits at -150. If PanelItem1
        // has 2 children, PanelItem2 sits at -250.
        float yPos = 0;
        this.PanelItem.transform.SetLocalPositionY(yPos);
        yPos += -PanelItem.transform.childCount * 50.0f;

        this.PanelItem1.transform.SetLocalPositionY(yPos);
        yPos += -PanelItem1.transform.childCount * 50.0f;

        this.PanelItem2.transform.SetLocalPositionY(yPos);
        yPos += -PanelItem2.transform.childCount * 50.0f;

        this.PanelItem3.transform.SetLocalPositionY(yPos);
        yPos += -PanelItem3.transform.childCount * 50.0f;

        this.PanelItem4.transform.SetLocalPositionY(yPos);
        yPos += -PanelItem4.transform.childCount * 50.0f;

        this.PanelItem5.transform.SetLocalPositionY(yPos);
        yPos += -PanelItem5.transform.childCount * 50.0f;

        this.PanelItem6.transform.SetLocalPositionY(yPos);
        yPos += -PanelItem6.transform.childCount * 50.0f;

        // These labels are later read back as the current state by ButtonSound and ButtonNoti, so
        // they must use the exact "On" and "Off" strings compared there.
        if (SaveGameManager.SaveDataGame._IsMusicMute) {
            _listButton[0].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = "Off";
        }
        else {
            _listButton[0].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = "On";
        }

        if (SaveGameManager.SaveDataGame.isNotifyEnable) {
            _listButton[1].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = "On";
        }
        else {
            _listButton[1].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = "Off";
        }

        _isBtnUpDone = true;
        _isBtnDownDone = true;

        _isActive = true;
    }

    /// <summary>
    /// Each frame while active, every panel rises 2.5 units, and once above 490 it jumps to -800,
    /// so the panels cycle in a loop. The step is per frame, not scaled by deltaTime, so scroll
    /// speed follows the frame rate. Example: a panel at 489 moves to 491.5, which is above 490, so
    /// it is placed at -800.
    /// </summary>
    private void Update() {
        if (_isActive) {
            float speedMove = 2.5f;
            float posYreset = -800;

            Vector3 pos = new Vector3(0, 500, 0);
            float limitYmove = 490;


            pos = new Vector3(0, PanelItem.transform.localPosition.y + speedMove, 0);
            this.PanelItem.transform.SetLocalPositionY(pos.y);
            if (PanelItem.transform.localPosition.y > limitYmove) {
                this.PanelItem.transform.SetLocalPositionY(posYreset);
            }

            pos = new Vector3(0, PanelItem1.transform.localPosition.y + speedMove, 0);
            this.PanelItem1.transform.SetLocalPositionY(pos.y);
            if (PanelItem1.transform.localPosition.y > limitYmove) {
                this.PanelItem1.transform.SetLocalPositionY(posYreset);
            }

            pos = new Vector3(0, PanelItem2.transform.localPosition.y + speedMove, 0);
            this.PanelItem2.transform.SetLocalPositionY(pos.y);
            if (PanelItem2.transform.localPosition.y > limitYmove) {
                this.PanelItem2.transform.SetLocalPositionY(posYreset);
            }

            pos = new Vector3(0, PanelItem3.transform.localPosition.y + speedMove, 0);
            this.PanelItem3.transform.SetLocalPositionY(pos.y);
            if (PanelItem3.transform.localPosition.y > limitYmove) {
                this.PanelItem3.transform.SetLocalPositionY(posYreset);
            }

            pos = new Vector3(0, PanelItem4.transform.localPosition.y + speedMove, 0);
            this.PanelItem4.transform.SetLocalPositionY(pos.y);
            if (PanelItem4.transform.localPosition.y > limitYmove) {
                this.PanelItem4.transform.SetLocalPositionY(posYreset);
            }

            pos = new Vector3(0, PanelItem5.transform.localPosition.y + speedMove, 0);
            this.PanelItem5.transform.SetLocalPositionY(pos.y);
            if (PanelItem5.transform.localPosition.y > limitYmove) {
                this.PanelItem5.transform.SetLocalPositionY(posYreset);
            }

            pos = new Vector3(0, PanelItem6.transform.localPosition.y + speedMove, 0);
            this.PanelItem6.transform.SetLocalPositionY(pos.y);
            if (PanelItem6.transform.localPosition.y > limitYmove) {
                this.PanelItem6.transform.SetLocalPositionY(posYreset);
            }
        }
    }

    /// <summary>
    /// Stops the scroll before handing control to PanelButton with index 0.
    /// </summary>
    public void ButtonBack() {
        _isActive = false;
        PanelButton.Instance.onClickButton(0);
    }

    public readonly static string WeldenexFb = "https://www.facebook.com/examplegamestudio";
    public readonly static string WeldenexTw = "https://twitter.com/examplegamestudio?lang=en";
    public readonly static string WeldenexWeb = "https://www.examplegamestudio.example/";

    public void ButtonFaceBook() {
        //can not show ads popup
        StartGameManager.Instance.skipShowAdsPopUp = true;
        Application.OpenURL(WeldenexFb);
    }

    public void ButtonTwitter() {
        //can not show ads popup
        StartGameManager.Instance.skipShowAdsPopUp = true;
        Application.OpenURL(WeldenexTw);
    }

    public void ButtonWeb() {
        //can not show ads popup
        StartGameManager.Instance.skipShowAdsPopUp = true;
        Application.OpenURL(WeldenexWeb);
    }

    public void ButtonTutorial() {
        Hide();
    }

    private float timeOutLoad = 5f;
    MEC.CoroutineHandle coroHandleTimeOut;
    /// <summary>
    /// Closes the waiting popup and cancels the pending timeout. A callback that ends the wait
    /// early therefore keeps the timeout from calling EndWaiting again later.
    /// </summary>
    private void DoneLoading() {
        Debug.Log("LoadingWaiting.Instance._playing : " + LoadingWaiting.Instance._playing);
        Debug.Log("EndWaiting : " + LoadingWaiting.Instance._done);

        LoadingWaiting.Instance.EndWaiting();// Wating popup
        MEC.Timing.KillCoroutines(coroHandleTimeOut);
    }
    

    /// <summary>
    /// Kills any earlier timeout before storing a new one, so one timeout handle is tracked at a
    /// time. The waiting popup closes after timeOutLoad seconds at most, and the restore request
    /// itself starts one second after the tap.
    /// </summary>
    public void ButtonRestore() {
        MEC.Timing.KillCoroutines(coroHandleTimeOut);
        LoadingWaiting.Instance.StartWaiting();// Wating popup
        coroHandleTimeOut = MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(timeOutLoad, () => {
            LoadingWaiting.Instance.EndWaiting();// Wating popup
        }));

        MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(1.0f, () => {
            try {
                // A success callback grants the product through UIShopCoin, removes the no-ads
                // button and shows restore message 0. The fail, complete and restore-fail
                // callbacks each close the wait and show message 1.
                UnityIAPController.Instance.RestorePurchases((string onBuySuccess) => {
                    UIShopCoin.Instance.BuyIAPProduct(onBuySuccess);

                    Debug.Log("<>==### onBuySuccess SHOW: " + onBuySuccess);
                    DoneLoading();
                    PanelButton.Instance.RemoveBtnNoAds();
                    UIRestore.Instance.ActiveUI(0);
                }, (string onBuyFail, string onBuyFail2) => {

                    Debug.Log("<>==### onBuyFail SHOW: " + onBuyFail + "==" + onBuyFail2);
                    DoneLoading();
                    UIRestore.Instance.ActiveUI(1);
                }, (bool onComplete) => {

                    Debug.Log("<>==### onComplete SHOW: " + onComplete);
                    DoneLoading();
                    UIRestore.Instance.ActiveUI(1);
                }, (string onRestoreFail) => {

                    Debug.Log("<>==### onRestoreFail SHOW: " + onRestoreFail);
                    DoneLoading();
                    UIRestore.Instance.ActiveUI(1);
                });
            }
            catch (Exception ex) {
                Debug.Log("<===### Restore Error " + ex);
                DoneLoading();
                UIRestore.Instance.ActiveUI(1);
            }
        }));
    }

    /// <summary>
    /// When no-ads is already owned, this only shows the waiting popup, closed after one second by
    /// DoneLoading, well before the 5 s timeout. Otherwise it buys list index 8 through UIShopCoin
    /// and schedules DoneLoading after timeOutLoad, storing that handle as the timeout.
    /// </summary>
    public void ButtonNoAds() {
        if (SaveGameManager.SaveDataGame._IsNoAds) {//Active
            MEC.Timing.KillCoroutines(coroHandleTimeOut);
            LoadingWaiting.Instance.StartWaiting();// Wating popup
            coroHandleTimeOut = MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(timeOutLoad, () => {
                LoadingWaiting.Instance.EndWaiting();// Wating popup
            }));

            MEC.Timing.CallDelayed(1.0f, () => {
                DoneLoading();
            });
        }
        else {
            try {
                Debug.Log("UIShopCoin.Instance._NoAdsAndroid : " + UIShopCoin.Instance._NoAdsID);
                UIShopCoin.Instance.ButtonBuy(8);//end idx list

                //DoneLoading
                coroHandleTimeOut = MEC.Timing.CallDelayed(timeOutLoad, () => {
                    DoneLoading();
                });
            }
            catch (Exception ex) {
                Debug.Log("<===### NoAds Error " + ex);
            }
        }
    }

    /// <summary>
    /// Same lock pattern as the other popups: each press tween closes its lock, and the tween's
    /// completion reopens it. ResetPanelSetting reopens both.
    /// </summary>
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;
    private float timetool = 0.2f;
    /// <summary>
    /// The current state comes from the label: "Off" becomes "On", and any other text becomes
    /// "Off". Turning it off mutes and stops background music, turning it on unmutes and starts it,
    /// and each change is saved at once.
    /// </summary>
    public void ButtonSound() {
        string textGet = _listButton[0].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text;
        if (textGet == "Off") {
            textGet = "On";
        }
        else {
            textGet = "Off";
        }
        _listButton[0].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = textGet;


        if (textGet == "Off") {
            SaveGameManager.SaveDataGame._IsMusicMute = true;
            MusicGameController.Instance.MusicBackGroudStop();

            SaveGameManager.SaveGame();// Save
        }
        else {
            SaveGameManager.SaveDataGame._IsMusicMute = false;
            MusicGameController.Instance.MusicBackGroudButtonMusic();

            SaveGameManager.SaveGame();// Save
        }
    }

    /// <summary>
    /// State is read from the label text, as for sound, and saved at once into isNotifyEnable,
    /// which decides whether a reminder is scheduled on pause.
    /// </summary>
    public void ButtonNoti() {
        // Follows the same rule as sound: any label other than "Off" counts as on and becomes
        // "Off".
        string textGet = _listButton[1].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text;
        if (textGet == "Off") {
            textGet = "On";
        }
        else {
            textGet = "Off";
        }
        _listButton[1].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = textGet;

        SaveGameManager.SaveDataGame.isNotifyEnable = textGet == "On";
        SaveGameManager.SaveGame();// Save
    }

    /// <summary>
    /// Plays the tap sound, then scales _listButton[btnNumber] to 0.8 over timetool. For 0 and 1 it
    /// also flips the label text. AniButtonUp flips it again, so a completed down-and-up pair
    /// leaves the label where it started.
    /// </summary>
    public void AniButtonDown(int btnNumber) {
        if (!_isBtnDownDone) {
            return;
        }

        _isBtnDownDone = false;

        MusicGameController.Instance.PlaySoundOneShort("sfx_button_tap", 1.0f);
        // The back button, index 5, scales its first child instead of the button itself, matching
        // what ResetPanelSetting restores.
        if (btnNumber == 5) {
            LeanTween.scale(this._listButton[btnNumber].gameObject.transform.GetChild(0).gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() => {
                _isBtnDownDone = true;
            });
        }
        else {
            Debug.Log("btnNumber btnNumber : " + btnNumber);
            LeanTween.scale(this._listButton[btnNumber].gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() => {
                _isBtnDownDone = true;
            });
        }

        switch (btnNumber) {
            case 0:
                string textGet = _listButton[btnNumber].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text;
                if (textGet == "Off") {
                    textGet = "On";
                }
                else {
                    textGet = "Off";
                }
                _listButton[btnNumber].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = textGet;
                break;
            case 1:
                textGet = _listButton[btnNumber].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text;
                if (textGet == "Off") {
                    textGet = "On";
                }
                else {
                    textGet = "Off";
                }
                _listButton[btnNumber].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = textGet;
                break;
        }
    }

    /// <summary>
    /// Mirrors AniButtonDown without the sound. It returns the same object to scale 1 and flips the
    /// label of buttons 0 and 1 a second time.
    /// </summary>
    public void AniButtonUp(int btnNumber) {
        if (!_isBtnUpDone) {
            return;
        }

        _isBtnUpDone = false;
        if (btnNumber == 5) {
            LeanTween.scale(this._listButton[btnNumber].gameObject.transform.GetChild(0).gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() => {
                _isBtnUpDone = true;
            });
        }
        else {
            LeanTween.scale(this._listButton[btnNumber].gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() => {
                _isBtnUpDone = true;
            });
        }

        switch (btnNumber) {
            case 0:
                string textGet = _listButton[btnNumber].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text;
                if (textGet == "Off") {
                    textGet = "On";
                }
                else {
                    textGet = "Off";
                }
                _listButton[btnNumber].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = textGet;
                break;
            case 1:
                textGet = _listButton[btnNumber].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text;
                if (textGet == "Off") {
                    textGet = "On";
                }
                else {
                    textGet = "Off";
                }
                _listButton[btnNumber].gameObject.transform.GetChild(1).gameObject.GetComponent<Text>().text = textGet;
                break;
        }
    }

    /// <summary>
    /// Activates the object first. With no UIElement assigned, the object is only made active and
    /// nothing animates.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        if (ThisUiElement != null)
        {
            ThisUiElement.Show(false);
        }
    }

    /// <summary>
    /// Does not deactivate the object, and does nothing when no UIElement is assigned.
    /// ButtonTutorial closes the screen through this method.
    /// </summary>
    public void Hide()
    {
        if (ThisUiElement != null)
        {
            ThisUiElement.Hide(false);
        }
    }
}
