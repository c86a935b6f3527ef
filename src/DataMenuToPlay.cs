/*
 * Holds the settings and counters carried from the menu into play: the mode, the bug name and
 * skin, and the play and ad counters. Awake keeps the first instance alive across scene loads and
 * destroys later copies, so every scene reads the same values through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataMenuToPlay : MonoBehaviour
{
    public static DataMenuToPlay Instance;
    public bool IsOnlineMode;
    public string BugName;
    public int BugSkinId;
    public int BugSkinType;
    
    [HideInInspector]
    public int CountPlayGame;
    [HideInInspector]
    public int CountOnlinePlay;
    [HideInInspector]
    public int CountForceRewardAds;
    [HideInInspector]
    public bool NeedRating;
    [HideInInspector]
    public bool IsActiveEffect;

    [HideInInspector]
    public int CountPlayAds;

    [HideInInspector]
    public int NumGetFreeGift;
    public int TimeEndRoom;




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
    public void Init() {
        
    }



}
