/*
 * Shows a fade-in panel that offers to finish a flower's wait for a sun price. MoveIn first hides
 * all flower icons through Reset, then shows the chosen one, stores the remaining time and fades
 * the panel in. While the panel is active, Update copies PanelTree's countdown text for that
 * flower and writes the price into txtSun. ButtonBuy parses that price and spends it through
 * PanelButton, telling PanelTree the flower can open, or opens UINoCoins with the price. Init must
 * run before Reset, MoveIn or MoveOut, because it fetches the CanvasGroup and the seconds-per-sun
 * rate they use.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSpeedUp : MonoBehaviour
{
    public static PanelSpeedUp Instance;
    public CoinSunItemList coinsunDesign;
    private CanvasGroup canvasGroup;
    public Button btnBuy;
    public GameObject PanelBuy;
    public GameObject flowerBuy;
    public Text txtTime;
    public Text txtSun;
    private int flowerOldIndex;
    /// <summary>
    /// Seconds that one sun buys: the remote minutes-per-sun value times 60.
    /// </summary>
    private float timePerSun;

    public bool _isActive;
    private bool _isBtnUpDone = true;
    private bool _isBtnDownDone = true;
    private float timetool = 0.2f;
    /// <summary>
    /// Time passed in by MoveIn; Update divides it by timePerSun to get the price.
    /// </summary>
    public float timeflower = 0;
    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        if (_isActive)
        {
            // Only indices 0 to 3 have a countdown label; any other index leaves txtTime
            // unchanged.
            switch (PanelTree.Instance.flowerIndex)
            {
                case 0:
                    txtTime.text = PanelTree.Instance.txtCountTime.text;
                    break;
                case 1:
                    txtTime.text = PanelTree.Instance.txtCountTime1.text;
                    break;
                case 2:
                    txtTime.text = PanelTree.Instance.txtCountTime2.text;
                    break;
                case 3:
                    txtTime.text = PanelTree.Instance.txtCountTime3.text;
                    break;
            }
            // The price is the number of whole sun units of time plus one, so a fraction rounds up
            // and zero time still costs 1. Example: timePerSun 300 and timeflower 650 give 2 + 1 =
            // 3.
            txtSun.text = ((int)(timeflower / timePerSun) + 1).ToString();
        }
    }

    public void Init()
    {
        canvasGroup = transform.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;

        _isActive = false;
        _isBtnUpDone = true;
        _isBtnDownDone = true;
        timePerSun = FirebaseRemoteController.Instance.GetSun_To_Minutes() * 60;

        // The panel starts at half size so that MoveIn's tween grows it to full scale.
        PanelBuy.transform.localScale = Vector3.one * 0.5f;
        flowerOldIndex = 0;
    }

    public void Reset()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;

        _isActive = false;
        _isBtnUpDone = true;
        _isBtnDownDone = true;
        btnBuy.gameObject.transform.localScale = Vector3.one;

        PanelBuy.transform.localScale = Vector3.one * 0.5f;
        // Children 0 to 4 are all hidden so that only the icon MoveIn picks stays visible.
        flowerBuy.transform.GetChild(0).transform.gameObject.SetActive(false); 
        flowerBuy.transform.GetChild(1).transform.gameObject.SetActive(false);
        flowerBuy.transform.GetChild(2).transform.gameObject.SetActive(false);
        flowerBuy.transform.GetChild(3).transform.gameObject.SetActive(false);
        flowerBuy.transform.GetChild(4).transform.gameObject.SetActive(false);
    }

    public void MoveIn(int flowerIndex, float timeActive)
    {
        // Reset hides the previous icon and restores the scales and animation flags before the new
        // flower is shown.
        Reset();
        Debug.Log("flowerIndex " + flowerIndex);
        flowerBuy.transform.GetChild(flowerIndex).transform.gameObject.SetActive(true);
        _isActive = true;
        timeflower = timeActive;
        LeanTween.scale(PanelBuy, Vector3.one, 0.2f).setEaseOutQuad();
        canvasGroup.blocksRaycasts = true;
        LeanTween.value(0f, 1f, 0.2f).setEaseLinear().setOnUpdate((float value) =>
        {
            canvasGroup.alpha = value;
        });
    }
    public void MoveOut()
    {
        _isActive = false;
        canvasGroup.blocksRaycasts = false;
        LeanTween.scale(PanelBuy, Vector3.zero, 0.2f).setEaseOutQuad();
        LeanTween.value(1f, 0f, 0.2f).setEaseLinear().setOnUpdate((float value) =>
        {
            canvasGroup.alpha = value;
        });
    }

    public void ButtonBuy()
    {
        // txtSun.text was written by Update while the panel was active, so the amount checked and
        // charged matches the one displayed.
        if(PanelButton.Instance.GetCurrentC() >= int.Parse(txtSun.text))
        {
            _isActive = false;
            canvasGroup.blocksRaycasts = false;
            PanelTree.Instance.ChageFlowerToCanOpen();
            LeanTween.scale(PanelBuy, Vector3.zero, 0.2f).setEaseOutQuad();
            // Spending is done by adding the negated price.
            PanelButton.Instance.AddcurrentC(int.Parse(txtSun.text) * -1);
            LeanTween.value(1f, 0f, 0.2f).setEaseLinear().setOnUpdate((float value) =>
            {
                canvasGroup.alpha = value;
            });
        }
        else
        {
            UINoCoins.Instance.MoveInUI(int.Parse(txtSun.text), true);
        }         
    }


    public void AniButtonDown(int btnNumber)
    {
        // Ignores a press while the previous press tween is still running; the tween's completion
        // callback allows presses again.
        if (!_isBtnDownDone)
            return;
        _isBtnDownDone = false;
        switch (btnNumber)
        {
            // Only button 0, the buy button, is animated.
            case 0:
                LeanTween.scale(btnBuy.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnDownDone = true;
                });
                break;
        }
    }

    public void AniButtonUp(int btnNumber)
    {
        if (!_isBtnUpDone)
            return;
        _isBtnUpDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween.scale(btnBuy.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
        }

    }
}
