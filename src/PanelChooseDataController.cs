/*
 * Shows one save's name, level, experience bar, coin and sun counts and play time in UI fields.
 * SetUpData stores the save and redraws it, and Initialize goes through SetUpData.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Globalization;

public class PanelChooseDataController : MonoBehaviour{
    [HeaderAttribute("Panel data Guis")]
    public Text NameTxt;
    public Text LevelValueTxt;
    public Image ExpCoreImg;
    public Text CoinTxt;
    public Text SunTxt;
    public Text DateTimeTxt;

    private RectTransform _cachedRTF;
    public RectTransform C_RectTransform {
        get {
            if (_cachedRTF == null) {
				_cachedRTF = gameObject.transform as RectTransform;
			}
			return _cachedRTF;
        }
    }

    public SaveGameData Data {get;private set;}

    public void Initialize(SaveGameData data){
        SetUpData(data);
        RefreshGUI();
    }

    public void SetUpData (SaveGameData data) {
        Data = data;
        RefreshGUI();
    }

    public void RefreshGUI(){
        NameTxt.text = Data.Name;
        // CurrentLevel is zero-based, so level 0 shows as 1.
        LevelValueTxt.text = (Data.CurrentLevel + 1).ToString();
        // Fill is current experience over the level's required experience, parsed
        // culture-independently from the level list at the same index; 50 of "200" gives 0.25.
        ExpCoreImg.fillAmount = ((float) Data.CurrentExp) / float.Parse(PanelButton.Instance.levelItemList.itemList[Data.CurrentLevel].exp, CultureInfo.InvariantCulture);
        CoinTxt.text = Data.BitCoin.ToString("n0");
        SunTxt.text = Data.SunCoin.ToString("n0");
        TimeSpan interval = TimeSpan.FromSeconds(Data.TimePlay);
        // TotalHours is not capped at 24, so 90061 seconds shows "25h: 1m: 1s".
        int hour = (int)interval.TotalHours;
        int min = interval.Minutes;
        int sec = interval.Seconds;
        DateTimeTxt.text = string.Format("{0}h: {1}m: {2}s", hour, min, sec);
    }
}
