/*
 * Keeps one overlay alive across scene loads and fades it in and out. An eight-second timeout
 * closes the overlay if EndWaiting is never called.
 */
using MEC;
using UnityEngine;

public class LoadingWaiting : MonoBehaviour
{
    public static LoadingWaiting Instance;

    public CanvasGroup _canvasWaiting;
    public bool _done;
    public bool _playing;
    private CoroutineHandle coroTimeOut;
    private float timeOut = 8;

    private void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance    = this;
            _canvasWaiting.gameObject.SetActive(false);
            _done       = true;
            _playing    = false;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Calls are ignored while the overlay is shown or still fading out, because _done becomes true
    /// only when the fade-out ends.
    /// </summary>
    public void StartWaiting()
    {
        if(_done == false)
        {
            return;
        }

        _playing = true;
        _done = false;

        _canvasWaiting.gameObject.SetActive(true);
        LeanTween.alphaCanvas(_canvasWaiting, 1f, 0.2f).setOnComplete(() => {

            _playing = false;

        });

        Timing.KillCoroutines(coroTimeOut);
        coroTimeOut = Timing.CallDelayed(timeOut, () => {
            Debug.Log("<====###### timeOut Loadding");
            EndWaiting();
        });
    }

    /// <summary>
    /// The timeout is cancelled first so it cannot start a second fade. _done stays false until the
    /// 0.5-second fade finishes.
    /// </summary>
    public void EndWaiting()
    {
        if (_done == true)
        {
            return;
        }

        Timing.KillCoroutines(coroTimeOut);
        _playing = true;
        LeanTween.alphaCanvas(_canvasWaiting, 0f, 0.5f).setOnComplete(() =>
        {
            _playing = false;
            _done = true;

            _canvasWaiting.gameObject.SetActive(false);
        });
    }

    
}
