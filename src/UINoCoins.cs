/*
 * Offers an in-app purchase when the player lacks coins or suns. ResetUI picks from the matching
 * UIShopCoin list the first pack that covers the value needed and records it for ButtonYes, then
 * builds the message. MoveInUI fades the backdrop in and pops the dialog. MoveOutUI fades and
 * shrinks the dialog, deactivates the panel when the fade ends, and refreshes the free-gift icon
 * from rewarded-ad availability. Awake calls Init, so the panel starts hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UINoCoins : MonoBehaviour {
    public static UINoCoins Instance;

    public GameObject PanelNotCoin;

    public Image imgBG;
    public Image imgDialog;

    public Text txtSunCoin;
    public Text txtMessage;

    public Button btnNo;
    public Button btnYes;

    public bool _isActive;

    CanvasGroup canvasGroupShow;

    private readonly string NO_COINS = "Not enough coin!";
    private readonly string NO_SUNS = "Not enough sun!";

    private bool _isBtnUpDone = true;   

    private bool _isBtnDownDone = true;

    private float timetool = 0.2f;

    /// <summary>
    /// Package index used by ButtonYes; it is set only when a pack covers the need and otherwise
    /// keeps its previous value.
    /// </summary>
    int indexIAP = 0;

    void Awake() {
        Instance = this;
        Init();
    }

    public void Init()
    {
        PanelNotCoin.SetActive(false);
    }

    public void ResetUI(int valueNeed, bool isSun)
    {
        PanelNotCoin.SetActive(true);
        UIShopCoin.Instance.gameObject.SetActive(true);
        // MoveOutUI uses this cached CanvasGroup, so it must follow at least one ResetUI.
        canvasGroupShow = PanelNotCoin.transform.GetComponent<CanvasGroup>();
        canvasGroupShow.alpha = 1f;

        Color colorBG = imgBG.color;
        colorBG.a = 0f;
        imgBG.color = colorBG;

        // The dialog starts at half scale before MoveInUI pops it to 1.2 and then 1.
        imgDialog.transform.localScale = Vector3.one * 0.5f;

        _isBtnUpDone = true;
        _isBtnDownDone = true;

        string currency = "0";
        string valueShow = "0";

        string sunCoinText = "suns";

        // The test coin - valueNeed > -1 means the pack amount is at least the need, and list
        // order decides the winner. Example: packs 100, 500, 1200 with a need of 300 give -200 for
        // 100 and 200 for 500, so the 500 pack is picked. If no pack covers the need, the last
        // pack's amount and price are shown.
        if (isSun)
        {
            List<IAP> tempIAPsun = UIShopCoin.Instance._listSunCoin;
            txtSunCoin.text = NO_SUNS;
            for (int i = 0; i < tempIAPsun.Count; i++)
            {
                int coin = DesignHelper.ExcelToInt(tempIAPsun[i].value);
                if (coin - valueNeed > -1)
                {
                    currency = tempIAPsun[i].value;
                    valueShow = tempIAPsun[i].price;
                    indexIAP = DesignHelper.ExcelToInt(tempIAPsun[i].num) - 1;
                    break;
                }
                else
                {
                    currency = tempIAPsun[i].value;
                    valueShow = tempIAPsun[i].price;
                }
               
            }
        } else
        {
            sunCoinText = "coins";
            List<IAP> tempIAP = UIShopCoin.Instance._listBitCoin;
            txtSunCoin.text = NO_COINS;
            for (int i = 0; i < tempIAP.Count; i++)
            {
                int coin = DesignHelper.ExcelToInt(tempIAP[i].value);
                if (coin - valueNeed > -1)
                {
                    currency = tempIAP[i].value;
                    valueShow = tempIAP[i].price;
                    indexIAP = DesignHelper.ExcelToInt(tempIAP[i].num) - 1;
                    break;
                }
                else
                {
                    currency = tempIAP[i].value;
                    valueShow = tempIAP[i].price;
                }
               
            }
        }

        string text = "$ ";
        // For a need of 1 or less the unit word becomes "coin". Example: a need of 300 with a 500
        // pack priced 4.99 reads "You need 300 more coins. Buy 500 coins for $  4.99?".
        if (valueNeed > 1)
        {                   
            txtMessage.text = string.Format("You need {0} more {1}. \n Buy {2} {3} for {4} {5}?", valueNeed, sunCoinText, currency, sunCoinText, text, valueShow);
        }
        else
        {
            sunCoinText = "coin";
            txtMessage.text = string.Format("You need {0} more {1}. \n Buy {2} {3} for {4} {5}?", valueNeed, sunCoinText, currency, sunCoinText, text, valueShow);
        }
    }

    public void MoveInUI(int valueBuy, bool isSun)
    {
        _isActive = true;

        ResetUI(valueBuy, isSun);
        PanelNotCoin.transform.SetLocalPositionY(0f);
       

        Color colorBG = imgBG.color;
        // The captured Color copy has its alpha written back on each update, fading the backdrop
        // from 0 to 1 over 0.4 s.
        LeanTween.value(0, 1f, 0.4f)
                            .setOnUpdate((float value) =>
        {                          
            colorBG.a = value;
            imgBG.color = colorBG;
            
        });


        LeanTween
            .scale(imgDialog.gameObject, Vector3.one * 1.2f, 0.2f)
            .setDelay(0.1f)
            .setOnComplete(() => {

                LeanTween
                    .scale(imgDialog.gameObject, Vector3.one, 0.1f);
            });
    }

    /// <summary>
    /// Backdrop and group fades run in parallel over 0.3 s. The panel is deactivated only when the
    /// group fade completes, so it stays visible while fading.
    /// </summary>
    public void MoveOutUI()
    {
        _isActive = false;
        canvasGroupShow.alpha = 1f;

        Color colorBG = imgBG.color;
        LeanTween.value(1f, 0f, 0.3f)
                            .setOnUpdate((float value) =>
                            {
                                colorBG.a = value;
                                imgBG.color = colorBG;

                            });
        LeanTween.value(1f, 0f, 0.3f)
                            .setOnUpdate((float value) =>
                            {
                                canvasGroupShow.alpha = value;
                            }).setOnComplete(()=> {
                                PanelNotCoin.SetActive(false);
                            });


        LeanTween
            .scale(imgDialog.gameObject, Vector3.zero, 0.2f);

        // The free-gift icon on the start screen is shown or hidden depending on whether a
        // rewarded ad is available.
        if (AdsController.Instance.HasRewardAds())
        {
            StartGameManager.Instance.ShowFreeGiftIcon();
        }
        else
        {
            StartGameManager.Instance.HideFreeGiftIcon();
        }
    }

    /// <summary>
    /// Buys the pack chosen by the last ResetUI; this method does not close the dialog.
    /// </summary>
    public void ButtonYes()
    {
        UIShopCoin.Instance.ButtonBuy(indexIAP);
    }

    public void ButtonNo()
    {
        MoveOutUI();
    }

    /// <summary>
    /// Button 0 is No and button 1 is Yes; each shrinks to 0.8 over timetool, and the guard re-arms
    /// when the tween completes.
    /// </summary>
    public void AniButtonDown(int btnNumber)
    {
        if (!_isBtnDownDone)
            return;

        _isBtnDownDone = false;

        switch (btnNumber)
        {
            case 0:
                LeanTween
                 .scale(btnNo.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                 {
                     _isBtnDownDone = true;
                 });
                break;
            case 1:
                LeanTween
                 .scale(btnYes.gameObject, Vector3.one * 0.8f, timetool).setEaseOutQuart().setOnComplete(() =>
                 {
                     _isBtnDownDone = true;
                 });
                break;
        }
    }

    /// <summary>
    /// Release scales the same button back to 1.
    /// </summary>
    public void AniButtonUp(int btnNumber)
    {
        if (!_isBtnUpDone)
            return;

        _isBtnUpDone = false;
        switch (btnNumber)
        {
            case 0:
                LeanTween
                .scale(btnNo.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
            case 1:
                LeanTween
                .scale(btnYes.gameObject, Vector3.one, timetool).setEaseOutQuart().setOnComplete(() =>
                {
                    _isBtnUpDone = true;
                });
                break;
        }
    }
}
