/*
 * Repeats the Chest_1 field layout under its own type, with a ScriptableObject seeded with five
 * string rows.
 */
using System.Collections.Generic;

[System.Serializable]
public class Chest_4
{
	public string num;
	public string id;
	public string valueMin;
	public string valueMax;
	public string bugRare;
	public string bugIDMin;
	public string bugIDMax;

	public Chest_4()
	{

	}

	public Chest_4(string num, string id, string valueMin, string valueMax, string bugRare, string bugIDMin, string bugIDMax)
	{
		this.num = num;
		this.id = id;
		this.valueMin = valueMin;
		this.valueMax = valueMax;
		this.bugRare = bugRare;
		this.bugIDMin = bugIDMin;
		this.bugIDMax = bugIDMax;
	}
}

public class Chest_4ItemList : UnityEngine.ScriptableObject
{
    public List<Chest_4> itemList;
    public Chest_4ItemList()
    {
      // Rows "1" to "3" match apart from num, no row sets bugRare to "1", and the last row, id
      // "2", has "1" for both value bounds and zero bug fields.
      itemList = new List<Chest_4>();
		itemList.Add(new Chest_4("1","0","3","4","0","1","20"));
		itemList.Add(new Chest_4("2","0","3","4","0","1","20"));
		itemList.Add(new Chest_4("3","0","3","4","0","1","20"));
		itemList.Add(new Chest_4("4","0","2","3","0","21","60"));
		itemList.Add(new Chest_4("5","2","1","1","0","0","0"));
  }
}
