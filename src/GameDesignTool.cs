/*
 * Holds design-table rows whose values are all strings, plus a ScriptableObject whose constructor
 * fills a fixed list of four AllDay rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GameDesignTool
{
}

[System.Serializable]
public class AllDay
{
    public string BudCount;
    public string random_1;
    public string random_2;

    /// <summary>
    /// Leaves all three fields null.
    /// </summary>
    public AllDay()
    {

    }
    public AllDay(string BudCount, string random_1, string random_2)
    {
        this.BudCount = BudCount;
        this.random_1 = random_1;
        this.random_2 = random_2;
    }
}

public class AllDayItemList : ScriptableObject
{
    public List<AllDay> itemList;
    /// <summary>
    /// The rows are added in the constructor, so every instance starts with the same four entries
    /// in the order listed.
    /// </summary>
    public AllDayItemList()
    {
        itemList = new List<AllDay>();
        itemList.Add(new AllDay("1", "0", "0"));
        itemList.Add(new AllDay("2", "0", "1"));
        itemList.Add(new AllDay("3", "1", "2"));
        itemList.Add(new AllDay("4", "1", "4"));
    }
}

[System.Serializable]
public class Breed_Percent
{
    public string C000;
    public string common;
    public string uncommon;
    public string rare;
    public string epic;
    public string legendary;

    /// <summary>
    /// Leaves every field null; the six-argument constructor assigns the fields in parameter order.
    /// </summary>
    public Breed_Percent()
    {

    }
    public Breed_Percent(
        string C000
        , string common
        , string uncommon
        , string rare
        , string epic
        , string legendary)
    {
        this.C000 = C000;
        this.common = common;
        this.uncommon = uncommon;
        this.rare = rare;
        this.epic = epic;
        this.legendary = legendary;
    }
}
