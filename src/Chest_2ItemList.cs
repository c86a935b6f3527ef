/*
 * Repeats the Chest_1 row layout under its own type, with a ScriptableObject listing seven rows
 * whose numeric values are stored as strings.
 */
using System.Collections.Generic;

[System.Serializable]
public class Chest_2
{
	public string num;
	public string id;
	public string valueMin;
	public string valueMax;
	public string bugRare;
	public string bugIDMin;
	public string bugIDMax;

	public Chest_2()
	{

	}

	public Chest_2(string num, string id, string valueMin, string valueMax, string bugRare, string bugIDMin, string bugIDMax)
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

public class Chest_2ItemList : UnityEngine.ScriptableObject
{
    public List<Chest_2> itemList;
    public Chest_2ItemList()
    {
      // Rows "1" to "6" carry id "0" and bug spans of 1–20, 21–60 or 1–32; row "7" has id "2",
      // zeroed bug fields and "5" for both value bounds.
      itemList = new List<Chest_2>();
		itemList.Add(new Chest_2("1","0","3","4","0","1","20"));
		itemList.Add(new Chest_2("2","0","3","4","0","1","20"));
		itemList.Add(new Chest_2("3","0","3","4","0","21","60"));
		itemList.Add(new Chest_2("4","0","2","3","0","21","60"));
		itemList.Add(new Chest_2("5","0","2","3","0","21","60"));
		itemList.Add(new Chest_2("6","0","2","2","1","1","32"));
		itemList.Add(new Chest_2("7","2","5","5","0","0","0"));
  }
}
