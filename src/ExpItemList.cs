/*
 * Wraps a single row of two string counts in a ScriptableObject list, whose one entry sits at
 * index 0.
 */
using System.Collections.Generic;

[System.Serializable]
public class Exp
{
	public string ExpPerGame;
	public string ExpPerKill;

	public Exp()
	{

	}

	public Exp(string ExpPerGame, string ExpPerKill)
	{
		this.ExpPerGame = ExpPerGame;
		this.ExpPerKill = ExpPerKill;
	}
}

public class ExpItemList : UnityEngine.ScriptableObject
{
    public List<Exp> itemList;
    public ExpItemList()
    {
      itemList = new List<Exp>();
		itemList.Add(new Exp("5","1"));
  }
}
