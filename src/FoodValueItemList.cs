/*
 * Keeps one row of four tuning strings, some fractional like "0.01", in a ScriptableObject list.
 */
using System.Collections.Generic;

[System.Serializable]
public class FoodValue
{
	public string Scale;
	public string Speed;
	public string Camera;
	public string FoodSize;

	public FoodValue()
	{

	}

	public FoodValue(string Scale, string Speed, string Camera, string FoodSize)
	{
		this.Scale = Scale;
		this.Speed = Speed;
		this.Camera = Camera;
		this.FoodSize = FoodSize;
	}
}

public class FoodValueItemList : UnityEngine.ScriptableObject
{
    public List<FoodValue> itemList;
    public FoodValueItemList()
    {
      itemList = new List<FoodValue>();
		// Fractional strings such as "0.05" need a floating-point parse; ExcelToInt would turn
		// them into 0.
		itemList.Add(new FoodValue("0.01","8","0.05","50"));
  }
}
