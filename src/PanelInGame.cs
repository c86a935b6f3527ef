using UnityEngine;
using MEC;

/// <summary>
/// The in-game HUD panel. It fades in when a match starts and out when the match ends. GameOver
/// ends the match: it pays out the coins picked up and loads the menu scene, where
/// StartGameManager runs BGBack on the way back.
/// </summary>
public class PanelInGame : MonoBehaviour
{
    public static PanelInGame Instance;

    /// <summary>
    /// End-of-match chest panel; BGBack hides it when the menu comes back.
    /// </summary>
    public GameObject PanelTreasure;

    /// <summary>
    /// True while the HUD is in, from UIInGameMoveIn until MoveOut.
    /// </summary>
    public bool _isActive;

    CanvasGroup canvasGroup;
    float timetool = 0.2f;

    /// <summary>
    /// Coins picked up in this match, added to the balance by GameOver.
    /// </summary>
    int coinCollected = 0;

    private void Awake()
    {
        Instance = this;
        canvasGroup = transform.GetComponent<CanvasGroup>();
    }

    // Start is called before the first frame update
    private void Start()
    {
        Init();
    }

    /// <summary>
    /// The HUD starts hidden; PlayerController brings it in once the match is set up.
    /// </summary>
    public void Init()
    {
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
        _isActive = false;
        coinCollected = 0;
    }

    public void UIInGameMoveIn()
    {
        // Both the match setup and the delayed fake-online start call this; the second call does
        // nothing.
        if (_isActive)
        {
            return;
        }
        _isActive = true;
        canvasGroup.blocksRaycasts = true;

        LeanTween.value(canvasGroup.alpha, 1f, timetool).setEaseLinear().setOnUpdate((float value) =>
        {
            canvasGroup.alpha = value;
        });
    }

    public void MoveOut()
    {
        _isActive = false;
        canvasGroup.blocksRaycasts = false;

        LeanTween.value(canvasGroup.alpha, 0f, timetool).setEaseLinear().setOnUpdate((float value) =>
        {
            canvasGroup.alpha = value;
        });
    }

    /// <summary>
    /// Reports one coin picked up. The coin is hidden until CoinManager.Init brings it back. The
    /// only caller, CoinManager, passes 0 as the index.
    /// </summary>
    public void AddCoinCollected(GameObject coinOb, int index)
    {
        coinCollected += 1;
        coinOb.SetActive(false);
    }

    /// <summary>
    /// Ends the match. Callers stop play first (_isStopGame). Only the first call while the HUD is in
    /// acts. While the pause overlay is open the match is only marked over, and PanelPause.MoveOut
    /// calls this again once the overlay has gone.
    /// </summary>
    public void GameOver()
    {
        if (!_isActive)
        {
            return;
        }
        PlayerController.Instance._isOverGame = true;
        if (PanelPause.Instance._isActive)
        {
            return;
        }

        MoveOut();

        // A match ended within the top Limmit_Top (MainRank is zero-based) counts toward the rating prompt, which the
        // menu offers on the way back (MoveInFirstTime → CallRating); any other match brings the ad popup there.
        DataMenuToPlay.Instance.NeedRating = MainCharacterController.Instance.MainRank < FirebaseRemoteController.Instance.Get_Limmit_Top();
        if (DataMenuToPlay.Instance.NeedRating)
        {
            SaveGameManager.SaveDataGame.RatingTopCount += 1;
        }

        // The coins picked up are saved now, before the scene changes.
        if (coinCollected > 0)
        {
            SaveGameManager.AddcurrentC(coinCollected);
            coinCollected = 0;
        }

        // Funnel step 5 follows Play_Game (4); BGBack logs Main_Menu (6) after it.
        if (SaveGameManager.SaveDataGame._isLogState == 4)
        {
            FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_Reward_Screen();
        }

        // Back to the menu the same way as PanelPause.MoveToHome: the waiting indicator shows for
        // 2 seconds before the menu scene loads.
        LoadingWaiting.Instance.StartWaiting();
        Timing.CallDelayed(2f, () =>
        {
            NorreraGameManager.Instance.LoadMenuScene();
        });
    }
}
