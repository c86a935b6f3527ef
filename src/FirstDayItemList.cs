/*
 * Stores four rows of three strings each in a ScriptableObject list, one row for each Bud value
 * from "1" to "4".
 */
using System.Collections.Generic;

[System.Serializable]
public class FirstDay
{
	public string Bud;
	public string random_1;
	public string random_2;

	public FirstDay()
	{

	}

	public FirstDay(string Bud, string random_1, string random_2)
	{
		this.Bud = Bud;
		this.random_1 = random_1;
		this.random_2 = random_2;
	}
}

public class FirstDayItemList : UnityEngine.ScriptableObject
{
    public List<FirstDay> itemList;
    public FirstDayItemList()
    {
      // The two random columns are equal in every row and are "0" in the first two rows.
      itemList = new List<FirstDay>();
		itemList.Add(new FirstDay("1","0","0"));
		itemList.Add(new FirstDay("2","0","0"));
		itemList.Add(new FirstDay("3","1","1"));
		itemList.Add(new FirstDay("4","3","3"));
  }
}
