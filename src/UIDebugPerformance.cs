/*
 * Debug overlay that shows a smoothed frame rate and the current averageScore, rewriting both
 * texts every frame; ActiveUI and DisActiveUI switch the object and the IsActive flag together.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDebugPerformance : MonoBehaviour
{
    public static UIDebugPerformance Instance;

    public bool IsActive;
    public GameObject PanelDebugPerformance;
    public Text txtFPS;
    public Text txtRating;
    float deltaTime = 0.0f;
    float fps;
    int fpsInt;
    string FPSString = "FPS : ";

    /// <summary>
    /// performance
    /// </summary>
    [HideInInspector]
    public float averageScore = 0.1f;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        
    }

    void Update()
    {
        // Exponential moving average: each frame moves 10% of the way toward the latest unscaled
        // frame time, e.g. from 0.02 toward 0.03 gives 0.021.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;

        /// FPS
        fps = (1.0f / deltaTime);
        // Keeps two decimals by truncation: fps 33.3333 becomes 3333 and is shown as 33.33.
        fpsInt = (int)(fps * 100);
        txtFPS.text = FPSString + (fpsInt / 100f).ToString();

        /// Rating
        txtRating.text = "" + averageScore;
    }

    public void ActiveUI()
    {
        this.gameObject.SetActive(true);
        Init();
    }

    public void Init()
    {
        this.transform.localPosition = Vector3.zero;
        IsActive = true;
    }

    public void Reset()
    {
        IsActive = false;
    }


    public void DisActiveUI()
    {
        Reset();
        this.gameObject.SetActive(false);
    }
}
