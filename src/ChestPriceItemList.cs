/*
 * Defines a serializable row pairing two strings, Chest and Sun, and a ScriptableObject whose
 * constructor fills a list with four such rows, all values held as text.
 */
using System.Collections.Generic;

[System.Serializable]
public class ChestPrice
{
	public string Chest;
	public string Sun;

	public ChestPrice()
	{

	}

	public ChestPrice(string Chest, string Sun)
	{
		this.Chest = Chest;
		this.Sun = Sun;
	}
}

public class ChestPriceItemList : UnityEngine.ScriptableObject
{
    public List<ChestPrice> itemList;
    public ChestPriceItemList()
    {
      // When Unity loads a saved asset of this class, its serialized itemList replaces the rows
      // added here.
      itemList = new List<ChestPrice>();
		itemList.Add(new ChestPrice("1","40"));
		itemList.Add(new ChestPrice("2","20"));
		itemList.Add(new ChestPrice("3","10"));
		itemList.Add(new ChestPrice("4","5"));
  }
}
