/*
 * Breed_Time has the same shape as Breed_Price, with one string per tier name. Breed_TimeItemList
 * is a ScriptableObject asset whose constructor seeds its list with one entry.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Breed_Time
{
    public string common;
    public string uncommon;
    public string rare;
    public string epic;
    public string legendary;

    public Breed_Time()
    {

    }

    public Breed_Time(string common,string uncommon,string rare, string epic, string legendary)
    {
        this.common = common;
        this.uncommon = uncommon;
        this.rare = rare;
        this.epic = epic;
        this.legendary = legendary;
    }
}

[CreateAssetMenu(fileName = "Breed_TimeItemList", menuName = "ScriptableObjects/Breed/Breed_TimeItemList")]
public class Breed_TimeItemList : ScriptableObject
{

    public List<Breed_Time> itemList;

    public Breed_TimeItemList()
    {
        itemList = new List<Breed_Time>();
        // The seeded values rise from 900 for common to 86400 for legendary, and each is stored as
        // a string that callers must parse.
        itemList.Add(new Breed_Time("900","3600","10800","43200","86400"));
    }
}
