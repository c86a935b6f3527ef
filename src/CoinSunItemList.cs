/*
 * Holds one row of four decimal-formatted strings in a ScriptableObject list.
 */
using System.Collections.Generic;

[System.Serializable]
public class CoinSun
{
	public string Coin;
	public string CoinIntoSeconds;
	public string Sun;
	public string SunIntoSeconds;

	public CoinSun()
	{

	}

	public CoinSun(string Coin, string CoinIntoSeconds, string Sun, string SunIntoSeconds)
	{
		this.Coin = Coin;
		this.CoinIntoSeconds = CoinIntoSeconds;
		this.Sun = Sun;
		this.SunIntoSeconds = SunIntoSeconds;
	}
}

public class CoinSunItemList : UnityEngine.ScriptableObject
{
    public List<CoinSun> itemList;
    public CoinSunItemList()
    {
      itemList = new List<CoinSun>();
		// These values carry a ".0" suffix, which int.Parse rejects; DesignHelper.ExcelToInt
		// accepts them by dropping the fractional part, so "60.0" becomes 60.
		itemList.Add(new CoinSun("1.0","1.0","1.0","60.0"));
  }
}
