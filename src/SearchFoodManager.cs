/*
 * Spreads food items over a 40 by 40 grid of SearchFoodModel cells. Init must run after
 * FoodManager has its food list, because it allocates the grid, fills every cell with its row and
 * column, and then drops each food into a random cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchFoodManager : MonoBehaviour
{
    public static SearchFoodManager Instance;



    public SearchFoodModel[ , ]  MatrixSearchFood;

    private int sizeMatrix = 40;

    public float roofPlaceX = 200;
    public float roofPlaceY = 200;

    public float number = 10;
    public int MaxArea = 32;
    public int MinArea = 8;

    void Awake()
    {
        Instance = this;
    }
    public void Init()
    {
        MatrixSearchFood = new SearchFoodModel[sizeMatrix, sizeMatrix];
        InitSearchList();
        InitNomalFoodForList();
    }
    public void InitSearchList()
    {
        for(int i = 0; i < sizeMatrix ; i ++)
        {
            for(int j = 0 ; j < sizeMatrix; j ++)
            {
                SearchFoodModel foodTemp = new SearchFoodModel();
                foodTemp.row = i;
                foodTemp.column = j;

                MatrixSearchFood[i, j] = foodTemp;
            }
        }
    }
    public void InitNomalFoodForList()
    {
        int total = FoodManager.Instance._totalFood;

        int row = 0;
        int colum = 0;

        List<FoodModel> listFood = FoodManager.Instance._listFood;

        for (int i = 0; i < total; i ++)
        {
            // Random.Range with ints excludes the maximum, so with MinArea 8 and MaxArea 32 the
            // food lands only in rows and columns 8 to 31. MaxArea must stay at most 40 to remain
            // inside the grid.
            row = UnityEngine.Random.Range(MinArea, MaxArea);
            colum = UnityEngine.Random.Range(MinArea, MaxArea);
            MatrixSearchFood[row, colum].AddSliptListFood(listFood[i]);
        }
    }
}
