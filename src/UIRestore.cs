/*
 * Shows a one-button message popup that reports the result of a purchase restore. ActiveUI
 * activates the object, marks it active, picks the message by case number and shows it through the
 * DoozyUI element. MoveOut hides it through the same element, and DisActiveUI only resets flags.
 * Pressing the OK button scales it with LeanTween, guarded by the same lock pattern as the other
 * popups.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UIRestore : MonoBehaviour {
    public static UIRestore Instance;

    public bool IsActive = false;

    public GameObject PanelRestore;

    public Button btnOK;

    public Text txtBody;

    public DoozyUI.UIElement ThisElement;

    private CanvasGroup canvasGroupShow;


    private string RESTORE_SUCCESS = "Previous purchases are successfully restored.";
    private string RESTORE_NO = "There’re no items to restore.";


    void Awake() {
        Instance = this;
    }

    public void Init() {
        IsActive = true;
    }

    public void Reset() {
        _isBtnUpDone = true;
        _isBtnDownDone = true;

        IsActive = false;
    }

    /// <summary>
    /// textCase 0 shows the success text and 1 the nothing-to-restore text. Any other value leaves
    /// txtBody as it was, while the popup still shows.
    /// </summary>
    public void ActiveUI(int textCase) {
        gameObject.SetActive(true);

        Init();

        switch (textCase) {
            case 0:
                txtBody.text = RESTORE_SUCCESS;
                break;
            case 1:
                txtBody.text = RESTORE_NO;
                break;
        }

        MoveIn();
    }

    /// <summary>
    /// Only clears flags and locks. Hiding is left to MoveOut through the UI element.
    /// </summary>
    public void DisActiveUI() {
        Reset();
    }

    private void MoveIn() {
        ThisElement.Show(false);
    }

    public void MoveOut() {
        ThisElement.Hide(false);
    }

    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;
    private float timetool = 0.2f;
    /// <summary>
    /// Only btnNumber 0 starts a tween, which reopens the lock on completion. Any other value
    /// leaves the down lock closed until Reset.
    /// </summary>
    public void AniButtonDown(int btnNumber) {
        if (!_isBtnDownDone) {
            return;
        }

        _isBtnDownDone = false;
        switch (btnNumber) {
            case 0:
                LeanTween.scale(this.btnOK.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(()=>{
                    _isBtnDownDone = true;
                });
                break;
        }
    }

    public void AniButtonUp(int btnNumber) {
        if (!_isBtnUpDone) {
            return;
        }

        _isBtnUpDone = false;
        switch (btnNumber) {
            case 0:
                LeanTween.scale(this.btnOK.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(()=>{
                    _isBtnUpDone = true;
                });
                break;
        }
    }
}
