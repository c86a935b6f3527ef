/*
 * Shows and hides a pause overlay by fading its CanvasGroup alpha over 0.2 seconds with LeanTween,
 * and toggles raycast blocking so the overlay only takes clicks while shown. Other scripts reach
 * it through the static Instance set in Awake. MoveIn and MoveOut flip the shared PlayerController
 * stop flag in offline play. When the fade-out ends, MoveOut hands off to the game-over panel or
 * the death block. The back and home buttons get press and release scale animations.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class PanelPause : MonoBehaviour {
    public static PanelPause Instance;
    public Image imgPause;
    public Button btnBack;
    public Button btnHome;
    CanvasGroup canvasGroup;
    public bool _isActive;
    /// <summary>
    /// Press and release have separate flags, so a release animation can start while a press
    /// animation is still running.
    /// </summary>
    bool _isBtnUpDone = true;
    bool _isBtnDownDone = true;
    /// <summary>
    /// Duration in seconds of each button scale tween.
    /// </summary>
    float timetool = 0.2f;

    private void Awake() {
        Instance = this;
    }

    // Start is called before the first frame update
    private void Start() {
        Init();
    }

    public void Init() {
        canvasGroup = transform.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
        imgPause.raycastTarget = false;
        _isActive = false;
    }

    /// <summary>
    /// Uses the canvasGroup that Init fetched in Start. It also puts both buttons back to full
    /// scale in case a press tween left them shrunk.
    /// </summary>
    public void Reset() {
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
        imgPause.raycastTarget = false;
        _isActive = false;
        _isBtnUpDone = true;
        _isBtnDownDone = true;
        btnBack.gameObject.transform.localScale = Vector3.one;
        btnHome.gameObject.transform.localScale = Vector3.one;
    }

    public void MoveIn() {
        // Opening is refused while the character is dead, the panel is already open, or the game
        // is over.
        if(MainCharacterController.Instance.YouDie || _isActive || PlayerController.Instance._isOverGame) {
            return;
        }
        Reset();
        _isActive = true;
        canvasGroup.blocksRaycasts = true;
        imgPause.raycastTarget = true;
        // In online mode the game flag is left alone, so play keeps running behind the overlay.
        if(!PlayerController.Instance.isOnlineModeActive) {
            PlayerController.Instance._isStopGame = true; 
        }


        LeanTween.value(0, 1f, 0.2f).setEaseLinear().setOnUpdate((float value) => {
            canvasGroup.alpha = value;
        })
        .setOnComplete(() => {
            
        });
    }


    public void MoveOut() {
        _isActive = false;
        canvasGroup.blocksRaycasts = false;
        imgPause.raycastTarget = false;
        if(!PlayerController.Instance.isOnlineModeActive) {
            PlayerController.Instance._isStopGame = false;
        }

        LeanTween.value(1f, 0f, 0.2f).setEaseLinear().setOnUpdate((float value) => {
            canvasGroup.alpha = value;
        })
        .setOnComplete(() => {
            // Runs only after the 0.2 second fade-out, so the next panel appears once the pause
            // overlay is gone.
            if(PlayerController.Instance._isOverGame == true && PlayerController.Instance._isStopGame == true) {
                PanelInGame.Instance.GameOver();
            }
            else if(MainCharacterController.Instance.YouDie) {
                UIDie.Instance.BlockDieActive();
            }
           
        });
    }

    public void MoveToHome() {
        PlayerController.Instance._isStopGame = true;
        LoadingWaiting.Instance.StartWaiting();
        // The menu scene loads 2 seconds after the waiting screen appears.
        Timing.CallDelayed(2f, () => {
            NorreraGameManager.Instance.LoadMenuScene();
        });
    }

    public void AniButtonDown(int btnNumber) {
        if (!_isBtnDownDone) {
            return;
        }
        _isBtnDownDone = false;
        // Index 0 shrinks the back button and index 1 shrinks the home button, each to 80% scale.
        switch (btnNumber) {
            case 0:
                LeanTween.scale(btnBack.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnDownDone = true;
                });
                break;

            case 1:
                LeanTween.scale(btnHome.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnDownDone = true;
                });
                break;
        }
    }

    public void AniButtonUp(int btnNumber) {
        Debug.Log("AniButtonUp : " + _isBtnUpDone);
        if (!_isBtnUpDone) {
            return;
        }
        _isBtnUpDone = false;
        switch (btnNumber) {
            case 0:
                LeanTween.scale(btnBack.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnUpDone = true;
                });
                break;

            case 1:
                LeanTween.scale(btnHome.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() => {
                    _isBtnUpDone = true;
                });
                break;
        }
    }
}
