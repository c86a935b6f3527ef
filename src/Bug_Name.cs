/*
 * Holds fixed tuning tables for bug behaviour and growth. Each table pairs a serializable record
 * class with a ScriptableObject whose constructor fills itemList with hard-coded rows.
 * BugAIItemList has one row per AI type, BugDefaultItemList has a single row of base values, and
 * BugLevelUpItemList has one row per level from 0 to 50. Every field is a string, including
 * numeric ones, so consumers must parse the text themselves. Decimals use '.', so parsing with
 * CultureInfo.InvariantCulture keeps "1.3" from being misread under a locale that uses a comma.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings for one AI type. All 14 fields are text and are set in constructor order.
/// </summary>
[System.Serializable]
public class BugAI
{
    public string  BugType;
    public string  TypeName;
    public string  SearchArea;
    public string  NomalFoodArea;
    public string  BugArea;
    public string  numberFoodBug;
    public string  Accuracy;
    public string  DodgePersent;
    public string  DodgeArea;
    public string  AvoidArea;
    public string  ExpDefault;
    public string  FoodMultiply;
    public string  SumBugON;
    public string  SumBugOFF;

    public BugAI(){}

    /// <summary>
    /// Parameters are positional and all strings, so swapping two arguments still compiles. The row
    /// literals below depend on this exact order.
    /// </summary>
    public BugAI(string BugType, string TypeName, string SearchArea, string NomalFoodArea, string BugArea, string numberFoodBug, string Accuracy, string DodgePersent, string DodgeArea, string AvoidArea, string ExpDefault, string FoodMultiply, string SumBugON, string SumBugOFF)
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
        this.SumBugON = SumBugON;
        this.SumBugOFF = SumBugOFF;
    }
}

/// <summary>
/// Six AI types, BugType "1" to "6", each stored at index BugType minus 1.
/// </summary>
public class BugAIItemList : ScriptableObject
{
    public List<BugAI> itemList;
    public BugAIItemList()
    {
    	// Every row has ExpDefault "10" and FoodMultiply "1.3". Only the "chicken" row has
    	// SumBugON "0" and a nonzero SumBugOFF ("20"). The "random" row is zero in every area,
    	// accuracy and dodge field and has SumBugON "12".
    	itemList = new List<BugAI>()
    	{
    new BugAI("1", "chicken", "4", "8", "4", "20", "0", "0", "2", "6", "10", "1.3", "0", "20" ),
    new BugAI("2", "drain", "6", "8", "6", "10", "0.1", "95", "1", "0", "10", "1.3", "2", "0" ),
    new BugAI("3", "kill", "6", "8", "6", "1", "0.1", "50", "2", "6", "10", "1.3", "2", "0" ),
    new BugAI("4", "food", "6", "8", "0", "5", "0.2", "80", "2", "6", "10", "1.3", "2", "0" ),
    new BugAI("5", "blind", "1", "8", "6", "1", "0.2", "50", "1", "2", "10", "1.3", "2", "0" ),
    new BugAI("6", "random", "0", "0", "0", "0", "0", "0", "0", "0", "10", "1.3", "12", "0" ),

    	};
    }
}

/// <summary>
/// Base values shared by all bugs, again stored as strings.
/// </summary>
[System.Serializable]
public class BugDefault
{
    public string  Scale;
    public string  Speed;
    public string  Camera;
    public string  JumpSpeedMultiply;
    public string  JumpSpeed;
    public string  BuffSpeed;
    public string  TimeStartBuff;
    public string  TimeEndBuff;
    public string  DieFood;
    public string  TimeJumpUp;
    public string  TimeJumpDown;
    public string  JumpHight;

    public BugDefault(){}

    /// <summary>
    /// Twelve positional string parameters, matched by order to the single row below.
    /// </summary>
    public BugDefault(string Scale, string Speed, string Camera, string JumpSpeedMultiply, string JumpSpeed, string BuffSpeed, string TimeStartBuff, string TimeEndBuff, string DieFood, string TimeJumpUp, string TimeJumpDown, string JumpHight)
    {
        this.Scale = Scale;
        this.Speed = Speed;
        this.Camera = Camera;
        this.JumpSpeedMultiply = JumpSpeedMultiply;
        this.JumpSpeed = JumpSpeed;
        this.BuffSpeed = BuffSpeed;
        this.TimeStartBuff = TimeStartBuff;
        this.TimeEndBuff = TimeEndBuff;
        this.DieFood = DieFood;
        this.TimeJumpUp = TimeJumpUp;
        this.TimeJumpDown = TimeJumpDown;
        this.JumpHight = JumpHight;
    }
}

public class BugDefaultItemList : ScriptableObject
{
    public List<BugDefault> itemList;
    public BugDefaultItemList()
    {
    // Exactly one row, so itemList[0] is the only valid index. Its Scale "1.0" matches the level 0
    // Scale in BugLevelUpItemList.
    itemList = new List<BugDefault>()
    {
    new BugDefault("1.0", "9", "25.0", "1.5", "12", "0.02", "3", "6", "10.0", "0.4", "0.2", "7.0" ),

    };
    }
}

/// <summary>
/// One level's row. Level is text equal to the row's list index.
/// </summary>
[System.Serializable]
public class BugLevelUp
{
    public string  Level;
    public string  Exp;
    public string  Scale;
    public string  DieFood;
    public string  DieFoodSize;
    public string  RunSpeed;
    public string  Camera;

    public BugLevelUp(){}

    public BugLevelUp(string Level, string Exp, string Scale, string DieFood, string DieFoodSize, string RunSpeed, string Camera)
    {
        this.Level = Level;
        this.Exp = Exp;
        this.Scale = Scale;
        this.DieFood = DieFood;
        this.DieFoodSize = DieFoodSize;
        this.RunSpeed = RunSpeed;
        this.Camera = Camera;
    }
}

/// <summary>
/// Holds 51 rows for levels 0 to 50 in order, so itemList[level] gives that level's row.
/// </summary>
public class BugLevelUpItemList : ScriptableObject
{
    /// <summary>
    /// Exp climbs in gaps that grow about 1.5 times per level, rounded: 3, 5, 8, 12, 18, 27 and so
    /// on, so 269 to 409 is 140 and 409 to 619 is 210. At level 49 Exp ("3103183627") exceeds
    /// int.MaxValue, and at level 50 ("4654775454") it exceeds uint.MaxValue, so it must be parsed
    /// as long or double.
    /// </summary>
    public List<BugLevelUp> itemList;
    public BugLevelUpItemList()
    {
    // With each level, Scale rises by 0.2 (from 1 to 11), DieFoodSize by 0.05 (from 1 to 3.5),
    // RunSpeed by 0.005 (from 0.2 to 0.45) and Camera by 1 (so Camera is 10 plus the level). Long
    // decimals such as "0.20500000000000002" are binary rounding of those steps and parse back to
    // the nearest double. DieFood is 0 at level 0, then runs from 3 at level 1 up by one to 10 at
    // level 8, and stays at 10.
    itemList = new List<BugLevelUp>()
    {
    new BugLevelUp("0", "0", "1", "0", "1", "0.2", "10" ),
    new BugLevelUp("1", "3", "1.2", "3", "1.05", "0.20500000000000002", "11" ),
    new BugLevelUp("2", "8", "1.4", "4", "1.1000000000000001", "0.21000000000000002", "12" ),
    new BugLevelUp("3", "16", "1.6", "5", "1.1499999999999999", "0.21500000000000002", "13" ),
    new BugLevelUp("4", "28", "1.8", "6", "1.2", "0.22000000000000003", "14" ),
    new BugLevelUp("5", "46", "2", "7", "1.25", "0.22500000000000003", "15" ),
    new BugLevelUp("6", "73", "2.2000000000000002", "8", "1.3", "0.23000000000000004", "16" ),
    new BugLevelUp("7", "114", "2.4", "9", "1.35", "0.23500000000000004", "17" ),
    new BugLevelUp("8", "176", "2.6", "10", "1.4", "0.24000000000000005", "18" ),
    new BugLevelUp("9", "269", "2.8", "10", "1.45", "0.24500000000000005", "19" ),
    new BugLevelUp("10", "409", "3", "10", "1.5", "0.25000000000000006", "20" ),
    new BugLevelUp("11", "619", "3.2", "10", "1.55", "0.25500000000000006", "21" ),
    new BugLevelUp("12", "934", "3.4", "10", "1.6", "0.26000000000000006", "22" ),
    new BugLevelUp("13", "1407", "3.6", "10", "1.65", "0.26500000000000007", "23" ),
    new BugLevelUp("14", "2117", "3.8", "10", "1.7", "0.27000000000000007", "24" ),
    new BugLevelUp("15", "3182", "4", "10", "1.75", "0.27500000000000008", "25" ),
    new BugLevelUp("16", "4780", "4.2", "10", "1.8", "0.28000000000000008", "26" ),
    new BugLevelUp("17", "7177", "4.4000000000000004", "10", "1.85", "0.28500000000000009", "27" ),
    new BugLevelUp("18", "10773", "4.5999999999999996", "10", "1.9", "0.29000000000000009", "28" ),
    new BugLevelUp("19", "16167", "4.8", "10", "1.95", "0.2950000000000001", "29" ),
    new BugLevelUp("20", "24258", "5", "10", "2", "0.3000000000000001", "30" ),
    new BugLevelUp("21", "36395", "5.2", "10", "2.0499999999999998", "0.3050000000000001", "31" ),
    new BugLevelUp("22", "54601", "5.4", "10", "2.1", "0.31000000000000011", "32" ),
    new BugLevelUp("23", "81910", "5.6", "10", "2.15", "0.31500000000000011", "33" ),
    new BugLevelUp("24", "122874", "5.8", "10", "2.2000000000000002", "0.32000000000000012", "34" ),
    new BugLevelUp("25", "184320", "6", "10", "2.25", "0.32500000000000012", "35" ),
    new BugLevelUp("26", "276489", "6.2", "10", "2.2999999999999998", "0.33000000000000013", "36" ),
    new BugLevelUp("27", "414743", "6.4", "10", "2.35", "0.33500000000000013", "37" ),
    new BugLevelUp("28", "622124", "6.6", "10", "2.4", "0.34000000000000014", "38" ),
    new BugLevelUp("29", "933196", "6.8", "10", "2.4500000000000002", "0.34500000000000014", "39" ),
    new BugLevelUp("30", "1399804", "7", "10", "2.5", "0.35000000000000014", "40" ),
    new BugLevelUp("31", "2099716", "7.2", "10", "2.5499999999999998", "0.35500000000000015", "41" ),
    new BugLevelUp("32", "3149584", "7.4", "10", "2.6", "0.36000000000000015", "42" ),
    new BugLevelUp("33", "4724386", "7.6", "10", "2.65", "0.36500000000000016", "43" ),
    new BugLevelUp("34", "7086589", "7.8", "10", "2.7", "0.37000000000000016", "44" ),
    new BugLevelUp("35", "10629894", "8", "10", "2.75", "0.37500000000000017", "45" ),
    new BugLevelUp("36", "15944852", "8.1999999999999993", "10", "2.8", "0.38000000000000017", "46" ),
    new BugLevelUp("37", "23917289", "8.4", "10", "2.85", "0.38500000000000018", "47" ),
    new BugLevelUp("38", "35875945", "8.6000000000000103", "10", "2.9", "0.39000000000000018", "48" ),
    new BugLevelUp("39", "53813929", "8.8000000000000096", "10", "2.95", "0.39500000000000018", "49" ),
    new BugLevelUp("40", "80720905", "9.0000000000000107", "10", "3", "0.40000000000000019", "50" ),
    new BugLevelUp("41", "121081369", "9.2000000000000099", "10", "3.05", "0.40500000000000019", "51" ),
    new BugLevelUp("42", "181622065", "9.4000000000000092", "10", "3.1", "0.4100000000000002", "52" ),
    new BugLevelUp("43", "272433109", "9.6000000000000103", "10", "3.15", "0.4150000000000002", "53" ),
    new BugLevelUp("44", "408649675", "9.8000000000000096", "10", "3.2", "0.42000000000000021", "54" ),
    new BugLevelUp("45", "612974524", "10", "10", "3.25", "0.42500000000000021", "55" ),
    new BugLevelUp("46", "919461798", "10.199999999999999", "10", "3.3", "0.43000000000000022", "56" ),
    new BugLevelUp("47", "1379192709", "10.4", "10", "3.35", "0.43500000000000022", "57" ),
    new BugLevelUp("48", "2068789076", "10.6", "10", "3.4", "0.44000000000000022", "58" ),
    new BugLevelUp("49", "3103183627", "10.8", "10", "3.45", "0.44500000000000023", "59" ),
    new BugLevelUp("50", "4654775454", "11", "10", "3.5", "0.45000000000000023", "60" )
    };
    }
}

/// <summary>
/// Serializable id and name pair. Its field names are lowercase, unlike the ID and Name of the tier
/// records in Bug_Images.cs. No list of it is built here.
/// </summary>
[System.Serializable]
public class BugName
{
    public string  id;
    public string  name;

    public BugName(){}

    /// <summary>
    /// Copies both arguments as given, with no check for null or empty values.
    /// </summary>
    public BugName(string id, string name)
    {
        this.id = id;
        this.name = name;
    }
}
