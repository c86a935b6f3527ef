/*
 * Lets the player pick one of two saves, the one from GameDataHelper.LoadPlayerTempData or
 * SaveGameManager's current save, and then download or upload through SyncingDataController while
 * a dark overlay blocks input. SetUpPanel fills both slot panels, clears the selection and
 * disables confirm. OnTouchPanelData records the pick and moves the highlight, and
 * OnBtnConfirmTouch runs the sync, then hides the overlay, refreshes PanelButton and hides this
 * panel. Show and Hide fade a CanvasGroup and move the panel far off-screen when hidden. A flag
 * makes overlay show and hide calls pair up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class PanelChooseDataManagerController : MonoBehaviour{
    /// <summary>
    /// Set in Awake, so it is null until this object has awakened.
    /// </summary>
    public static PanelChooseDataManagerController Instance;
        
    [HeaderAttribute("Data Panels")]
    public PanelChooseDataController AccountDataPnl;
    public PanelChooseDataController CurrentDataPnl;

    [HeaderAttribute("Selected Image")]
    public Image SelectedImg;

    [HeaderAttribute("Confirm button")]
    public Button ConfirmBtn;

    [HeaderAttribute("Pause Panel")]
    public Image PausePnl;
    public SkeletonGraphic PauseSkeletonSpine;

    /// <summary>
    /// -1 means nothing picked, 0 the panel filled from GameDataHelper (download), 1 the current
    /// save panel (upload).
    /// </summary>
    private int _SelectedPanelIndex;
    private CanvasGroup _CanvasGroup;
    /// <summary>
    /// Guards ShowPausePanel and HidePausePanel so a repeated show or hide does nothing until the
    /// other is called.
    /// </summary>
    private bool _IsShowPauseDialog;

    private RectTransform _cachedRTF;
    public RectTransform C_RectTransform {
        get {
            if (_cachedRTF == null) {
				_cachedRTF = gameObject.transform as RectTransform;
			}
			return _cachedRTF;
        }
    }

    void Awake(){
        Instance = this;
        // Show and Hide need a CanvasGroup on this same object.
        _CanvasGroup = GetComponent<CanvasGroup>();
        _IsShowPauseDialog = false;
    }

    /// <summary>
    /// Must run before the panel is used: it loads both saves and resets selection so confirm
    /// cannot fire before a pick.
    /// </summary>
    public void SetUpPanel() {
        CurrentDataPnl.SetUpData(SaveGameManager.SaveDataGame);
        AccountDataPnl.SetUpData(Weldenex.GameDataHelper.LoadPlayerTempData() as SaveGameData);
        _SelectedPanelIndex = -1;
        SelectedImg.color = PineUtil.COLOR_ZERO_ALPHA;
        ConfirmBtn.interactable = false;
        ConfirmBtn.image.color = new Color(0.5f,0.5f,0.5f,1);
    }

    /// <summary>
    /// Each sync callback hides the overlay, refreshes PanelButton and hides this panel whether or
    /// not the sync succeeded; only success calls SetUpSyncData. With no pick (-1) nothing happens.
    /// </summary>
    public void OnBtnConfirmTouch(){
        if(_SelectedPanelIndex == 0){
            ShowPausePanel(true);
            // The overlay goes up before the request so input is blocked while the sync runs.
            SyncingDataController.Instance.DownloadData((bool isSuccessful) => {
                if(isSuccessful){
                    SyncingDataController.Instance.SetUpSyncData();
                }
                HidePausePanel(true);
                PanelButton.Instance.RefreshGUI();
                Hide();
            });
        }
        else if(_SelectedPanelIndex == 1){
            ShowPausePanel(true);
            SyncingDataController.Instance.UploadData((bool isSuccessful) => {
                if(isSuccessful){
                    SyncingDataController.Instance.SetUpSyncData();
                }
                HidePausePanel(true);
                PanelButton.Instance.RefreshGUI();
                Hide();
            });
        }
    }

    public void OnTouchPanelData(int index){
        _SelectedPanelIndex = index;
        RectTransform selectTrans = SelectedImg.rectTransform;
        // Cancelling a running tween keeps fast repeated taps from leaving the highlight
        // half-faded or moved twice.
        if(LeanTween.isTweening(selectTrans)){
            LeanTween.cancel(selectTrans);
        }
        
        if(_SelectedPanelIndex == 0){
            // The highlight fades out over 0.1s, its parent jumps to the chosen panel, then it
            // fades back in over 0.15s.
            LeanTween.color(selectTrans, PineUtil.COLOR_ZERO_ALPHA, 0.1f).setOnComplete(()=>{
                selectTrans.parent.localPosition = AccountDataPnl.C_RectTransform.localPosition;
                LeanTween.color(selectTrans, Color.white, 0.15f);
            });
        }
        else if (_SelectedPanelIndex == 1){
            LeanTween.color(selectTrans, PineUtil.COLOR_ZERO_ALPHA, 0.1f).setOnComplete(()=>{
                selectTrans.parent.localPosition = CurrentDataPnl.C_RectTransform.localPosition;
                LeanTween.color(selectTrans, Color.white, 0.15f);
            });
        }

        // The first pick turns confirm on and clears its grey tint; later picks leave it as is.
        if(!ConfirmBtn.interactable){
            ConfirmBtn.interactable = true;
            ConfirmBtn.image.color = Color.white;
        }
    }

    /// <summary>
    /// Places the panel at the origin, then fades alpha from 0 to 1 in 0.2s; callback runs after
    /// the fade, or at once without animation.
    /// </summary>
    public void Show(bool isAnim = true,Action callback = null){
        if(LeanTween.isTweening(C_RectTransform)){
            LeanTween.cancel(C_RectTransform);
        }

        if(isAnim){
            float time = 0.2f;
            C_RectTransform.anchoredPosition = new Vector2(0,0);
            _CanvasGroup.alpha = 0;
            LeanTween.alphaCanvas(_CanvasGroup,1,time).setOnComplete(()=>{
                if(callback!=null){
                    callback();
                }
            });
        }
        else{
            C_RectTransform.anchoredPosition = new Vector2(0,0);
            _CanvasGroup.alpha = 1;
            if(callback!=null){
                    callback();
            }
        }
    }

    public void Hide( bool isAnim = true,Action callback = null){
        if(LeanTween.isTweening(C_RectTransform)){
            LeanTween.cancel(C_RectTransform);
        }

        if(isAnim){
            float time = 0.2f;
            _CanvasGroup.alpha = 1;
            LeanTween.alphaCanvas(_CanvasGroup,0,time).setOnComplete(()=>{
                // Moving to y 10000 after the fade puts the hidden panel far outside the view.
                C_RectTransform.anchoredPosition = new Vector2(0,10000);
                if(callback!=null){
                    callback();
                }
            });
        }
        else{
            C_RectTransform.anchoredPosition = new Vector2(0,10000);
            _CanvasGroup.alpha = 0;
            if(callback!=null){
                    callback();
            }
        }
    }

    /// <summary>
    /// Turns on raycastTarget so taps stop at the overlay, then fades it to 70% black and the
    /// spinner in over 0.2s.
    /// </summary>
    public void ShowPausePanel(bool isAnim = true){
        if(_IsShowPauseDialog){
            return;
        }
        _IsShowPauseDialog = true;

        RectTransform transPnl = PausePnl.GetComponent<RectTransform>();
        if (LeanTween.isTweening(transPnl)) {
            LeanTween.cancel(transPnl);
            // The spinner's tweens are cancelled only when the overlay's own RectTransform is
            // tweening.
            LeanTween.cancel(PauseSkeletonSpine.gameObject);
        }

        if(isAnim){
			PausePnl.color = new Color(0,0,0,0);
            PausePnl.raycastTarget = true;
            PauseSkeletonSpine.gameObject.SetActive(true);
            PauseSkeletonSpine.color = PineUtil.COLOR_ZERO_ALPHA;
            LeanTween.color(transPnl, new Color(0, 0, 0, 0.7f), 0.2f);
            LeanTween.value(0, 1, 0.2f).setOnUpdate((float value) =>
            {
                Color tempColor = Color.white;
                tempColor.a = value;
                PauseSkeletonSpine.color = tempColor;
            });
        }
        else{
            PausePnl.color = new Color(0,0,0,0);
			PausePnl.raycastTarget = true;
            PauseSkeletonSpine.gameObject.SetActive(true);
            PauseSkeletonSpine.color = Color.white;
        }
    }

    public void HidePausePanel(bool isAnim = true){
        if(!_IsShowPauseDialog){
            return;
        }
        _IsShowPauseDialog = false;

        RectTransform transPnl = PausePnl.GetComponent<RectTransform>();
        if (LeanTween.isTweening(transPnl)) {
            LeanTween.cancel(transPnl);
            LeanTween.cancel(PauseSkeletonSpine.gameObject);
        }

        // Starts from the fully shown state so the fade-out is correct even if the show fade had
        // not finished.
        if(isAnim){
            PausePnl.color = new Color(0, 0, 0, 0.7f);
            PausePnl.raycastTarget = true;
            PauseSkeletonSpine.gameObject.SetActive(true);
            PauseSkeletonSpine.color = Color.white;
            LeanTween.color(transPnl, new Color(0, 0, 0, 0), 0.2f);
            LeanTween.value(1, 0, 0.2f).setOnUpdate((float value) =>
            {
                Color tempColor = Color.white;
                tempColor.a = value;
                PauseSkeletonSpine.color = tempColor;
            }).setOnComplete(()=> {
				PausePnl.color = new Color(0, 0, 0, 0);
				PausePnl.raycastTarget = false;
				PauseSkeletonSpine.gameObject.SetActive(false);
                PauseSkeletonSpine.color = Color.white;
			});
        }
        else{
            PausePnl.color = new Color(0,0,0,0);
			PausePnl.raycastTarget = false;
            PauseSkeletonSpine.gameObject.SetActive(false);
            PauseSkeletonSpine.color = Color.white;
        }
    }
}
