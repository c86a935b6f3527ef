/*
 * Shows and hides a loading screen through a DoozyUI element. Active returns early while IsActive
 * is set, so repeated calls show the screen only once. MoveOut also asks StartGameManager to show
 * the ads popup.
 */
using UnityEngine;
using DoozyUI;

public class UILoading : MonoBehaviour {

    public static UILoading Instance;

    public UIElement ThisElement;

    public bool IsActive;

    float timeTool = 1f;
    float timeOut = 5f;

    void Awake()
    {
        Instance = this;
    }

    void Init() {

    }

    public void MoveIn()
    {       
        ThisElement.Show(false);
    }

    public void MoveOut()
    {
        ThisElement.Hide(false);

        StartGameManager.Instance.CallShowAdsPopUp(false);
    }


    public void Reset()
    {

    }

    public void Active()
    {
        if (IsActive)
            return;

        gameObject.SetActive(true);

        Init();

        MoveIn();

        IsActive = true;
    }

    /// <summary>
    /// Only clears the flag so Active can show the screen again; it does not hide the element.
    /// </summary>
    public void DisActive()
    {
            IsActive = false;

        Reset();
    }
}
