/*
 * Repeats the Chest_1 field layout under its own type, plus a ScriptableObject that seeds six
 * rows, every value held as a string.
 */
using System.Collections.Generic;

[System.Serializable]
public class Chest_3
{
	public string num;
	public string id;
	public string valueMin;
	public string valueMax;
	public string bugRare;
	public string bugIDMin;
	public string bugIDMax;

	public Chest_3()
	{

	}

	public Chest_3(string num, string id, string valueMin, string valueMax, string bugRare, string bugIDMin, string bugIDMax)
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

public class Chest_3ItemList : UnityEngine.ScriptableObject
{
    public List<Chest_3> itemList;
    public Chest_3ItemList()
    {
      // Row "5" is the only row with bugRare "1"; row "6" is the only one with id "2", sets both
      // value bounds to "2" and zeroes bugRare and the bug id span.
      itemList = new List<Chest_3>();
		itemList.Add(new Chest_3("1","0","3","4","0","1","20"));
		itemList.Add(new Chest_3("2","0","3","4","0","1","20"));
		itemList.Add(new Chest_3("3","0","2","3","0","21","60"));
		itemList.Add(new Chest_3("4","0","2","3","0","21","60"));
		itemList.Add(new Chest_3("5","0","1","1","1","1","32"));
		itemList.Add(new Chest_3("6","2","2","2","0","0","0"));
  }
}
