/*
 * Breed_Price holds one string per tier name. Breed_PriceItemList is a ScriptableObject asset
 * whose constructor starts its list with a single such entry.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Breed_Price
{
    public string common;
    public string uncommon;
    public string rare;
    public string epic;
    public string legendary;

    public Breed_Price()
    {

    }

    public Breed_Price(string common,string uncommon,string rare,string epic,string legendary)
    {
        this.common = common;
        this.uncommon = uncommon;
        this.rare = rare;
        this.epic = epic;
        this.legendary = legendary;
    }
}

[CreateAssetMenu(fileName = "Breed_PriceItemList", menuName = "ScriptableObjects/Breed/Breed_PriceItemList")]
public class Breed_PriceItemList : ScriptableObject
{

    public List<Breed_Price> itemList;

    public Breed_PriceItemList()
    {
        itemList = new List<Breed_Price>();
        // The default entry stores 1 through 5 as text, so readers must parse these values before
        // doing arithmetic.
        itemList.Add(new Breed_Price("1","2","3","4","5"));
    }
}
