using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QualityManager : MonoBehaviour
{
    public static QualityManager instance;
    //Adaptive Quality related Vars

    /// <summary>
    /// The current level of Quality
    /// </summary>
    public int currentQualityLevel = -1;

    private int maxQual = 2;
    private int minQual = 0;

    //(framerate related) The Framerate;
    public float avgFPS;

    //(framerate related) border of framerate to increase quality
    private int uppertFPS = 30;

    //(framerate related) border of framerate to reduce quality 
    private int lowerFPS = 14;

    //(framerate related) sample size
    private int numberOfDataPoints = 0;

    //(framerate related) counts stability, if high enough, no adaption will occur
    private int stability = 0;

    //is true if last movement was down, counts flickering (last 1 up,now down -> flickering) small switcheess
    private bool lastMovementWasDown = false;

    //(framerate related) counts flickering (last 1 up,now down -> flickering) small switchees
    private int flickering = 0;

    //Turns on Logging after 10 Secs
    private bool showlog = false;

    public bool shouldCheck = true;

    public string fps;
    private int timer;

    private float TimeIntervalToAdaptQualitySettings = 10.0f;

    public void ConfigQualityForIOS() {
        
        // Level 2 is the top of the 0..2 range that AdaptQualityLevel allows.
        int level = 2;
        AdaptQualityLevel( level );
    }

    void Init() {

        avgFPS = numberOfDataPoints = 0;
        uppertFPS = 30;
        lowerFPS = 14;

        flickering = stability = 0;

        lastMovementWasDown = false;
        currentQualityLevel = -1;
    }

    void Awake() {
        // Each new instance overwrites the field, and none is destroyed.
        instance = this;
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {
        Init();
        StartCoroutine(FPS());
        Invoke("TurnOnLog", 10.0f);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame adds one sample of 1 / deltaTime. Averaging stops once shouldCheck is
        // cleared.
        if (shouldCheck) UpdateCumulativeAverageFPS((1.0f / Time.deltaTime));
    }

    void TurnOnLog()
    {
        showlog = true;
    }

    /// <summary>
    /// Maps core count and RAM in MB to a level from 0 to 2. Two cores or fewer always give 0. For
    /// example, 4 cores with 3072 MB give 1, and 8 cores with 3072 MB give 2.
    /// </summary>
    int DetectBySys() {
        
        int mRam = SystemInfo.systemMemorySize;
        int cpuCores = SystemInfo.processorCount;
        // This local shadows the maxQual field.
        int maxQual = 0;

        if (cpuCores <= 2)
            return 0;

        if (cpuCores < 4)
        {
            if (mRam <= 2048)
                maxQual = 0;
            else maxQual = 1;
        }
        else if (cpuCores == 4)
        {
            if (mRam < 1536)
                maxQual = 0;
            else if (mRam >= 1536 && mRam < 4096)
                maxQual = 1;
            else maxQual = 2;
        }
        else if (cpuCores > 4)
        {
            if (mRam < 1536) maxQual = 0;
            else if (mRam >= 1536 && mRam <= 2050) maxQual = 1;
            else maxQual = 2;
        }
        return maxQual;
    }

    public void AutoDetectAndChangeQuality() {
        
        // -1 means not yet detected. A level already set is reused without detecting again.
        if (currentQualityLevel == -1)
            currentQualityLevel = DetectBySys();

        AdaptQualityLevel(currentQualityLevel);
    }

    public void AdaptQualityLevel(int level)
    {
        // The bounds are reset on every call and the request is clamped, so a step of plus or
        // minus one cannot leave 0..2.
        minQual = 0;
        maxQual = 2;
        if (level < minQual) level = minQual;
        else if (level > maxQual) level = maxQual;

        // This skips a switch to the level already active. The true argument also applies the
        // expensive changes.
        if (QualitySettings.GetQualityLevel() == level) return;

        QualitySettings.SetQualityLevel(level, true);
    }

    /// <summary>
    /// Updates the Cumulative average  frames per second.
    /// Internal Function for adaptive Quality
    /// </summary>
    /// <param name="newFPS">Provide new Frame per second datapoint</param>
    /// <returns></returns>
    float UpdateCumulativeAverageFPS(float newFPS)
    {
        numberOfDataPoints += 1;
        // Running mean example: with an average of 30 after two samples, a third sample of 60
        // gives 30 + (60 - 30) / 3 = 40.
        avgFPS += (newFPS - avgFPS) / numberOfDataPoints;
        return avgFPS;
    }

    /// <summary>
    /// Core of Adaptive Quality
    /// Periodically checks if framerate needs to be raised or lowered in order to keep a smooth framerate
    /// </summary>
    /// <returns></returns>
    IEnumerator AdaptQualityByFPS()
    {


        while (true)
        {
            yield return new WaitForSeconds(TimeIntervalToAdaptQualitySettings);
            if (Debug.isDebugBuild) Debug.Log("Current Average Framerate is: " + avgFPS);

            if (avgFPS < lowerFPS)
            {
                AdaptQualityLevel(currentQualityLevel - 1);
                // Any change lowers stability and a steady interval raises it. A net count of 3
                // ends adaptation.
                stability--;

                //flickering detection. flickering = deviation between directions
                if (!lastMovementWasDown) flickering += 1;
                lastMovementWasDown = true;
                if (Debug.isDebugBuild) Debug.Log("Reducing Quality Level, now " + QualitySettings.names[QualitySettings.GetQualityLevel()]);

                // A second change of direction freezes quality at the current level and stops
                // checking.
                if (flickering > 1)
                {
                    if (Debug.isDebugBuild) Debug.LogFormat("Flickering detected, staying at {0} to stabilise.", QualitySettings.names[QualitySettings.GetQualityLevel()]);
                    shouldCheck = false;
                    yield break;
                }
            }
            else if (avgFPS > uppertFPS)
            {
                AdaptQualityLevel(currentQualityLevel + 1);
                stability--;

                if (lastMovementWasDown) flickering += 1;
                lastMovementWasDown = false;
                if (Debug.isDebugBuild) Debug.Log("Increasing Quality Level, now " + QualitySettings.names[QualitySettings.GetQualityLevel()]);
            }
            else
            {
                stability++; //quality level is fine
            }
            if (stability >= 3)
            {
                if (Debug.isDebugBuild) Debug.Log("Framerate is stable now, removing automatic adaptation.");
                shouldCheck = false;
                yield break;
            }
            // The average restarts each interval, so every decision reflects only the last 10
            // seconds.
            numberOfDataPoints = 0;
            avgFPS = 0;


        }
    }


    void OnGUI()
    {
    }

    IEnumerator FPS()
    {
        int lastFrameCount;
        float lastTime;

        for (;;)
        {
            // Capture frame-per-second
            lastFrameCount = Time.frameCount;
            lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(1);
            // Real time is used here, so the time scale does not skew the count. For example, 60
            // frames over 1.0 s shows "FPS: 60".
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
            fps = string.Format("FPS: {0}", Mathf.RoundToInt(frameCount / timeSpan));
        }
    }
}
