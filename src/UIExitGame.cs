/*
 * Routes the back key and owns a quit-confirmation dialog shown through a DoozyUI UIElement.
 * Update polls Escape every frame, and CheckEscapeKey closes exactly one thing per press, chosen
 * by a fixed priority over flags on other singletons. In game the key closes the error dialog or
 * toggles the pause panel. Out of game it closes the first open popup, and falls back to the tree
 * panel, this dialog or a button handler. The instance persists across scene loads, like
 * UIException.
 */
using DoozyUI;
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class UIExitGame : MonoBehaviour {
    public static UIExitGame Instance;

    public bool IsActive;

    public GameObject PanelExitGame;

    public Button btnYes;
    public Button btnNo;

    public UIElement ThisUIElement;

    private CanvasGroup canvasGroupShow;
    
    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    private bool _isBtnUpDone = true;   

    private bool _isBtnDownDone = true;

    private float timetool = 0.2f;

    private void Update()
    {
        // Unity also reports the Android back button as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CheckEscapeKey();
        }
    }

    public void CheckEscapeKey()
    {
        // While the tutorial is open the back key does nothing at all.
        if (UITutorial.Instance._isActive)
            return;

        if (StartGameManager.Instance._isInGame)
        {
            // In game the error dialog takes precedence, and closing it also closes the pause
            // panel if that is open. Only when the player controller reports the game running does
            // the key toggle pause.
            if (UIException.Instance.IsActive)          
            {                            
                UIException.Instance.MoveOut();
                if (PanelPause.Instance._isActive){               
                    PanelPause.Instance.MoveOut();
                }
            }else if (PlayerController.Instance._isGameRunning)
            {
                if (PanelPause.Instance._isActive)
                {
                    PanelPause.Instance.MoveOut();
                }
                else
                {
                    PanelPause.Instance.MoveIn();
                }
            }

        }
        else
        {
            // Order matters: only the first active popup in this chain is closed per press. For
            // example, if this dialog and the rating popup are both active, only this dialog
            // closes.
            if (IsActive)
            {
               
                MoveOut();
            }
            else if (UIRating.Instance.IsActive)
            {
               
                UIRating.Instance.MoveOut();
            }
            else if (UIRestore.Instance.IsActive)
            {
                UIRestore.Instance.MoveOut();
            }
            else if (UINoCoins.Instance._isActive)
            {
                UINoCoins.Instance.MoveOutUI();
            }
            else if (UIException.Instance.IsActive)
            {
                UIException.Instance.MoveOut();
            }
            else if (StartGameManager.Instance.IsRateActive)
            {                
                StartGameManager.Instance.PopUpRateDeActive();
            }
            else if (StartGameManager.Instance.IsNotyActive)
            {
               
                StartGameManager.Instance.PupOpDeActive();
            }
            else if (PanelTree.Instance._isActive)
            {
                // On the tree panel the first press zooms out if zoomed in; otherwise the press
                // opens this quit dialog.
                if (PanelTree.Instance.IsZoomInActive)
                {
                    PanelTree.Instance.TreeZoomOut();
                }
                else
                {
                    ActiveUI();
                }

            }
            else
            {
                // With nothing open, the press is passed on as button 0 to PanelButton.
                PanelButton.Instance.onClickButton(0);
            }         

        }
    }

    /// <summary>
    /// Brings the panel back to the origin, undoing DisActiveUI's offset; it also caches the
    /// CanvasGroup and marks the dialog active.
    /// </summary>
    public void Init()
    {
        transform.localPosition = Vector3.zero;

        canvasGroupShow = PanelExitGame.gameObject.GetComponent<CanvasGroup>();

        IsActive = true;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void Reset()
    {
        _isBtnUpDone = true;
        _isBtnDownDone = true;
        IsActive = false;
    }

    public void ActiveUI()
    {
        Init();
        MoveIn();
    }

    /// <summary>
    /// Parks the dialog at y 2000 instead of deactivating it, so the GameObject stays active and
    /// Update keeps routing the back key.
    /// </summary>
    public void DisActiveUI()
    {
        Reset();
        transform.SetLocalPositionY(2000f);
    }

    /// <summary>
    /// Showing and hiding are delegated to the DoozyUI element.
    /// </summary>
    private void MoveIn()
    {

        ThisUIElement.Show(false);
    }

    public void MoveOut()
    {
        ThisUIElement.Hide(false);
    }

    /// <summary>
    /// Button 0 is Yes and button 1 is No; each shrinks to 0.8 over timetool, and the guard re-arms
    /// when the tween completes.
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
                 .scale(btnYes.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                 {
                     _isBtnDownDone = true;
                 });
                break;
            case 1:
                LeanTween
                 .scale(btnNo.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                 {
                     _isBtnDownDone = true;
                 });
                break;
        }
    }

    /// <summary>
    /// Release scales the same button back to 1.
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
                .scale(btnYes.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            case 1:
                LeanTween
                .scale(btnNo.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
        }
    }



}
