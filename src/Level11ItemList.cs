/*
 * Repeats the thirteen-field Level0 and Level10 layout under its own type, seeded with six string
 * rows.
 */
using System.Collections.Generic;

[System.Serializable]
public class Level11
{
	public string BugType;
	public string TypeName;
	public string SearchArea;
	public string NomalFoodArea;
	public string BugArea;
	public string numberFoodBug;
	public string Accuracy;
	public string DodgePersent;
	public string DodgeArea;
	public string AvoidArea;
	public string ExpDefault;
	public string FoodMultiply;
	public string Count;

	public Level11()
	{

	}

	public Level11(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
	{
		this.BugType = BugType;
		this.TypeName = TypeName;
		this.SearchArea = SearchArea;
		this.NomalFoodArea = NomalFoodArea;
		this.BugArea = BugArea;
		this.numberFoodBug = numberFoodBug;
		this.Accuracy = Accuracy;
		this.DodgePersent = DodgePersent;
		this.DodgeArea = DodgeArea;
		this.AvoidArea = AvoidArea;
		this.ExpDefault = ExpDefault;
		this.FoodMultiply = FoodMultiply;
		this.Count = Count;
	}
}

public class Level11ItemList : UnityEngine.ScriptableObject
{
    public List<Level11> itemList;
    public Level11ItemList()
    {
      // Compared with Level10, rows "2" to "5" move DodgePersent from "95" to "100" while
      // ExpDefault "15" and FoodMultiply "1.3" stay, and row "6" raises Count from "42" to "46".
      // Every other column matches Level10.
      itemList = new List<Level11>();
		// Count is "0" here, down from "4" in Level10 and "10" in Level0, and is the only column
		// where this row differs from those tables.
		itemList.Add(new Level11("1","chicken","4","8","4","20","0","0","2","6","10","1.2","0"));
		itemList.Add(new Level11("2","drain","6","8","6","10","0.1","100","1","0","15","1.3","1"));
		itemList.Add(new Level11("3","kill","6","8","6","3","0.1","100","2","6","15","1.3","1"));
		itemList.Add(new Level11("4","food","6","8","0","5","0.2","100","2","6","15","1.3","1"));
		itemList.Add(new Level11("5","blind","1","8","6","1","0.2","100","1","2","15","1.3","1"));
		itemList.Add(new Level11("6","random","0","0","0","0","0","0","0","0","10","1","46"));
  }
}
