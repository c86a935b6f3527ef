/*
 * Builds and drives the match's bug characters: the AI rows for each bot type, the spawned bot
 * objects, and remote players added later. Init runs setup in a fixed order. DesignLevelAI picks a
 * level table from the saved play count and remote limits. SetMaxAI and SetMinAI fold those rows
 * into upper and lower BugAIModel bounds, AddBOTList spawns the bots, and InitListBotSplit maps
 * bot areas to index ranges. _listPlayer holds bots first, then remote players, and UpdatePlayer
 * and GetPlayerByUserId start at PlayerController.Instance.GetTotalBot() to reach the remote
 * players. Per-frame updates and level-ups are routed by area: areas listed in
 * MainCharacterController.Instance.botRefArea take one path, and areas 0 to 4 that are not listed
 * take another.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Singleton handle assigned in Awake; if several instances wake, the last one to do so is the
    /// one other code reaches through Instance.
    /// </summary>
    public static PlayerManager Instance;
    /// <summary>
    /// Template that every bot and remote player is cloned from. Methods switch it active just
    /// before cloning so the clones start active, then switch it off afterwards so the template
    /// itself stays hidden.
    /// </summary>
    public GameObject PlayerModel;
    /// <summary>
    /// Bounds for the random X and Y of spawned characters. Bots call Random.Range(MinRandomPlace,
    /// MaxRandomPlace), while AddPlayerBug passes the two in the opposite order.
    /// </summary>
    public float MaxRandomPlace, MinRandomPlace;
    /// <summary>
    /// Per-type AI rows, where entries 0 to 5 line up with bot type ids 1 to 6 in AddBOTList.
    /// DesignLevelAI replaces the whole list, and SetMaxAI, SetMinAI and AddBOTList read it.
    /// </summary>
    private BugAIItemList BugAIDesign;
    /// <summary>
    /// Online and offline bot counts per type, kept as strings in Num and parsed with
    /// DesignHelper.ExcelToInt. DesignLevelAI overwrites the online counts, and GetTotalBot can
    /// overwrite offline entry 0.
    /// </summary>
    private OnlineItemList BugOnline;
    private OffineItemList BugOffline;
    /// <summary>
    /// bugAIMax is the row that SetMaxAI and SetMinAI fold values into, starting each time from
    /// entry 5 of BugAIDesign.
    /// </summary>
    [HideInInspector] public BugAI bugAIMax, bugAIMin;
    /// <summary>
    /// Numeric bounds parsed from the folded row: bugMaxModel takes the per-field largest values
    /// and bugMinModel the per-field smallest, with NomalFoodArea and DodgePersent stored as ints.
    /// </summary>
    [HideInInspector] public BugAIModel bugMaxModel, bugMinModel;
    [HideInInspector] public LevelUpItemList bugLevelUpItemList;

    /// <summary>
    /// Every spawned character in spawn order: AddBOTList's bots from index 0, then remote players
    /// from AddPlayerBug. Removed players stay in place with _isRemoved set, so indices never
    /// shift.
    /// </summary>
    public List<PlayerCharacter> _listPlayer;

    /// <summary>
    /// Maps an area number to a two-element [start, end) index range into _listPlayer.
    /// InitListBotSplit fills it, and it stays null until Init has run.
    /// </summary>
    public Dictionary<int, int[]> ListBotSplit;

    /// <summary>
    /// Only creates empty containers; the real setup happens in Init, which must run before the
    /// area-based methods that read ListBotSplit.
    /// </summary>
    void Awake()
    {
        Instance = this;
        _listPlayer = new List<PlayerCharacter>();
        BugAIDesign = new BugAIItemList();
        BugOnline = new OnlineItemList();
        BugOffline = new OffineItemList();
        bugLevelUpItemList = new LevelUpItemList();
    }

    /// <summary>
    /// Picks one of twelve level tables (0 to 11) from the saved play count and fills BugAIDesign
    /// with new BugAI rows copied from it, also setting each type's online bot count. The table
    /// index grows by one every Get_LevelAI_Count plays, starts at Get_LevelAI_Min and is capped at
    /// Get_LevelAI_Max.
    /// </summary>
    void DesignLevelAI()
    {
        // The list starts empty, so an index that matches no case leaves BugAIDesign with no rows.
        // SetMaxAI, which reads entry 5, needs at least six rows.
        BugAIDesign.itemList = new List<BugAI>();

        int CountIndex = 0;
        // If reading the save throws, the count falls back to 0 and that 0 is written back and
        // saved, so the next read finds a value.
        try
        {
            CountIndex = SaveGameManager.SaveDataGame.CountPlay;
        }
        catch (System.Exception ex)
        {
            Debug.LogError("<====##### Error Load Save PlayerManager/ConvertLevelToAIModel() : " + ex);
            CountIndex = 0;
            SaveGameManager.SaveDataGame.CountPlay = 0;
            SaveGameManager.SaveGame();
        }

        // Integer division steps the level. With 25 plays, a count of 10 and a minimum of 2, 25 /
        // 10 = 2, and adding 2 gives table 4.
        int temp_count = CountIndex / FirebaseRemoteController.Instance.Get_LevelAI_Count() + FirebaseRemoteController.Instance.Get_LevelAI_Min();



        // Only the upper bound is clamped; with a maximum of 3, the table 4 from the example above
        // becomes 3.
        if (temp_count > FirebaseRemoteController.Instance.Get_LevelAI_Max())
        {
            temp_count = FirebaseRemoteController.Instance.Get_LevelAI_Max();
        }

        var _item = new BugAI();


        // The four logs report the remote bounds, the raw play count and the chosen table index.
        Debug.Log("Max : " + FirebaseRemoteController.Instance.Get_LevelAI_Max());
        Debug.Log("Min : " + FirebaseRemoteController.Instance.Get_LevelAI_Min());
        Debug.Log("countPlay : " + CountIndex);
        Debug.Log("indexPlay : " + temp_count);

        // Every case does the same per-row copy of twelve fields and differs only in which level
        // list it reads. A value outside 0 to 11 falls through with nothing added.
        switch (temp_count)
        {
            case 0:
                var item0 = new Level0ItemList();

                for (int i = 0; i < item0.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item0.itemList[i].Accuracy;
                    _item.AvoidArea = item0.itemList[i].AvoidArea;
                    _item.BugArea = item0.itemList[i].BugArea;
                    _item.BugType = item0.itemList[i].BugType;
                    _item.DodgeArea = item0.itemList[i].DodgeArea;
                    _item.DodgePersent = item0.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item0.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item0.itemList[i].numberFoodBug;
                    _item.SearchArea = item0.itemList[i].SearchArea;
                    _item.TypeName = item0.itemList[i].TypeName;
                    _item.FoodMultiply = item0.itemList[i].FoodMultiply;
                    _item.ExpDefault = item0.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    // Row i's Count becomes the online Num of type i, so BugOnline needs at least
                    // as many entries as the chosen table has rows. GetTotalBot and AddBOTList
                    // read these counts later.
                    BugOnline.itemList[i].Num = item0.itemList[i].Count;
                }
                break;
            case 1:
                var item1 = new Level1ItemList();

                for (int i = 0; i < item1.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item1.itemList[i].Accuracy;
                    _item.AvoidArea = item1.itemList[i].AvoidArea;
                    _item.BugArea = item1.itemList[i].BugArea;
                    _item.BugType = item1.itemList[i].BugType;
                    _item.DodgeArea = item1.itemList[i].DodgeArea;
                    _item.DodgePersent = item1.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item1.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item1.itemList[i].numberFoodBug;
                    _item.SearchArea = item1.itemList[i].SearchArea;
                    _item.TypeName = item1.itemList[i].TypeName;
                    _item.FoodMultiply = item1.itemList[i].FoodMultiply;
                    _item.ExpDefault = item1.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item1.itemList[i].Count;
                }
                break;
            case 2:
                var item2 = new Level2ItemList();

                for (int i = 0; i < item2.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item2.itemList[i].Accuracy;
                    _item.AvoidArea = item2.itemList[i].AvoidArea;
                    _item.BugArea = item2.itemList[i].BugArea;
                    _item.BugType = item2.itemList[i].BugType;
                    _item.DodgeArea = item2.itemList[i].DodgeArea;
                    _item.DodgePersent = item2.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item2.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item2.itemList[i].numberFoodBug;
                    _item.SearchArea = item2.itemList[i].SearchArea;
                    _item.TypeName = item2.itemList[i].TypeName;
                    _item.FoodMultiply = item2.itemList[i].FoodMultiply;
                    _item.ExpDefault = item2.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item2.itemList[i].Count;
                }
                break;
            case 3:
                var item3 = new Level3ItemList();

                for (int i = 0; i < item3.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item3.itemList[i].Accuracy;
                    _item.AvoidArea = item3.itemList[i].AvoidArea;
                    _item.BugArea = item3.itemList[i].BugArea;
                    _item.BugType = item3.itemList[i].BugType;
                    _item.DodgeArea = item3.itemList[i].DodgeArea;
                    _item.DodgePersent = item3.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item3.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item3.itemList[i].numberFoodBug;
                    _item.SearchArea = item3.itemList[i].SearchArea;
                    _item.TypeName = item3.itemList[i].TypeName;
                    _item.FoodMultiply = item3.itemList[i].FoodMultiply;
                    _item.ExpDefault = item3.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item3.itemList[i].Count;
                }
                break;
            case 4:
                var item4 = new Level4ItemList();

                for (int i = 0; i < item4.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item4.itemList[i].Accuracy;
                    _item.AvoidArea = item4.itemList[i].AvoidArea;
                    _item.BugArea = item4.itemList[i].BugArea;
                    _item.BugType = item4.itemList[i].BugType;
                    _item.DodgeArea = item4.itemList[i].DodgeArea;
                    _item.DodgePersent = item4.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item4.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item4.itemList[i].numberFoodBug;
                    _item.SearchArea = item4.itemList[i].SearchArea;
                    _item.TypeName = item4.itemList[i].TypeName;
                    _item.FoodMultiply = item4.itemList[i].FoodMultiply;
                    _item.ExpDefault = item4.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item4.itemList[i].Count;
                }
                break;
            case 5:
                var item5 = new Level5ItemList();

                for (int i = 0; i < item5.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item5.itemList[i].Accuracy;
                    _item.AvoidArea = item5.itemList[i].AvoidArea;
                    _item.BugArea = item5.itemList[i].BugArea;
                    _item.BugType = item5.itemList[i].BugType;
                    _item.DodgeArea = item5.itemList[i].DodgeArea;
                    _item.DodgePersent = item5.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item5.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item5.itemList[i].numberFoodBug;
                    _item.SearchArea = item5.itemList[i].SearchArea;
                    _item.TypeName = item5.itemList[i].TypeName;
                    _item.FoodMultiply = item5.itemList[i].FoodMultiply;
                    _item.ExpDefault = item5.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item5.itemList[i].Count;
                }
                break;
            case 6:
                var item6 = new Level6ItemList();

                for (int i = 0; i < item6.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item6.itemList[i].Accuracy;
                    _item.AvoidArea = item6.itemList[i].AvoidArea;
                    _item.BugArea = item6.itemList[i].BugArea;
                    _item.BugType = item6.itemList[i].BugType;
                    _item.DodgeArea = item6.itemList[i].DodgeArea;
                    _item.DodgePersent = item6.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item6.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item6.itemList[i].numberFoodBug;
                    _item.SearchArea = item6.itemList[i].SearchArea;
                    _item.TypeName = item6.itemList[i].TypeName;
                    _item.FoodMultiply = item6.itemList[i].FoodMultiply;
                    _item.ExpDefault = item6.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item6.itemList[i].Count;
                }
                break;
            case 7:
                var item7 = new Level7ItemList();

                for (int i = 0; i < item7.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item7.itemList[i].Accuracy;
                    _item.AvoidArea = item7.itemList[i].AvoidArea;
                    _item.BugArea = item7.itemList[i].BugArea;
                    _item.BugType = item7.itemList[i].BugType;
                    _item.DodgeArea = item7.itemList[i].DodgeArea;
                    _item.DodgePersent = item7.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item7.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item7.itemList[i].numberFoodBug;
                    _item.SearchArea = item7.itemList[i].SearchArea;
                    _item.TypeName = item7.itemList[i].TypeName;
                    _item.FoodMultiply = item7.itemList[i].FoodMultiply;
                    _item.ExpDefault = item7.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item7.itemList[i].Count;
                }
                break;
            case 8:
                var item8 = new Level8ItemList();

                for (int i = 0; i < item8.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item8.itemList[i].Accuracy;
                    _item.AvoidArea = item8.itemList[i].AvoidArea;
                    _item.BugArea = item8.itemList[i].BugArea;
                    _item.BugType = item8.itemList[i].BugType;
                    _item.DodgeArea = item8.itemList[i].DodgeArea;
                    _item.DodgePersent = item8.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item8.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item8.itemList[i].numberFoodBug;
                    _item.SearchArea = item8.itemList[i].SearchArea;
                    _item.TypeName = item8.itemList[i].TypeName;
                    _item.FoodMultiply = item8.itemList[i].FoodMultiply;
                    _item.ExpDefault = item8.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item8.itemList[i].Count;
                }
                break;
            case 9:
                var item9 = new Level9ItemList();

                for (int i = 0; i < item9.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item9.itemList[i].Accuracy;
                    _item.AvoidArea = item9.itemList[i].AvoidArea;
                    _item.BugArea = item9.itemList[i].BugArea;
                    _item.BugType = item9.itemList[i].BugType;
                    _item.DodgeArea = item9.itemList[i].DodgeArea;
                    _item.DodgePersent = item9.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item9.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item9.itemList[i].numberFoodBug;
                    _item.SearchArea = item9.itemList[i].SearchArea;
                    _item.TypeName = item9.itemList[i].TypeName;
                    _item.FoodMultiply = item9.itemList[i].FoodMultiply;
                    _item.ExpDefault = item9.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item9.itemList[i].Count;
                }
                break;
            case 10:
                var item10 = new Level10ItemList();

                for (int i = 0; i < item10.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item10.itemList[i].Accuracy;
                    _item.AvoidArea = item10.itemList[i].AvoidArea;
                    _item.BugArea = item10.itemList[i].BugArea;
                    _item.BugType = item10.itemList[i].BugType;
                    _item.DodgeArea = item10.itemList[i].DodgeArea;
                    _item.DodgePersent = item10.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item10.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item10.itemList[i].numberFoodBug;
                    _item.SearchArea = item10.itemList[i].SearchArea;
                    _item.TypeName = item10.itemList[i].TypeName;
                    _item.FoodMultiply = item10.itemList[i].FoodMultiply;
                    _item.ExpDefault = item10.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item10.itemList[i].Count;
                }
                break;
            case 11:
                var item11 = new Level11ItemList();

                for (int i = 0; i < item11.itemList.Count; i++)
                {
                    _item = new BugAI();
                    _item.Accuracy = item11.itemList[i].Accuracy;
                    _item.AvoidArea = item11.itemList[i].AvoidArea;
                    _item.BugArea = item11.itemList[i].BugArea;
                    _item.BugType = item11.itemList[i].BugType;
                    _item.DodgeArea = item11.itemList[i].DodgeArea;
                    _item.DodgePersent = item11.itemList[i].DodgePersent;
                    _item.NomalFoodArea = item11.itemList[i].NomalFoodArea;
                    _item.numberFoodBug = item11.itemList[i].numberFoodBug;
                    _item.SearchArea = item11.itemList[i].SearchArea;
                    _item.TypeName = item11.itemList[i].TypeName;
                    _item.FoodMultiply = item11.itemList[i].FoodMultiply;
                    _item.ExpDefault = item11.itemList[i].ExpDefault;
                    BugAIDesign.itemList.Add(_item);
                    BugOnline.itemList[i].Num = item11.itemList[i].Count;
                }
                break;
        }
    }

    /// <summary>
    /// Sums the bots to spawn for the current mode. Online play adds every online Num, and offline
    /// play adds every offline Num. When QualitySettingManager reports online disabled, offline
    /// play instead uses the remote Get_Optimize_LimitBot with a floor of 10.
    /// </summary>
    public int GetTotalBot()
    {
        int count = 0;
        // The outer test only changes offline play; both of its branches treat online mode the
        // same way.
        if (!QualitySettingManager.Instance.IsDisableOnline())
        {
            if (PlayerController.Instance.isOnlineModeActive == true)
            {
                for (int i = 0; i < BugOnline.itemList.Count; i++)
                {
                    count = count + DesignHelper.ExcelToInt(BugOnline.itemList[i].Num);
                }
            }
            else
            {
                for (int i = 0; i < BugOffline.itemList.Count; i++)
                {
                    count = count + DesignHelper.ExcelToInt(BugOffline.itemList[i].Num);
                }
            }  
        }
        else
        {
            if (PlayerController.Instance.isOnlineModeActive == true)
            {
                for (int i = 0; i < BugOnline.itemList.Count; i++)
                {
                    count = count + DesignHelper.ExcelToInt(BugOnline.itemList[i].Num);
                }
            }
            else
            {
                // Example: a limit of 6 returns 10, and a limit of 15 returns 15.
                count = FirebaseRemoteController.Instance.Get_Optimize_LimitBot();
                if (FirebaseRemoteController.Instance.Get_Optimize_LimitBot() < 10)
                {
                    count = 10;
                }
                // Writes the count into offline entry 0, so if this runs before AddBOTList in
                // offline play, the whole count goes to bot type 1. The other offline entries are
                // untouched and are not part of the returned total.
                BugOffline.itemList[0].Num = count.ToString();
            }
        }
        



        return count;
    }

    /// <summary>
    /// Order matters: the rows must exist before SetMaxAI and SetMinAI fold them, and AddBOTList
    /// reads both the rows and the counts DesignLevelAI just wrote. In offline play without fake
    /// online, DesignLevelAI is skipped and BugAIDesign keeps whatever list it already holds.
    /// </summary>
    public void Init()
    {
        if (PlayerController.Instance._isFakeOnline || PlayerController.Instance.isOnlineModeActive == true)
        {
            DesignLevelAI();
        }

        // Resetting the list makes AddBOTList's bots start at index 0, which both the ListBotSplit
        // ranges and the indexPlayer values passed to InitBot rely on.
        _listPlayer = new List<PlayerCharacter>();

        // The template is activated so the bots cloned in AddBOTList come out active; AddBOTList
        // switches it off again at its end.
        PlayerModel.SetActive(true);
        SetMaxAI();
        SetMinAI();
        AddBOTList();
        InitListBotSplit();
    }

    public BugAIItemList GetBugAIItemList()
    {
        return BugAIDesign;
    }

    /// <summary>
    /// Folds every row of BugAIDesign into bugAIMax field by field, keeping the larger value, then
    /// parses the result into bugMaxModel. Values are compared as parsed floats, not as strings, so
    /// "10" beats "9".
    /// </summary>
    public void SetMaxAI()
    {
        // The seed is entry 5, the sixth row, so the list must hold at least six entries or this
        // index throws.
        bugAIMax = BugAIDesign.itemList[5];
        // Example: a seed SearchArea of "4" and rows with "3" and "5" leave "5". Each of the ten
        // compared fields is handled on its own, so the result can mix values from different rows,
        // and BugType and TypeName are not compared.
        for (int i = 0; i < BugAIDesign.itemList.Count; i++)
        {
            BugAI item = BugAIDesign.itemList[i];
            // InvariantCulture parses "0.5" with a dot on every device, whatever the system
            // locale. A field holding an empty or non-numeric string makes float.Parse throw a
            // FormatException.
            if (float.Parse(bugAIMax.SearchArea, CultureInfo.InvariantCulture) < float.Parse(item.SearchArea, CultureInfo.InvariantCulture))
                bugAIMax.SearchArea = item.SearchArea;

            if (float.Parse(bugAIMax.NomalFoodArea, CultureInfo.InvariantCulture) < float.Parse(item.NomalFoodArea, CultureInfo.InvariantCulture))
                bugAIMax.NomalFoodArea = item.NomalFoodArea;

            if (float.Parse(bugAIMax.BugArea, CultureInfo.InvariantCulture) < float.Parse(item.BugArea, CultureInfo.InvariantCulture))
                bugAIMax.BugArea = item.BugArea;

            if (float.Parse(bugAIMax.numberFoodBug, CultureInfo.InvariantCulture) < float.Parse(item.numberFoodBug, CultureInfo.InvariantCulture))
                bugAIMax.numberFoodBug = item.numberFoodBug;

            if (float.Parse(bugAIMax.Accuracy, CultureInfo.InvariantCulture) < float.Parse(item.Accuracy, CultureInfo.InvariantCulture))
                bugAIMax.Accuracy = item.Accuracy;

            if (float.Parse(bugAIMax.DodgePersent, CultureInfo.InvariantCulture) < float.Parse(item.DodgePersent, CultureInfo.InvariantCulture))
                bugAIMax.DodgePersent = item.DodgePersent;

            if (float.Parse(bugAIMax.DodgeArea, CultureInfo.InvariantCulture) < float.Parse(item.DodgeArea, CultureInfo.InvariantCulture))
                bugAIMax.DodgeArea = item.DodgeArea;

            if (float.Parse(bugAIMax.AvoidArea, CultureInfo.InvariantCulture) < float.Parse(item.AvoidArea, CultureInfo.InvariantCulture))
                bugAIMax.AvoidArea = item.AvoidArea;
            
            if (float.Parse(bugAIMax.FoodMultiply, CultureInfo.InvariantCulture) < float.Parse(item.FoodMultiply, CultureInfo.InvariantCulture))
                bugAIMax.FoodMultiply = item.FoodMultiply;

            if (float.Parse(bugAIMax.ExpDefault, CultureInfo.InvariantCulture) < float.Parse(item.ExpDefault, CultureInfo.InvariantCulture))
                bugAIMax.ExpDefault = item.ExpDefault;
        }
        
        // A new model is made on each call; NomalFoodArea and DodgePersent go through
        // DesignHelper.ExcelToInt, while the other fields stay floats.
        bugMaxModel = new BugAIModel();
        bugMaxModel.SearchArea = float.Parse(bugAIMax.SearchArea, CultureInfo.InvariantCulture);
        bugMaxModel.NomalFoodArea = DesignHelper.ExcelToInt(bugAIMax.NomalFoodArea);
        bugMaxModel.BugArea = float.Parse(bugAIMax.BugArea, CultureInfo.InvariantCulture);
        bugMaxModel.numberFoodBug = float.Parse(bugAIMax.numberFoodBug, CultureInfo.InvariantCulture);
        bugMaxModel.Accuracy = float.Parse(bugAIMax.Accuracy, CultureInfo.InvariantCulture);
        bugMaxModel.DodgePersent = DesignHelper.ExcelToInt(bugAIMax.DodgePersent);
        bugMaxModel.DodgeArea = float.Parse(bugAIMax.DodgeArea, CultureInfo.InvariantCulture);
        bugMaxModel.AvoidArea = float.Parse(bugAIMax.AvoidArea, CultureInfo.InvariantCulture);
        bugMaxModel.FoodMultiply = float.Parse(bugAIMax.FoodMultiply, CultureInfo.InvariantCulture);
        bugMaxModel.ExpDefault = float.Parse(bugAIMax.ExpDefault, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The same fold as SetMaxAI with the comparison flipped to keep the smaller value of each
    /// field, feeding bugMinModel. It seeds from entry 5 again through bugAIMax and skips index 5
    /// in the loop, since that row is the seed.
    /// </summary>
    public void SetMinAI()
    {
        bugAIMax = BugAIDesign.itemList[5];
        for (int i = 0; i < BugAIDesign.itemList.Count; i++)
        {
            if(i == 5)
                continue;
            BugAI item = BugAIDesign.itemList[i];
            if (float.Parse(bugAIMax.SearchArea, CultureInfo.InvariantCulture) > float.Parse(item.SearchArea, CultureInfo.InvariantCulture))
                bugAIMax.SearchArea = item.SearchArea;

            if (float.Parse(bugAIMax.NomalFoodArea, CultureInfo.InvariantCulture) > float.Parse(item.NomalFoodArea, CultureInfo.InvariantCulture))
                bugAIMax.NomalFoodArea = item.NomalFoodArea;

            if (float.Parse(bugAIMax.BugArea, CultureInfo.InvariantCulture) > float.Parse(item.BugArea, CultureInfo.InvariantCulture))
                bugAIMax.BugArea = item.BugArea;

            if (float.Parse(bugAIMax.numberFoodBug, CultureInfo.InvariantCulture) > float.Parse(item.numberFoodBug, CultureInfo.InvariantCulture))
                bugAIMax.numberFoodBug = item.numberFoodBug;

            if (float.Parse(bugAIMax.Accuracy, CultureInfo.InvariantCulture) > float.Parse(item.Accuracy, CultureInfo.InvariantCulture))
                bugAIMax.Accuracy = item.Accuracy;

            if (float.Parse(bugAIMax.DodgePersent, CultureInfo.InvariantCulture) > float.Parse(item.DodgePersent, CultureInfo.InvariantCulture))
                bugAIMax.DodgePersent = item.DodgePersent;

            if (float.Parse(bugAIMax.DodgeArea, CultureInfo.InvariantCulture) > float.Parse(item.DodgeArea, CultureInfo.InvariantCulture))
                bugAIMax.DodgeArea = item.DodgeArea;

            if (float.Parse(bugAIMax.AvoidArea, CultureInfo.InvariantCulture) > float.Parse(item.AvoidArea, CultureInfo.InvariantCulture))
                bugAIMax.AvoidArea = item.AvoidArea;
            
            if (float.Parse(bugAIMax.FoodMultiply, CultureInfo.InvariantCulture) > float.Parse(item.FoodMultiply, CultureInfo.InvariantCulture))
                bugAIMax.FoodMultiply = item.FoodMultiply;

            if (float.Parse(bugAIMax.ExpDefault, CultureInfo.InvariantCulture) > float.Parse(item.ExpDefault, CultureInfo.InvariantCulture))
                bugAIMax.ExpDefault = item.ExpDefault;
        }
        
        // Built field by field in the same way as bugMaxModel, so the two models share field types
        // and parsing rules.
        bugMinModel = new BugAIModel();
        bugMinModel.SearchArea = float.Parse(bugAIMax.SearchArea, CultureInfo.InvariantCulture);
        bugMinModel.NomalFoodArea = DesignHelper.ExcelToInt(bugAIMax.NomalFoodArea);
        bugMinModel.BugArea = float.Parse(bugAIMax.BugArea, CultureInfo.InvariantCulture);
        bugMinModel.numberFoodBug = float.Parse(bugAIMax.numberFoodBug, CultureInfo.InvariantCulture);
        bugMinModel.Accuracy = float.Parse(bugAIMax.Accuracy, CultureInfo.InvariantCulture);
        bugMinModel.DodgePersent = DesignHelper.ExcelToInt(bugAIMax.DodgePersent);
        bugMinModel.DodgeArea = float.Parse(bugAIMax.DodgeArea, CultureInfo.InvariantCulture);
        bugMinModel.AvoidArea = float.Parse(bugAIMax.AvoidArea, CultureInfo.InvariantCulture);
        bugMinModel.FoodMultiply = float.Parse(bugAIMax.FoodMultiply, CultureInfo.InvariantCulture);
        bugMinModel.ExpDefault = float.Parse(bugAIMax.ExpDefault, CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Adds one remote player: clones the template at a random X and Y with Z 0, initialises it
    /// with the given id, name, skin and flag, and appends it after the bots, where
    /// GetPlayerByUserId looks for it.
    /// </summary>
    public void AddPlayerBug(int userid, string userName, int bugSkinType, int bugSkinId, Vector3 positionBug, int flagId)
    {
        // The template is activated for the clone and deactivated at the end, so only the clones
        // stay visible.
        PlayerModel.SetActive(true);
        GameObject player = Instantiate(PlayerModel,
            new Vector3(UnityEngine.Random.Range(MaxRandomPlace, MinRandomPlace),
                UnityEngine.Random.Range(MaxRandomPlace, MinRandomPlace), 0),
            PlayerModel.transform.rotation);
        player.transform.GetComponent<PlayerCharacter>().InitPlayer(100, userid, userName, bugSkinType, bugSkinId, flagId);
        _listPlayer.Add(player.transform.GetComponent<PlayerCharacter>());
        player.SetActive(true);
        PlayerModel.SetActive(false);
    }

    /// <summary>
    /// Spawns the bots for six types: entries 0 to 5 in the design lists, passed to InitBot as type
    /// ids 1 to 6. Each block is identical apart from index. Per type, the count is the online Num,
    /// or the offline Num when online mode is off.
    /// </summary>
    public void AddBOTList()
    {
        // Running position across all six types; when _listPlayer starts empty, as Init ensures,
        // it equals the bot's index in _listPlayer.
        int indexPlayer = 0;

        //Id 1
        var index = 0;
        BugAI bugAI = BugAIDesign.itemList[index];
        Online EloBug = BugOnline.itemList[index];
        Offine EloBugOff = BugOffline.itemList[index];
        var count = DesignHelper.ExcelToInt(EloBug.Num);
        if (PlayerController.Instance.isOnlineModeActive == false)
        {
            count = DesignHelper.ExcelToInt(EloBugOff.Num);
        }

        for (int i = 0; i < count; i++)
        {
            // Each bot sits at local Z 15, with X and Y drawn by Random.Range between
            // MinRandomPlace and MaxRandomPlace.
            GameObject player = Instantiate(PlayerModel, Vector3.zero, PlayerModel.transform.rotation);
            player.transform.SetLocalPositionZ(15);
            player.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            // The type id is index + 1, so type id 1 maps to design row 0; indexPlayer gives the
            // bot its overall position.
            player.transform.GetComponent<PlayerCharacter>().InitBot(index + 1,indexPlayer);
            _listPlayer.Add(player.transform.GetComponent<PlayerCharacter>());
            indexPlayer++;
        }

        //Id 2
        index = 1;
        bugAI = BugAIDesign.itemList[index];
        EloBug = BugOnline.itemList[index];
        EloBugOff = BugOffline.itemList[index];
        count = DesignHelper.ExcelToInt(EloBug.Num);
        if (PlayerController.Instance.isOnlineModeActive == false)
        {
            count = DesignHelper.ExcelToInt(EloBugOff.Num);
        }

        for (int i = 0; i < count; i++)
        {
            GameObject player = Instantiate(PlayerModel, Vector3.zero, PlayerModel.transform.rotation);
            player.transform.SetLocalPositionZ(15);
            player.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.GetComponent<PlayerCharacter>().InitBot(index + 1,indexPlayer);
            _listPlayer.Add(player.transform.GetComponent<PlayerCharacter>());
            indexPlayer++;
        }

        //Id 3
        index = 2;
        bugAI = BugAIDesign.itemList[index];
        EloBug = BugOnline.itemList[index];
        EloBugOff = BugOffline.itemList[index];
        count = DesignHelper.ExcelToInt(EloBug.Num);
        if (PlayerController.Instance.isOnlineModeActive == false)
        {
            count = DesignHelper.ExcelToInt(EloBugOff.Num);
        }

        for (int i = 0; i < count; i++)
        {
            GameObject player = Instantiate(PlayerModel, Vector3.zero, PlayerModel.transform.rotation);
            player.transform.SetLocalPositionZ(15);
            player.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.GetComponent<PlayerCharacter>().InitBot(index + 1,indexPlayer);
            _listPlayer.Add(player.transform.GetComponent<PlayerCharacter>());
            indexPlayer++;
        }

        //Id 4
        index = 3;
        bugAI = BugAIDesign.itemList[index];
        EloBug = BugOnline.itemList[index];
        EloBugOff = BugOffline.itemList[index];
        count = DesignHelper.ExcelToInt(EloBug.Num);
        if (PlayerController.Instance.isOnlineModeActive == false)
        {
            count = DesignHelper.ExcelToInt(EloBugOff.Num);
        }

        for (int i = 0; i < count; i++)
        {
            GameObject player = Instantiate(PlayerModel, Vector3.zero, PlayerModel.transform.rotation);
            player.transform.SetLocalPositionZ(15);
            player.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.GetComponent<PlayerCharacter>().InitBot(index + 1,indexPlayer);
            _listPlayer.Add(player.transform.GetComponent<PlayerCharacter>());
            indexPlayer++;
        }

        //Id 5
        index = 4;
        bugAI = BugAIDesign.itemList[index];
        EloBug = BugOnline.itemList[index];
        EloBugOff = BugOffline.itemList[index];
        count = DesignHelper.ExcelToInt(EloBug.Num);
        if (PlayerController.Instance.isOnlineModeActive == false)
        {
            count = DesignHelper.ExcelToInt(EloBugOff.Num);
        }

        for (int i = 0; i < count; i++)
        {
            GameObject player = Instantiate(PlayerModel, Vector3.zero, PlayerModel.transform.rotation);
            player.transform.SetLocalPositionZ(15);
            player.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.GetComponent<PlayerCharacter>().InitBot(index + 1,indexPlayer);
            _listPlayer.Add(player.transform.GetComponent<PlayerCharacter>());
            indexPlayer++;
        }
    
    
        //Id 6
        index = 5;
        bugAI = BugAIDesign.itemList[index];
        EloBug = BugOnline.itemList[index];
        EloBugOff = BugOffline.itemList[index];
        count = DesignHelper.ExcelToInt(EloBug.Num);
        if (PlayerController.Instance.isOnlineModeActive == false)
        {
            count = DesignHelper.ExcelToInt(EloBugOff.Num);
        }

        for (int i = 0; i < count; i++)
        {
            GameObject player = Instantiate(PlayerModel, Vector3.zero, PlayerModel.transform.rotation);
            player.transform.SetLocalPositionZ(15);
            player.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            player.transform.GetComponent<PlayerCharacter>().InitBot(index + 1, indexPlayer);
            _listPlayer.Add(player.transform.GetComponent<PlayerCharacter>());
            indexPlayer++;
        }


        // In online or fake-online play, only the first count_Bot bots stay active: 20 by default,
        // or the remote Get_Optimize_LimitBot when online is disabled. Example: with 26 bots and a
        // cap of 20, positions 20 to 25 are deactivated but stay in _listPlayer, so indices do not
        // shift.
        if (PlayerController.Instance._isFakeOnline == true || PlayerController.Instance.isOnlineModeActive == true)
        {
            int count_Bot = 20;
            if (QualitySettingManager.Instance.IsDisableOnline())
            {
                count_Bot = FirebaseRemoteController.Instance.Get_Optimize_LimitBot();
            }
            
            for (int i = count_Bot; i < _listPlayer.Count; i++)
            {
                PlayerCharacter Bot = _listPlayer[i];
                Bot.DisActiveBOT();
            }
        }

        // Hides the template again once all bots are cloned.
        PlayerModel.SetActive(false);
    }  

    /// <summary>
    /// Updates each remaining remote player, then, if at least one is active, updates the bots of
    /// every area from 0 to 4 that is not listed in botRefArea.
    /// </summary>
    public void UpdatePlayer()
    {
        int activeCount = 0;
        // Every remote player after the bots: one who left keeps its entry (marked removed) while
        // the room's user list drops it, so the loop runs to the end of _listPlayer.
        for(int i = PlayerController.Instance.GetTotalBot();i< _listPlayer.Count;i++)
        {
            var player = _listPlayer[i];
            if (player!= null && player._isRemoved == false)
            {
                player.UpdatePlayer();
                activeCount++;
            }

                
        }

        // With no active remote player, this method updates no area bots at all.
        if(activeCount > 0)
        {
            // Only the first five areas are checked, covering indices 0 to 19 in ListBotSplit;
            // this loop does not visit areas 5 to 9.
            int areaList = 5;
            List<int> listActive = new List<int>();
            for (int b = 0; b < areaList; b++)
            {
                if (checkBotArea(b))
                {
                    listActive.Add(b);
                }
            }
            if (listActive.Count > 0)
            {
                for (int c = 0; c < listActive.Count; c++)
                {
                    UpdateBotArea(listActive[c]);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the area is absent from botRefArea, found by a linear scan. An empty
    /// botRefArea makes every area pass.
    /// </summary>
    public bool checkBotArea(int index)
    {
        foreach (int indexRef in MainCharacterController.Instance.botRefArea)
        {
            if (indexRef == index)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Calls UpdatePlayer on the bots in the area's half-open range, so area 2 covers indices 8 to
    /// 11. An area missing from ListBotSplit throws KeyNotFoundException, and a range past the end
    /// of _listPlayer throws ArgumentOutOfRangeException.
    /// </summary>
    public void UpdateBotArea(int index)
    {
        var min = ListBotSplit[index][0];
        var max = ListBotSplit[index][1];
        for (int i = min; i < max; i++)
        {
            _listPlayer[i].UpdatePlayer();
        }
    }

    /// <summary>
    /// Ten areas with [start, end) ranges. Areas 0 to 4 hold four bots each over indices 0 to 19,
    /// matching the default cap of 20 active bots in AddBOTList. The dictionary is rebuilt on each
    /// Init, so Add never meets a duplicate key.
    /// </summary>
    public void InitListBotSplit()
    {
        ListBotSplit = new Dictionary<int, int[]>();
        ListBotSplit.Add(0, new int[] { 0, 4 });
        ListBotSplit.Add(1, new int[] { 4, 8 });
        ListBotSplit.Add(2, new int[] { 8, 12 });
        ListBotSplit.Add(3, new int[] { 12, 16 });
        ListBotSplit.Add(4, new int[] { 16, 20 });
        ListBotSplit.Add(5, new int[] { 22, 26 });
        ListBotSplit.Add(6, new int[] { 26, 35 });
        ListBotSplit.Add(7, new int[] { 35, 40 });
        ListBotSplit.Add(8, new int[] { 40, 45 });
        ListBotSplit.Add(9, new int[] { 45, 50 });
    }

    /// <summary>
    /// Calls each bot's UpdateRefBOT. Offline or in fake online, every bot from index 0 up to
    /// PlayerController.Instance.GetTotalBot() is updated. In real online play, only bots in the
    /// areas listed in botRefArea are updated, which are the areas UpdatePlayer leaves out.
    /// </summary>
    public void UpdateBotRef()
    {
        if (PlayerController.Instance._isFakeOnline == true || PlayerController.Instance.isOnlineModeActive == false)
        {
            // The upper bound is re-read from PlayerController on every iteration.
            for (int i = 0; i < PlayerController.Instance.GetTotalBot(); i++)
            {

                _listPlayer[i].UpdateRefBOT();
            }
        }
        else
        {
            // Uses the same range rule as UpdateBotArea: each listed area covers [start, end) and
            // must exist in ListBotSplit.
            foreach (int indexRef in MainCharacterController.Instance.botRefArea)
            {
                var min = ListBotSplit[indexRef][0];
                var max = ListBotSplit[indexRef][1];
                for (int i = min; i < max; i++)
                {
                    _listPlayer[i].UpdateRefBOT();
                }
            }
        }

    }

    /// <summary>
    /// Levels up every bot in the areas listed in botRefArea, whatever the mode; an area listed
    /// twice is levelled up twice.
    /// </summary>
    public void UpLevelAllRefBot()
    {
        foreach (int indexRef in MainCharacterController.Instance.botRefArea)
        {
            var min = ListBotSplit[indexRef][0];
            var max = ListBotSplit[indexRef][1];
            for (int i = min; i < max; i++)
            {
                _listPlayer[i].UpLevelBOT();
            }
        }
    }
    /// <summary>
    /// Marks the player as dead and removed and deactivates it, but keeps it in _listPlayer so
    /// later indices stay valid; UpdatePlayer skips it through _isRemoved. An unknown id does
    /// nothing.
    /// </summary>
    public void RemovePlayerBug(int userID)
    {
        PlayerCharacter player = GetPlayerByUserId(userID);

        if (player != null)
        {
            player.YouDie = true;
            player._isRemoved = true;
            player.DisActiveBOT();
            Debug.Log("<====### Dis Active "+player.BugName);
        }
    }

    /// <summary>
    /// Direct index access with no bounds check; an out-of-range index throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public PlayerCharacter GetPlayer(int index)
    {
        return _listPlayer[index]; 
    }

    /// <summary>
    /// Searches only past the bots, starting at PlayerController.Instance.GetTotalBot(), and
    /// returns the first match; removed players still match. Returns null when there are no remote
    /// players or none has the id.
    /// </summary>
    public PlayerCharacter GetPlayerByUserId(int userId)
    {
        if (PlayerController.Instance.GetTotalBot() < _listPlayer.Count)
        {
            for (int i = PlayerController.Instance.GetTotalBot(); i < _listPlayer.Count; i++)
            {
                if (_listPlayer[i].BugUserID == userId)
                {
                    return _listPlayer[i];
                }
            }  
        }
        return null;
    }

    /// <summary>
    /// Destroys every player and every name TextMesh, then replaces both lists with empty ones. The
    /// null checks skip entries already destroyed, which Unity compares equal to null, and Destroy
    /// itself takes effect at the end of the frame.
    /// </summary>
    public void RemoveAllPlayer()
    {
        foreach (var _playerTestJoyStick in _listPlayer)
        {
            if(_playerTestJoyStick!= null)
            {
                Destroy(_playerTestJoyStick.gameObject);
            }
        }

        foreach (var _textMesh in NameBugManager.Instance._listText)
        {
            if (_textMesh != null)
            {
                Destroy(_textMesh.gameObject);
            }
        }

        // New lists rather than Clear, so any code still holding the old list references keeps
        // seeing the old entries.
        NameBugManager.Instance._listText = new List<TextMesh>();
        _listPlayer = new List<PlayerCharacter>();
    }

}
