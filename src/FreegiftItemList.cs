/*
 * Holds a single row of five integer strings in a ScriptableObject list.
 */
using System.Collections.Generic;

[System.Serializable]
public class Freegift
{
	public string PlayCount;
	public string OpenCount;
	public string MaxonDay;
	public string Coin;
	public string RespawnSeconds;

	public Freegift()
	{

	}

	public Freegift(string PlayCount, string OpenCount, string MaxonDay, string Coin, string RespawnSeconds)
	{
		this.PlayCount = PlayCount;
		this.OpenCount = OpenCount;
		this.MaxonDay = MaxonDay;
		this.Coin = Coin;
		this.RespawnSeconds = RespawnSeconds;
	}
}

public class FreegiftItemList : UnityEngine.ScriptableObject
{
    public List<Freegift> itemList;
    public FreegiftItemList()
    {
      // The row goes into a local list that is assigned to itemList afterwards; the result matches
      // filling itemList directly as the other lists do.
      var list = new List<Freegift>();
		list.Add(new Freegift("1","1","10","20","180"));
		itemList = list;
  }
}
