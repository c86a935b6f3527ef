/*
 * Lists three id-to-type pairs, "0" bug, "1" gold and "2" sun, in a ScriptableObject; the string
 * ids follow list order.
 */
using System.Collections.Generic;

[System.Serializable]
public class Item
{
	public string id;
	public string type;

	public Item()
	{

	}

	public Item(string id, string type)
	{
		this.id = id;
		this.type = type;
	}
}

public class ItemItemList : UnityEngine.ScriptableObject
{
    public List<Item> itemList;
    public ItemItemList()
    {
      itemList = new List<Item>();
		itemList.Add(new Item("0","bug"));
		itemList.Add(new Item("1","gold"));
		itemList.Add(new Item("2","sun"));
  }
}
