using UnityEngine;

/// <summary>
/// Facade that forwards in-game HUD calls to the panel singletons cached in Init.
/// </summary>
public class UIManager : MonoBehaviour {
    public static UIManager Instance;

    private PanelTimeScore panelTimeScore;
    private PanelWowText panelWowText;
    private PanelInGame panelInGame;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Init must run after those panels have woken, or these fields stay null and every forwarding
    /// call throws.
    /// </summary>
    public void Init()
    {
        panelTimeScore = PanelTimeScore.Instance;
        panelWowText = PanelWowText.Instance;
        panelInGame = PanelInGame.Instance;
    }

    /// <summary>
    /// cập nhật lại số điểm thu lượm dc khi ăn con mồi, delay hiệu ứng nhảy chữ
    /// </summary>
    public void UpdatePanelTimeScore()
    {
        panelTimeScore.UpdatePanelTimeScore();
    }

    /// <summary>
    /// hiệu ứng dòng chữ wow cutetext khi ăn con mồi
    /// </summary>
    public void ShowWowText(string bugName, int killBy)
    {
        panelWowText.ShowWowText(bugName, killBy);
    }

    public void MoveOutPanelInGame()
    {
        panelInGame.MoveOut();
    }

    public void GameOver()
    {
        panelInGame.GameOver();
    }

}
