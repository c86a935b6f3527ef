/*
 * Maps a device rating number to a Unity quality level index and applies it. It also answers
 * whether effects or online features should be off at that level. One instance is kept across
 * scenes. indexQuality stays -1 until DetectQuality runs, so both Is checks return true before
 * then.
 */
using UnityEngine;

public class QualitySettingManager : MonoBehaviour
{

    public static QualitySettingManager Instance;
    [HideInInspector]
    public int indexQuality = -1;

    public enum QualityLevel
    {
        /// <summary>
        /// These numbers are quality-level indices passed straight to QualitySettings. VeryHigh is
        /// 3 and High is 4, so the checks compare by number, not by name.
        /// </summary>
        VeryLow = 0, Low = 1, Medium = 2, VeryHigh = 3, High = 4, Ultra = 5
    }

    private void Awake()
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

    public bool IsDisableEffect()
    {
        // True for indices up to 3, including VeryHigh and the initial -1.
        if (indexQuality < (int)QualityLevel.High)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsDisableOnline()
    {
        // True below 3, so Medium and lower disable online.
        if (indexQuality < (int)QualityLevel.VeryHigh)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Init()
    {
        eageramoeba.DeviceRating.DeviceRating.Instance.Init();
    }

    public void DetectQuality(float rate = 3f)
    {
        // Overwritten at once by the rating result. The default rate of 3 maps to Ultra (5).
        indexQuality = (int)QualityLevel.Medium;
        indexQuality = DetectQualityForAndroidByRating(rate);

        Debug.Log("<^_^> UNITY_ANDROID DetectQuality: " + indexQuality);

        Debug.Log("<^_^> DetectQuality: " + indexQuality);
        // Skips SetQualityLevel when the level is already current. The true argument also applies
        // expensive changes such as anti-aliasing.
        if (QualitySettings.GetQualityLevel() == indexQuality)
            return;

        QualitySettings.SetQualityLevel(indexQuality, true);
    }

    private int DetectQualityForAndroidByRating(float rate)
    {
        // Thresholds are checked from highest down and the first match wins. For example, 2.4
        // fails 3 and 2.5 but passes 2.3, giving VeryHigh (3). Anything under 1.5, including
        // negatives, gives VeryLow.
        int indexQuality = (int)QualityLevel.Medium;
        if (rate >= 3)
        {
            indexQuality = (int)QualityLevel.Ultra;
        }
        else if (rate >= 2.5f)
        {
            indexQuality = (int)QualityLevel.High;
        }
        else if (rate >= 2.3f)
        {
            indexQuality = (int)QualityLevel.VeryHigh;
        }
        else if (rate >= 2f)
        {
            indexQuality = (int)QualityLevel.Medium;
        }
        else if (rate >= 1.5f)
        {
            indexQuality = (int)QualityLevel.Low;
        }
        else
        {
            indexQuality = (int)QualityLevel.VeryLow;
        }
        return indexQuality;
    }


}
