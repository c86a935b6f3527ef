/*
 * Defines a ScriptableObject asset, creatable from the editor's create menu, whose list of
 * Breed_Percent rows is seeded in the constructor.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Breed_PercentItemList", menuName = "ScriptableObjects/Breed/Breed_PercentItemList")]
public class Breed_PercentItemList : ScriptableObject
{

    public List<Breed_Percent> itemList;

    public Breed_PercentItemList()
    {
        itemList = new List<Breed_Percent>();
        // The seeded values form a symmetric table: common's second value, 30, equals uncommon's
        // first, and the legendary row is all zeros.
        itemList.Add(new Breed_Percent("common", "60", "30", "10", "1", "0"));
        itemList.Add(new Breed_Percent("uncommon", "30", "40", "15", "4", "0"));
        itemList.Add(new Breed_Percent("rare", "10", "15", "20", "7", "0"));
        itemList.Add(new Breed_Percent("epic", "1", "4", "7", "10", "0"));
        itemList.Add(new Breed_Percent("legendary", "0", "0", "0", "0", "0"));
    }
}
