/*
 * One cell of the food search grid. AddSliptListFood records a food's id, stamps the cell's row
 * and column on it, adds its exp to sumExp and places it at a random spot in the cell.
 * RandomVector picks such a spot for respawns, and RandomIdFoodInListSearch returns the first
 * uneaten food id or -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class SearchFoodModel
{
	public int row { get; set; }

	public int column { get; set; }

	public List<int> listFoodSearchID { get; set; }

	public float sumExp { get; set; }

	public SearchFoodModel()
	{
		listFoodSearchID = new List<int>();
		sumExp = 0f;
	}

	public void AddSliptListFood(FoodModel foodmodel)
	{
		listFoodSearchID.Add(foodmodel.foodID);
		foodmodel.row = row;
		foodmodel.column = column;
		sumExp += foodmodel.foodExp;
		RandomPlace(foodmodel);
	}

	public void RandomPlace(FoodModel foodmodel)
	{
		float roofPlaceX = SearchFoodManager.Instance.roofPlaceX;
		float roofPlaceY = SearchFoodManager.Instance.roofPlaceY;
		float number = SearchFoodManager.Instance.number;
		// On each axis the cell spans from roof minus number*(index+1) up to roof minus
		// number*index, with row on X and column on Y. For example, roofPlaceX 10 with number 2
		// gives row 1 the x range 6 to 8.
		float x = roofPlaceX - number * row;
		float x2 = roofPlaceX - number * (float)(row + 1);
		float y = roofPlaceY - number * column;
		float y2 = roofPlaceY - number * (float)(column + 1);
		foodmodel.foodObj.transform.SetLocalPositionZ(0f);
		foodmodel.gameObject.transform.SetLocalPositionX(Random.Range(x2, x));
		foodmodel.gameObject.transform.SetLocalPositionY(Random.Range(y2, y));
	}

	public Vector3 RandomVector()
	{
		float roofPlaceX = SearchFoodManager.Instance.roofPlaceX;
		float roofPlaceY = SearchFoodManager.Instance.roofPlaceY;
		float number = SearchFoodManager.Instance.number;
		float x = roofPlaceX - number * row;
		float x2 = roofPlaceX - number * (float)(row + 1);
		float y = roofPlaceY - number * column;
		float y2 = roofPlaceY - number * (float)(column + 1);
		return new Vector3(Random.Range(x2, x), Random.Range(y2, y), 0f);
	}

	public int RandomIdFoodInListSearch()
	{
		for (int i = 0; i < listFoodSearchID.Count; i++)
		{
			int num = listFoodSearchID[i];
			// Looks up _listFood by foodID. foodState 0 means the food is available to be eaten.
			if (FoodManager.Instance._listFood[num].foodState == 0)
			{
				return num;
			}
		}
		return -1;
	}
}
