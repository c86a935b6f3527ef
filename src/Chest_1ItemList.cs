/*
 * Defines a seven-string row type and a ScriptableObject holding eight rows of it; every number is
 * kept as a string, so readers must parse the values themselves.
 */
using System.Collections.Generic;

[System.Serializable]
public class Chest_1
{
	public string num;
	public string id;
	public string valueMin;
	public string valueMax;
	public string bugRare;
	public string bugIDMin;
	public string bugIDMax;

	public Chest_1()
	{

	}

	public Chest_1(string num, string id, string valueMin, string valueMax, string bugRare, string bugIDMin, string bugIDMax)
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

public class Chest_1ItemList : UnityEngine.ScriptableObject
{
    public List<Chest_1> itemList;
    public Chest_1ItemList()
    {
      // The first seven rows use id "0" with a bugIDMin to bugIDMax span; row "8" uses id "2",
      // zeroed bug fields and "10" for both valueMin and valueMax.
      itemList = new List<Chest_1>();
		itemList.Add(new Chest_1("1","0","2","5","0","1","20"));
		itemList.Add(new Chest_1("2","0","2","5","0","1","20"));
		itemList.Add(new Chest_1("3","0","2","4","0","21","60"));
		itemList.Add(new Chest_1("4","0","2","4","0","21","60"));
		itemList.Add(new Chest_1("5","0","2","3","0","21","60"));
		itemList.Add(new Chest_1("6","0","2","5","1","1","32"));
		itemList.Add(new Chest_1("7","0","2","4","1","1","32"));
		itemList.Add(new Chest_1("8","2","10","10","0","0","0"));
  }
}
