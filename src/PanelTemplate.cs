/*
 * Singleton panel that keeps an active flag and plays press and release scale tweens on its own
 * GameObject. Init runs from Start and resets the flags. AniButtonDown shrinks the object to 0.8
 * and AniButtonUp restores full size. Each ignores new calls until its own tween's completion
 * callback sets its flag again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelTemplate : MonoBehaviour
{

    public static PanelTemplate Instance;

    public bool _isActive;
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;
    /// <summary>
    /// Duration in seconds of each press or release tween.
    /// </summary>
    private float timetool = 0.2f;
    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Init();
    }

    public  void Init()
    {
        _isActive = false;
        _isBtnUpDone = true;
        _isBtnDownDone = true;
    }

    public void Reset()
    {
   
    }

    public void MoveIn()
    {
        
    }

    public void MoveOut()
    {

    }

    public void AniButtonDown(int btnNumber)
    {
        if (!_isBtnDownDone)
            return;
        _isBtnDownDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
        }
    }

    public void AniButtonUp(int btnNumber)
    {
        // Release has its own flag, separate from press, so a release can start while the press
        // tween is still playing.
        if (!_isBtnUpDone)
            return;
        _isBtnUpDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
        }

    }
}
