/*
 * Defines a thirteen-field bug tuning row and a ScriptableObject seeded with six rows keyed by
 * BugType "1" to "6", all values stored as strings.
 */
using System.Collections.Generic;

[System.Serializable]
public class Level0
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

	public Level0()
	{

	}

	public Level0(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

public class Level0ItemList : UnityEngine.ScriptableObject
{
    public List<Level0> itemList;
    public Level0ItemList()
    {
      // Rows "2" to "5" share DodgePersent "20", ExpDefault "10" and FoodMultiply "1.2", differing
      // in areas, numberFoodBug and Accuracy. Row "1" has Accuracy and DodgePersent "0" and Count
      // "10". Row "6" zeroes every area and combat field, keeps ExpDefault "10", uses FoodMultiply
      // "1" and has the largest Count, "36". Decimal columns such as Accuracy "0.1" and
      // FoodMultiply "1.2" need a floating-point parse rather than ExcelToInt.
      itemList = new List<Level0>();
		itemList.Add(new Level0("1","chicken","4","8","4","20","0","0","2","6","10","1.2","10"));
		itemList.Add(new Level0("2","drain","6","8","6","10","0.1","20","1","0","10","1.2","1"));
		itemList.Add(new Level0("3","kill","6","8","6","3","0.1","20","2","6","10","1.2","1"));
		itemList.Add(new Level0("4","food","6","8","0","5","0.2","20","2","6","10","1.2","1"));
		itemList.Add(new Level0("5","blind","1","8","6","1","0.2","20","1","2","10","1.2","1"));
		itemList.Add(new Level0("6","random","0","0","0","0","0","0","0","0","10","1","36"));
  }
}
