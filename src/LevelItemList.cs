/*
 * Defines fixed game-data tables as Unity ScriptableObject classes. Each one fills a list of row
 * objects in its constructor and holds every cell as a string. Nine tables, Level1ItemList to
 * Level9ItemList, share one 13-column row shape and list the same six bug types, with settings
 * that shift from one table to the next. Further tables give experience per level, game counts per
 * level-up, per-type numbers in Offine and Online form, rarity names, and a one-column moving
 * sheet. No code here parses or checks the strings, so callers must convert them, and a bad cell
 * only shows up where it is read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the first bug table. It is marked Serializable so that Unity can store lists of it
/// inside the ScriptableObject below. Level2 to Level9 repeat this exact field set as separate
/// types, so a column added here must also be added by hand to each of them and to each table's
/// rows.
/// </summary>
[System.Serializable]
public class Level1
{
    /// <summary>
    /// The row key, "1" to "6" in every table, always paired with the same TypeName: chicken,
    /// drain, kill, food, blind, random.
    /// </summary>
    public string BugType;
    public string TypeName;
    public string SearchArea;
    public string NomalFoodArea;
    public string BugArea;
public string numberFoodBug;
    /// <summary>
    /// Written as a fraction ("0", "0.1", "0.2"), while DodgePersent below is written as a whole
    /// number (30 to 90), so the two columns use different scales.
    /// </summary>
    public string Accuracy;
    public string DodgePersent;
    public string DodgeArea;
    public string AvoidArea;
    public string ExpDefault;
    /// <summary>
    /// Holds decimals written with a dot ("1", "1.2", "1.3"). float.Parse and double.Parse read by
    /// the current culture unless an invariant culture is passed, so under a comma-decimal culture
    /// these do not come out as written.
    /// </summary>
    public string FoodMultiply;
    /// <summary>
    /// In each of the nine tables, the Count cells of the six rows add up to 50.
    /// </summary>
    public string Count;
    /// <summary>
    /// Leaves every field null. The other constructor fills all 13.
    /// </summary>
    public Level1()
    {
    }
    /// <summary>
    /// Takes the columns in declaration order and copies each one unchanged, with no parsing or
    /// checks. For example, the drain row
    /// "2","drain","6","8","6","10","0.1","30","1","0","10","1.2","1" gives SearchArea 6,
    /// numberFoodBug 10, Accuracy 0.1, DodgePersent 30, AvoidArea 0, FoodMultiply 1.2 and Count 1,
    /// all as text.
    /// </summary>
    public Level1(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

/// <summary>
/// Default contents of the first bug table, filled when an instance is constructed. When an
/// instance is loaded from a saved asset, Unity's serializer writes the saved itemList over this
/// one after the constructor has run, so the asset's rows are the ones in force.
/// </summary>
public class Level1ItemList : ScriptableObject
{
    public List<Level1> itemList;
    public Level1ItemList()
    {
        itemList = new List<Level1>();
        // Six rows, one per bug type. Count is 10 for chicken, 1 each for drain, kill, food and
        // blind, and 36 for random: 10+1+1+1+1+36 = 50.
        itemList.Add(new Level1("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.2", "10"));
        // Within a table, drain, kill, food and blind share the same DodgePersent, ExpDefault and
        // FoodMultiply: here 30, 10 and 1.2.
        itemList.Add(new Level1("2", "drain", "6", "8", "6", "10", "0.1", "30", "1", "0", "10", "1.2", "1"));
        // Accuracy is 0 for chicken, 0.1 for drain and kill, and 0.2 for food and blind, and these
        // values are the same in all nine tables.
        itemList.Add(new Level1("3", "kill", "6", "8", "6", "3", "0.1", "30", "2", "6", "10", "1.2", "1"));
        // Food is the only type with BugArea 0. Its other area columns match kill's.
        itemList.Add(new Level1("4", "food", "6", "8", "0", "5", "0.2", "30", "2", "6", "10", "1.2", "1"));
        // Among the five non-random rows, blind has the lowest SearchArea and numberFoodBug, both
        // 1.
        itemList.Add(new Level1("5", "blind", "1", "8", "6", "1", "0.2", "30", "1", "2", "10", "1.2", "1"));
        // The random row has zero in every area, accuracy and dodge column. It keeps only
        // ExpDefault 10, FoodMultiply 1 and its Count.
        itemList.Add(new Level1("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1", "36"));
    }
}
/// <summary>
/// Row type of the second table, with the same columns as Level1.
/// </summary>
[System.Serializable]
public class Level2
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
    public Level2()
    {
    }
    public Level2(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

/// <summary>
/// Matches the first table, except that DodgePersent for drain, kill, food and blind rises from 30
/// to 40.
/// </summary>
public class Level2ItemList : ScriptableObject
{
    public List<Level2> itemList;
    public Level2ItemList()
    {
        itemList = new List<Level2>();
        itemList.Add(new Level2("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.2", "10"));
        itemList.Add(new Level2("2", "drain", "6", "8", "6", "10", "0.1", "40", "1", "0", "10", "1.2", "1"));
        itemList.Add(new Level2("3", "kill", "6", "8", "6", "3", "0.1", "40", "2", "6", "10", "1.2", "1"));
        itemList.Add(new Level2("4", "food", "6", "8", "0", "5", "0.2", "40", "2", "6", "10", "1.2", "1"));
        itemList.Add(new Level2("5", "blind", "1", "8", "6", "1", "0.2", "40", "1", "2", "10", "1.2", "1"));
        itemList.Add(new Level2("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1", "36"));
    }
}
/// <summary>
/// Row type of the third table, identical in shape to Level1.
/// </summary>
[System.Serializable]
public class Level3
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
    public Level3()
    {
    }
    public Level3(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

/// <summary>
/// Compared with the second table, the four middle types get DodgePersent 50 and FoodMultiply 1.3,
/// and Count shifts from chicken to random (8 and 38), so the total stays 50. Chicken keeps
/// FoodMultiply 1.2 here and in every later table.
/// </summary>
public class Level3ItemList : ScriptableObject
{
    public List<Level3> itemList;
    public Level3ItemList()
    {
        itemList = new List<Level3>();
        itemList.Add(new Level3("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.2", "8"));
        itemList.Add(new Level3("2", "drain", "6", "8", "6", "10", "0.1", "50", "1", "0", "10", "1.3", "1"));
        itemList.Add(new Level3("3", "kill", "6", "8", "6", "3", "0.1", "50", "2", "6", "10", "1.3", "1"));
        itemList.Add(new Level3("4", "food", "6", "8", "0", "5", "0.2", "50", "2", "6", "10", "1.3", "1"));
        itemList.Add(new Level3("5", "blind", "1", "8", "6", "1", "0.2", "50", "1", "2", "10", "1.3", "1"));
        itemList.Add(new Level3("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1", "38"));
    }
}
/// <summary>
/// Row type of the fourth table, identical in shape to Level1.
/// </summary>
[System.Serializable]
public class Level4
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
    public Level4()
    {
    }
    public Level4(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

/// <summary>
/// The four middle types get DodgePersent 55 and ExpDefault 15, while chicken and random keep
/// ExpDefault 10 here and in all later tables. Counts stay 8 and 38.
/// </summary>
public class Level4ItemList : ScriptableObject
{
    public List<Level4> itemList;
    public Level4ItemList()
    {
        itemList = new List<Level4>();
        itemList.Add(new Level4("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.2", "8"));
        itemList.Add(new Level4("2", "drain", "6", "8", "6", "10", "0.1", "55", "1", "0", "15", "1.3", "1"));
        itemList.Add(new Level4("3", "kill", "6", "8", "6", "3", "0.1", "55", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level4("4", "food", "6", "8", "0", "5", "0.2", "55", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level4("5", "blind", "1", "8", "6", "1", "0.2", "55", "1", "2", "15", "1.3", "1"));
        itemList.Add(new Level4("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1", "38"));
    }
}
/// <summary>
/// Row type of the fifth table, identical in shape to Level1.
/// </summary>
[System.Serializable]
public class Level5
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
    public Level5()
    {
    }
    public Level5(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

/// <summary>
/// Differs from the fourth table only in DodgePersent, which is now 60.
/// </summary>
public class Level5ItemList : ScriptableObject
{
    public List<Level5> itemList;
    public Level5ItemList()
    {
        itemList = new List<Level5>();
        itemList.Add(new Level5("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.2", "8"));
        itemList.Add(new Level5("2", "drain", "6", "8", "6", "10", "0.1", "60", "1", "0", "15", "1.3", "1"));
        itemList.Add(new Level5("3", "kill", "6", "8", "6", "3", "0.1", "60", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level5("4", "food", "6", "8", "0", "5", "0.2", "60", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level5("5", "blind", "1", "8", "6", "1", "0.2", "60", "1", "2", "15", "1.3", "1"));
        itemList.Add(new Level5("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1", "38"));
    }
}
/// <summary>
/// Row type of the sixth table, identical in shape to Level1.
/// </summary>
[System.Serializable]
public class Level6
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
    public Level6()
    {
    }
    public Level6(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

/// <summary>
/// DodgePersent is 70, and Count moves again: chicken 6 and random 40, still adding up to 50.
/// </summary>
public class Level6ItemList : ScriptableObject
{
    public List<Level6> itemList;
    public Level6ItemList()
    {
        itemList = new List<Level6>();
        itemList.Add(new Level6("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.2", "6"));
        itemList.Add(new Level6("2", "drain", "6", "8", "6", "10", "0.1", "70", "1", "0", "15", "1.3", "1"));
        itemList.Add(new Level6("3", "kill", "6", "8", "6", "3", "0.1", "70", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level6("4", "food", "6", "8", "0", "5", "0.2", "70", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level6("5", "blind", "1", "8", "6", "1", "0.2", "70", "1", "2", "15", "1.3", "1"));
        itemList.Add(new Level6("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1", "40"));
    }
}
/// <summary>
/// Row type of the seventh table, identical in shape to Level1.
/// </summary>
[System.Serializable]
public class Level7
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
    public Level7()
    {
    }
    public Level7(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

/// <summary>
/// Only DodgePersent changes from the sixth table, to 75.
/// </summary>
public class Level7ItemList : ScriptableObject
{
    public List<Level7> itemList;
    public Level7ItemList()
    {
        itemList = new List<Level7>();
        itemList.Add(new Level7("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.2", "6"));
        itemList.Add(new Level7("2", "drain", "6", "8", "6", "10", "0.1", "75", "1", "0", "15", "1.3", "1"));
        itemList.Add(new Level7("3", "kill", "6", "8", "6", "3", "0.1", "75", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level7("4", "food", "6", "8", "0", "5", "0.2", "75", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level7("5", "blind", "1", "8", "6", "1", "0.2", "75", "1", "2", "15", "1.3", "1"));
        itemList.Add(new Level7("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1", "40"));
    }
}
/// <summary>
/// Row type of the eighth table, identical in shape to Level1.
/// </summary>
[System.Serializable]
public class Level8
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
    public Level8()
    {
    }
    public Level8(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

/// <summary>
/// Only DodgePersent changes from the seventh table, to 80.
/// </summary>
public class Level8ItemList : ScriptableObject
{
    public List<Level8> itemList;
    public Level8ItemList()
    {
        itemList = new List<Level8>();
        itemList.Add(new Level8("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.2", "6"));
        itemList.Add(new Level8("2", "drain", "6", "8", "6", "10", "0.1", "80", "1", "0", "15", "1.3", "1"));
        itemList.Add(new Level8("3", "kill", "6", "8", "6", "3", "0.1", "80", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level8("4", "food", "6", "8", "0", "5", "0.2", "80", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level8("5", "blind", "1", "8", "6", "1", "0.2", "80", "1", "2", "15", "1.3", "1"));
        itemList.Add(new Level8("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1", "40"));
    }
}
/// <summary>
/// Row type of the ninth table, identical in shape to Level1.
/// </summary>
[System.Serializable]
public class Level9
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
    public Level9()
    {
    }
    public Level9(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string Count)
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

/// <summary>
/// DodgePersent is 90, and Count is chicken 4 and random 42: 4+1+1+1+1+42 = 50.
/// </summary>
public class Level9ItemList : ScriptableObject
{
    public List<Level9> itemList;
    public Level9ItemList()
    {
        itemList = new List<Level9>();
        itemList.Add(new Level9("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.2", "4"));
        itemList.Add(new Level9("2", "drain", "6", "8", "6", "10", "0.1", "90", "1", "0", "15", "1.3", "1"));
        itemList.Add(new Level9("3", "kill", "6", "8", "6", "3", "0.1", "90", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level9("4", "food", "6", "8", "0", "5", "0.2", "90", "2", "6", "15", "1.3", "1"));
        itemList.Add(new Level9("5", "blind", "1", "8", "6", "1", "0.2", "90", "1", "2", "15", "1.3", "1"));
        itemList.Add(new Level9("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1", "42"));
    }
}
/// <summary>
/// One row of the per-level experience table, with all four cells held as strings.
/// </summary>
[System.Serializable]
public class Level
{
    public string level;
    public string exp;
    public string reward;
    public string value;

    public Level()
    {
    }
    /// <summary>
    /// Copies level, exp, reward and value in that order, without conversion.
    /// </summary>
    public Level(string level, string exp, string reward, string value)
    {
        this.level = level;
        this.exp = exp;
        this.reward = reward;
        this.value = value;
    }
}

/// <summary>
/// Fifty levels. Each exp is 1.5 times the one before, with halves rounded up: 20×1.5 = 30, 30×1.5
/// = 45, 45×1.5 = 67.5 → 68, 68×1.5 = 102. reward is "1" in every row, and value is level + 4, from
/// 5 at level 1 to 54 at level 50.
/// </summary>
public class LevelItemList : ScriptableObject
{
    public List<Level> itemList;
    public LevelItemList()
    {
        itemList = new List<Level>();
        itemList.Add(new Level("1", "20", "1", "5"));
        itemList.Add(new Level("2", "30", "1", "6"));
        itemList.Add(new Level("3", "45", "1", "7"));
        itemList.Add(new Level("4", "68", "1", "8"));
        itemList.Add(new Level("5", "102", "1", "9"));
        itemList.Add(new Level("6", "153", "1", "10"));
        itemList.Add(new Level("7", "230", "1", "11"));
        itemList.Add(new Level("8", "345", "1", "12"));
        itemList.Add(new Level("9", "518", "1", "13"));
        itemList.Add(new Level("10", "777", "1", "14"));
        itemList.Add(new Level("11", "1166", "1", "15"));
        itemList.Add(new Level("12", "1749", "1", "16"));
        itemList.Add(new Level("13", "2624", "1", "17"));
        itemList.Add(new Level("14", "3936", "1", "18"));
        itemList.Add(new Level("15", "5904", "1", "19"));
        itemList.Add(new Level("16", "8856", "1", "20"));
        itemList.Add(new Level("17", "13284", "1", "21"));
        itemList.Add(new Level("18", "19926", "1", "22"));
        itemList.Add(new Level("19", "29889", "1", "23"));
        itemList.Add(new Level("20", "44834", "1", "24"));
        itemList.Add(new Level("21", "67251", "1", "25"));
        itemList.Add(new Level("22", "100877", "1", "26"));
        itemList.Add(new Level("23", "151316", "1", "27"));
        itemList.Add(new Level("24", "226974", "1", "28"));
        itemList.Add(new Level("25", "340461", "1", "29"));
        itemList.Add(new Level("26", "510692", "1", "30"));
        itemList.Add(new Level("27", "766038", "1", "31"));
        itemList.Add(new Level("28", "1149057", "1", "32"));
        itemList.Add(new Level("29", "1723586", "1", "33"));
        itemList.Add(new Level("30", "2585379", "1", "34"));
        itemList.Add(new Level("31", "3878069", "1", "35"));
        itemList.Add(new Level("32", "5817104", "1", "36"));
        itemList.Add(new Level("33", "8725656", "1", "37"));
        itemList.Add(new Level("34", "13088484", "1", "38"));
        itemList.Add(new Level("35", "19632726", "1", "39"));
        itemList.Add(new Level("36", "29449089", "1", "40"));
        itemList.Add(new Level("37", "44173634", "1", "41"));
        itemList.Add(new Level("38", "66260451", "1", "42"));
        itemList.Add(new Level("39", "99390677", "1", "43"));
        itemList.Add(new Level("40", "149086016", "1", "44"));
        itemList.Add(new Level("41", "223629024", "1", "45"));
        itemList.Add(new Level("42", "335443536", "1", "46"));
        itemList.Add(new Level("43", "503165304", "1", "47"));
        itemList.Add(new Level("44", "754747956", "1", "48"));
        itemList.Add(new Level("45", "1132121934", "1", "49"));
        itemList.Add(new Level("46", "1698182901", "1", "50"));
        // From level 47 on, exp is larger than int.MaxValue (2147483647), so int.Parse throws on
        // these cells. long holds all fifty values.
        itemList.Add(new Level("47", "2547274352", "1", "51"));
        itemList.Add(new Level("48", "3820911528", "1", "52"));
        itemList.Add(new Level("49", "5731367292", "1", "53"));
        itemList.Add(new Level("50", "8597050938", "1", "54"));
    }
}
/// <summary>
/// Row pairing an index num with a GameCount and a Level.
/// </summary>
[System.Serializable]
public class LevelUp
{
    public string num;
    public string GameCount;
    public string Level;
    public LevelUp()
    {
    }
    public LevelUp(string num, string GameCount, string Level)
    {
        this.num = num;
        this.GameCount = GameCount;
        this.Level = Level;
    }
}

/// <summary>
/// Eleven rows in which GameCount is 3 × (num − 1) and Level is num − 1, so row 4 gives 9 and 3 and
/// row 11 gives 30 and 10. The list is built in a local variable and assigned to itemList only once
/// it is complete.
/// </summary>
public class LevelUpItemList : ScriptableObject
{
    public List<LevelUp> itemList;
    public LevelUpItemList()
    {
        List<LevelUp> list = new List<LevelUp>();
        list.Add(new LevelUp("1", "0", "0"));
        list.Add(new LevelUp("2", "3", "1"));
        list.Add(new LevelUp("3", "6", "2"));
        list.Add(new LevelUp("4", "9", "3"));
        list.Add(new LevelUp("5", "12", "4"));
        list.Add(new LevelUp("6", "15", "5"));
        list.Add(new LevelUp("7", "18", "6"));
        list.Add(new LevelUp("8", "21", "7"));
        list.Add(new LevelUp("9", "24", "8"));
        list.Add(new LevelUp("10", "27", "9"));
        list.Add(new LevelUp("11", "30", "10"));
        itemList = list;
    }
}
/// <summary>
/// Two-column row keyed by the same BugType values, "1" to "6", as the bug tables.
/// </summary>
[System.Serializable]
public class Offine
{
    public string BugType;
    public string Num;
    public Offine()
    {
    }
    public Offine(string BugType, string Num)
    {
        this.BugType = BugType;
        this.Num = Num;
    }
}

/// <summary>
/// Only BugType "1" has a non-zero Num, 20. The other five rows are "0".
/// </summary>
public class OffineItemList : ScriptableObject
{
    public List<Offine> itemList;
    public OffineItemList()
    {
        itemList = new List<Offine>();
        itemList.Add(new Offine("1", "20"));
        itemList.Add(new Offine("2", "0"));
        itemList.Add(new Offine("3", "0"));
        itemList.Add(new Offine("4", "0"));
        itemList.Add(new Offine("5", "0"));
        itemList.Add(new Offine("6", "0"));
    }
}
/// <summary>
/// Same two-column shape as Offine, declared as its own type.
/// </summary>
[System.Serializable]
public class Online
{
    public string BugType;
    public string Num;
    public Online()
    {
    }
    public Online(string BugType, string Num)
    {
        this.BugType = BugType;
        this.Num = Num;
    }
}

/// <summary>
/// Num adds up to 50 over the six types (0+5+5+2+5+33), the same total as each bug table's Count
/// column. BugType "1" is the only zero here, while it is the only non-zero entry in
/// OffineItemList.
/// </summary>
public class OnlineItemList : ScriptableObject
{
    public List<Online> itemList;
    public OnlineItemList()
    {
        List<Online> list = new List<Online>();
        list.Add(new Online("1", "0"));
        list.Add(new Online("2", "5"));
        list.Add(new Online("3", "5"));
        list.Add(new Online("4", "2"));
        list.Add(new Online("5", "5"));
        list.Add(new Online("6", "33"));
        itemList = list;
    }
}
/// <summary>
/// Row holding a position num, a numeric id and a type name.
/// </summary>
[System.Serializable]
public class Rare
{
    public string num;
    public string id;
    public string type;
    public Rare()
    {
    }
    public Rare(string num, string id, string type)
    {
        this.num = num;
        this.id = id;
        this.type = type;
    }
}

/// <summary>
/// Five rows in which id is always num − 1, running from 0 for "common" to 4 for "legendary".
/// </summary>
public class RareItemList : ScriptableObject
{
    public List<Rare> itemList;
    public RareItemList()
    {
        itemList = new List<Rare>();
        itemList.Add(new Rare("1", "0", "common"));
        itemList.Add(new Rare("2", "1", "uncommon"));
        itemList.Add(new Rare("3", "2", "rare"));
        itemList.Add(new Rare("4", "3", "epic"));
        itemList.Add(new Rare("5", "4", "legendary"));
    }
}
/// <summary>
/// One-column row holding a single moving value.
/// </summary>
[System.Serializable]
public class Sheet1
{
    public string moving;
    public Sheet1()
    {
    }
    public Sheet1(string moving)
    {
        this.moving = moving;
    }
}

/// <summary>
/// Two rows: the first is built with string.Empty and the second with "jumping".
/// </summary>
public class Sheet1ItemList : ScriptableObject
{
    public List<Sheet1> itemList;
    public Sheet1ItemList()
    {
        itemList = new List<Sheet1>();
        itemList.Add(new Sheet1(string.Empty));
        itemList.Add(new Sheet1("jumping"));
    }
}
