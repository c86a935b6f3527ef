/*
 * Spawns the bot bugs for a match and steps their movement, using per-type stat and count rows
 * held as strings. Init first fills the design rows. In online mode DesignLevelAI copies one of
 * twelve level tables into BugAIDesign, picked from the saved play count and remote limits. In
 * offline mode fresh default lists are built. Init then derives per-field maximum and minimum stat
 * models and clones BOTModel once per bot. The clones' BotCharacter components collect in
 * _listBot, which UpdateBOT steps and RemoveAllBot tears down.
 */
using System.Collections.Generic;
using UnityEngine;
using MEC;
using System.Globalization;

/// <summary>
/// A MonoBehaviour that owns the bot template, the design rows and the list of spawned bots; its
/// public methods expect Awake to have run so the containers exist.
/// </summary>
public class BOTManager : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each BOTManager that wakes, so with several in a scene only the last one to
    /// wake is reachable through it.
    /// </summary>
    public static BOTManager Instance;
    /// <summary>
    /// Template cloned for every bot; it must carry a BotCharacter component, since each clone's
    /// BotCharacter is fetched right after Instantiate. Clones copy its active state, so Init
    /// switches it on before spawning and the spawn methods switch it off when they finish.
    /// </summary>
    public GameObject BOTModel;

    /// <summary>
    /// Bounds for each spawned bot's random local X and local Y; Unity's float Random.Range can
    /// return either bound, and the same range on both axes scatters bots over a square.
    /// </summary>
    public float MaxRandomPlace;
    public float MinRandomPlace;

    public float MaxRandomExp;
    public float MinRandomExp;

    /// <summary>
    /// Stat rows indexed by bug type; AddBOTList reads rows 0 to 5, and SetMaxAI and SetMinAI seed
    /// from row 5, so at least six rows are needed.
    /// </summary>
    public BugAIItemList   BugAIDesign;
    /// <summary>
    /// Spawn counts per bug type for online and offline play, indexed like BugAIDesign; each Num is
    /// a string converted with DesignHelper.ExcelToInt when spawning.
    /// </summary>
    public OnlineItemList BugOnline;
    public OffineItemList BugOffline;

    /// <summary>
    /// Accumulator rows for the extreme searches. SetMinAI also accumulates into bugAIMax, so after
    /// Init runs, bugAIMax holds the per-field minimums.
    /// </summary>
    public BugAI bugAIMax;
    public BugAI bugAIMin;

    /// <summary>
    /// The attribute hides only bugMaxModel in the Inspector, while bugMinModel below stays
    /// visible; both hold the parsed numeric extremes and are rebuilt on every SetMaxAI or SetMinAI
    /// call.
    /// </summary>
    [HideInInspector]
    public BugAIModel    bugMaxModel;
    public BugAIModel    bugMinModel;


    public LevelUpItemList bugLevelUpItemList;

    /// <summary>
    /// Bots spawned since the last Init or RemoveAllBot, in spawn order, which for AddBOTList means
    /// grouped by design row 0 through 5.
    /// </summary>
    public List<BotCharacter> _listBot;
    /// <summary>
    /// Publishes this instance and gives every container a fresh object, so fields are non-null
    /// even before Init runs.
    /// </summary>
    void Awake()
    {
        Instance = this;
        _listBot = new List<BotCharacter>();
        BugAIDesign = new BugAIItemList();
        BugOnline = new OnlineItemList();
        BugOffline = new OffineItemList();
        bugLevelUpItemList = new LevelUpItemList();
    }

    /// <summary>
    /// Prepares the design rows and spawns a full set of bots, in a required order. The extreme
    /// searches need BugAIDesign filled, and AddBOTList needs BOTModel active so its clones are
    /// active. _listBot is replaced, not cleared, so bots from an earlier Init remain in the scene
    /// unless RemoveAllBot ran first.
    /// </summary>
    public void Init()
    {
        // Online play uses level-scaled rows. BugOnline and BugOffline keep their current objects,
        // and DesignLevelAI writes into BugOffline's counts.
        if (PlayerController.Instance.isOnlineModeActive)
        {
            DesignLevelAI();
        }
        else
        {
            // Offline play resets to freshly constructed lists, which drops any level rows left
            // from an earlier online Init.
            BugAIDesign = new BugAIItemList();
            BugOnline = new OnlineItemList();
            BugOffline = new OffineItemList();
        }
        _listBot = new List<BotCharacter>();

        // Turned on so the clones made in AddBOTList start active; AddBOTList turns the template
        // off again at its end.
        BOTModel.SetActive(true);

        // Both searches index row 5 and parse every row's fields, so BugAIDesign must already hold
        // six or more rows with numeric text.
        SetMaxAI();
        SetMinAI();

        AddBOTList();
    }

    /// <summary>
    /// Copies one level table into BugAIDesign, chosen by how many games the player has played. It
    /// also copies each row's Count into BugOffline at the same index. An index outside 0 to 11
    /// matches no case and leaves BugAIDesign.itemList empty.
    /// </summary>
    void DesignLevelAI()
    {
        // Starts empty so rows are appended at positions 0, 1, 2 in table order, which is the
        // order the spawn methods index by bug type.
        BugAIDesign.itemList = new List<BugAI>(); ;
        int countPlay = SaveGameManager.SaveDataGame.CountPlay;
        int indexPlay = -1;
        countPlay = SaveGameManager.SaveDataGame.CountPlay;
        // Integer division, so with CountPlay 7, LevelAI_Count 3 and LevelAI_Min 2 the index is 7
        // / 3 = 2 plus 2 = 4. A LevelAI_Count of zero throws DivideByZeroException.
        indexPlay = countPlay / FirebaseRemoteController.Instance.Get_LevelAI_Count() + FirebaseRemoteController.Instance.Get_LevelAI_Min();
        // Only an upper cap applies: with LevelAI_Max 3 the example index 4 becomes 3, while a
        // value below zero is left as it is.
        if (indexPlay > FirebaseRemoteController.Instance.Get_LevelAI_Max())
        {
            indexPlay = FirebaseRemoteController.Instance.Get_LevelAI_Max();
        }
        BugAI _ai = new BugAI();
        Debug.Log("Max : " + FirebaseRemoteController.Instance.Get_LevelAI_Max());
        Debug.Log("Min : " + FirebaseRemoteController.Instance.Get_LevelAI_Min());
        Debug.Log("countPlay : " + countPlay);
        Debug.Log("indexPlay : " + indexPlay);
        // Every case does the same field-by-field copy from a different LevelNItemList, so a new
        // level table needs its own case here.
        switch (indexPlay)
        {
            case 0:
                Level0ItemList level0ItemList = new Level0ItemList();
                for (int i = 0; i < level0ItemList.itemList.Count; i++)
                {
                    // A new BugAI for each row; the string fields are taken over as they are, and
                    // parsing happens only later in SetMaxAI and SetMinAI.
                    _ai = new BugAI();
                    _ai.Accuracy = level0ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level0ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level0ItemList.itemList[i].BugArea;
                    _ai.BugType = level0ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level0ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level0ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level0ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level0ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level0ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level0ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level0ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level0ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    // The offline count at the same index is overwritten with the table's Count,
                    // which needs BugOffline.itemList to have at least as many rows as the level
                    // table.
                    BugOffline.itemList[i].Num = level0ItemList.itemList[i].Count;
                }
                break;
            case 1:
                Level1ItemList level1ItemList = new Level1ItemList();
                for (int i = 0; i < level1ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level1ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level1ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level1ItemList.itemList[i].BugArea;
                    _ai.BugType = level1ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level1ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level1ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level1ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level1ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level1ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level1ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level1ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level1ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level1ItemList.itemList[i].Count;
                }
                break;
            case 2:
                Level2ItemList level2ItemList = new Level2ItemList();
                for (int i = 0; i < level2ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level2ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level2ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level2ItemList.itemList[i].BugArea;
                    _ai.BugType = level2ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level2ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level2ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level2ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level2ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level2ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level2ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level2ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level2ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level2ItemList.itemList[i].Count;
                }
                break;
            case 3:
                Level3ItemList level3ItemList = new Level3ItemList();
                for (int i = 0; i < level3ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level3ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level3ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level3ItemList.itemList[i].BugArea;
                    _ai.BugType = level3ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level3ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level3ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level3ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level3ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level3ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level3ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level3ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level3ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level3ItemList.itemList[i].Count;
                }
                break;
            case 4:
                Level4ItemList level4ItemList = new Level4ItemList();
                for (int i = 0; i < level4ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level4ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level4ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level4ItemList.itemList[i].BugArea;
                    _ai.BugType = level4ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level4ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level4ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level4ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level4ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level4ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level4ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level4ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level4ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level4ItemList.itemList[i].Count;
                }
                break;
            case 5:
                Level5ItemList level5ItemList = new Level5ItemList();
                for (int i = 0; i < level5ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level5ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level5ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level5ItemList.itemList[i].BugArea;
                    _ai.BugType = level5ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level5ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level5ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level5ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level5ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level5ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level5ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level5ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level5ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level5ItemList.itemList[i].Count;
                }
                break;
            case 6:
                Level6ItemList level6ItemList = new Level6ItemList();
                for (int i = 0; i < level6ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level6ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level6ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level6ItemList.itemList[i].BugArea;
                    _ai.BugType = level6ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level6ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level6ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level6ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level6ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level6ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level6ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level6ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level6ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level6ItemList.itemList[i].Count;
                }
                break;
            case 7:
                Level7ItemList level7ItemList = new Level7ItemList();
                for (int i = 0; i < level7ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level7ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level7ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level7ItemList.itemList[i].BugArea;
                    _ai.BugType = level7ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level7ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level7ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level7ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level7ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level7ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level7ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level7ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level7ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level7ItemList.itemList[i].Count;
                }
                break;
            case 8:
                Level8ItemList level8ItemList = new Level8ItemList();
                for (int i = 0; i < level8ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level8ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level8ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level8ItemList.itemList[i].BugArea;
                    _ai.BugType = level8ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level8ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level8ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level8ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level8ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level8ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level8ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level8ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level8ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level8ItemList.itemList[i].Count;
                }
                break;
            case 9:
                Level9ItemList level9ItemList = new Level9ItemList();
                for (int i = 0; i < level9ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level9ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level9ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level9ItemList.itemList[i].BugArea;
                    _ai.BugType = level9ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level9ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level9ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level9ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level9ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level9ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level9ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level9ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level9ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level9ItemList.itemList[i].Count;
                }
                break;
            case 10:
                Level10ItemList level10ItemList = new Level10ItemList();
                for (int i = 0; i < level10ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level10ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level10ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level10ItemList.itemList[i].BugArea;
                    _ai.BugType = level10ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level10ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level10ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level10ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level10ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level10ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level10ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level10ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level10ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level10ItemList.itemList[i].Count;
                }
                break;
            case 11:
                Level11ItemList level11ItemList = new Level11ItemList();
                for (int i = 0; i < level11ItemList.itemList.Count; i++)
                {
                    _ai = new BugAI();
                    _ai.Accuracy = level11ItemList.itemList[i].Accuracy;
                    _ai.AvoidArea = level11ItemList.itemList[i].AvoidArea;
                    _ai.BugArea = level11ItemList.itemList[i].BugArea;
                    _ai.BugType = level11ItemList.itemList[i].BugType;
                    _ai.DodgeArea = level11ItemList.itemList[i].DodgeArea;
                    _ai.DodgePersent = level11ItemList.itemList[i].DodgePersent;
                    _ai.NomalFoodArea = level11ItemList.itemList[i].NomalFoodArea;
                    _ai.numberFoodBug = level11ItemList.itemList[i].numberFoodBug;
                    _ai.SearchArea = level11ItemList.itemList[i].SearchArea;
                    _ai.TypeName = level11ItemList.itemList[i].TypeName;
                    _ai.FoodMultiply = level11ItemList.itemList[i].FoodMultiply;
                    _ai.ExpDefault = level11ItemList.itemList[i].ExpDefault;

                    BugAIDesign.itemList.Add(_ai);
                    BugOffline.itemList[i].Num = level11ItemList.itemList[i].Count;
                }
                break;
            // Any other index adds no rows.
            default:
                break;
        }
    }

    /// <summary>
    /// Builds a per-field maximum across all design rows, seeded from row 5. Each field is parsed
    /// as a float with the invariant culture, so "2.5" reads the same under any device locale. The
    /// comparison is numeric: between "9" and "12" the value "12" wins, where a text comparison
    /// would pick "9". Fields are compared independently, so the result can mix values from
    /// different rows.
    /// </summary>
    public void SetMaxAI()
    {
        // Fewer than six rows makes this indexer throw ArgumentOutOfRangeException.
        bugAIMax = BugAIDesign.itemList[5];
        // Row 5 is visited too; comparing it with itself never changes a field.
        for (int i = 0; i < BugAIDesign.itemList.Count; i++)
        {
            var c = BugAIDesign.itemList[i];
            // float.Parse throws on text that is not a number, which stops Init before any bot is
            // spawned.
            if (float.Parse(bugAIMax.SearchArea, CultureInfo.InvariantCulture) < float.Parse(c.SearchArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.SearchArea = c.SearchArea;
            }

            if (float.Parse(bugAIMax.NomalFoodArea, CultureInfo.InvariantCulture) < float.Parse(c.NomalFoodArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.NomalFoodArea = c.NomalFoodArea;
            }

            if (float.Parse(bugAIMax.BugArea, CultureInfo.InvariantCulture) < float.Parse(c.BugArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.BugArea = c.BugArea;
            }

            if (float.Parse(bugAIMax.numberFoodBug, CultureInfo.InvariantCulture) < float.Parse(c.numberFoodBug, CultureInfo.InvariantCulture))
            {
                bugAIMax.numberFoodBug = c.numberFoodBug;
            }

            if (float.Parse(bugAIMax.Accuracy, CultureInfo.InvariantCulture) < float.Parse(c.Accuracy, CultureInfo.InvariantCulture))
            {
                bugAIMax.Accuracy = c.Accuracy;
            }

            if (float.Parse(bugAIMax.DodgePersent, CultureInfo.InvariantCulture) < float.Parse(c.DodgePersent, CultureInfo.InvariantCulture))
            {
                bugAIMax.DodgePersent = c.DodgePersent;
            }

            if (float.Parse(bugAIMax.DodgeArea, CultureInfo.InvariantCulture) < float.Parse(c.DodgeArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.DodgeArea = c.DodgeArea;
            }

            if (float.Parse(bugAIMax.AvoidArea, CultureInfo.InvariantCulture) < float.Parse(c.AvoidArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.AvoidArea = c.AvoidArea;
            }

            if (float.Parse(bugAIMax.FoodMultiply, CultureInfo.InvariantCulture) < float.Parse(c.FoodMultiply, CultureInfo.InvariantCulture))
            {
                bugAIMax.FoodMultiply = c.FoodMultiply;
            }

            if (float.Parse(bugAIMax.ExpDefault, CultureInfo.InvariantCulture) < float.Parse(c.ExpDefault, CultureInfo.InvariantCulture))
            {
                bugAIMax.ExpDefault = c.ExpDefault;
            }
        }

        // Converts the winning strings into numbers: NomalFoodArea and DodgePersent go through
        // DesignHelper.ExcelToInt, and every other field through invariant-culture float.Parse.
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
    /// Mirrors SetMaxAI with &gt; in place of &lt;, keeping the smallest value of each field and
    /// storing the parsed result in bugMinModel. For example, Accuracy "0.8" in row 5 and "0.5" and
    /// "0.9" elsewhere ends as "0.5". bugAIMax serves as the accumulator here as well.
    /// </summary>
    public void SetMinAI()
    {
        bugAIMax = BugAIDesign.itemList[5];
        for (int i = 0; i < BugAIDesign.itemList.Count; i++)
        {
            // Row 5 is the seed, so it is skipped rather than compared with itself.
            if (i == 5)
            {
                continue;
            }
            var c = BugAIDesign.itemList[i];
            if (float.Parse(bugAIMax.SearchArea, CultureInfo.InvariantCulture) > float.Parse(c.SearchArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.SearchArea = c.SearchArea;
            }

            if (float.Parse(bugAIMax.NomalFoodArea, CultureInfo.InvariantCulture) > float.Parse(c.NomalFoodArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.NomalFoodArea = c.NomalFoodArea;
            }

            if (float.Parse(bugAIMax.BugArea, CultureInfo.InvariantCulture) > float.Parse(c.BugArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.BugArea = c.BugArea;
            }

            if (float.Parse(bugAIMax.numberFoodBug, CultureInfo.InvariantCulture) > float.Parse(c.numberFoodBug, CultureInfo.InvariantCulture))
            {
                bugAIMax.numberFoodBug = c.numberFoodBug;
            }

            if (float.Parse(bugAIMax.Accuracy, CultureInfo.InvariantCulture) > float.Parse(c.Accuracy, CultureInfo.InvariantCulture))
            {
                bugAIMax.Accuracy = c.Accuracy;
            }

            if (float.Parse(bugAIMax.DodgePersent, CultureInfo.InvariantCulture) > float.Parse(c.DodgePersent, CultureInfo.InvariantCulture))
            {
                bugAIMax.DodgePersent = c.DodgePersent;
            }

            if (float.Parse(bugAIMax.DodgeArea, CultureInfo.InvariantCulture) > float.Parse(c.DodgeArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.DodgeArea = c.DodgeArea;
            }

            if (float.Parse(bugAIMax.AvoidArea, CultureInfo.InvariantCulture) > float.Parse(c.AvoidArea, CultureInfo.InvariantCulture))
            {
                bugAIMax.AvoidArea = c.AvoidArea;
            }

            if (float.Parse(bugAIMax.FoodMultiply, CultureInfo.InvariantCulture) > float.Parse(c.FoodMultiply, CultureInfo.InvariantCulture))
            {
                bugAIMax.FoodMultiply = c.FoodMultiply;
            }

            if (float.Parse(bugAIMax.ExpDefault, CultureInfo.InvariantCulture) > float.Parse(c.ExpDefault, CultureInfo.InvariantCulture))
            {
                bugAIMax.ExpDefault = c.ExpDefault;
            }
        }

        // Same per-field conversions as the maximum model, so both models read their fields the
        // same way.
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
    /// Spawns GetTotalBot() bots, all from design row 5, in place of the mixed set AddBOTList
    /// builds. It appends to _listBot without clearing it. Clones copy BOTModel's active state, so
    /// BOTModel should be active when this runs; it is deactivated at the end.
    /// </summary>
    public void AddBOTFakeOnline()
    {
        // Row index 5; each bot gets the row index plus one, here 6, as its type.
        int bugType = 5;
        BugAI bugAI = BugAIDesign.itemList[bugType];
        Online bugOnline = BugOnline.itemList[bugType];
        Offine bugOfline = BugOffline.itemList[bugType];

        // A total of zero or less spawns nothing, because the loop body never runs.
        int Num = PlayerController.Instance.GetTotalBot();
        for (int i = 0; i < Num; i++)
        {
            // Spawned at the origin, then moved to local Z 15 with random local X and Y inside the
            // MinRandomPlace to MaxRandomPlace range.
            GameObject bot = Instantiate(BOTModel, Vector3.zero, BOTModel.transform.rotation);
            bot.transform.SetLocalPositionZ(15);
            bot.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            // Type 6 is below 99, so the BotCharacter drives its BOTKiller component.
            bot.transform.GetComponent<BotCharacter>().Init(bugType + 1);
            _listBot.Add(bot.transform.GetComponent<BotCharacter>());
        }
        Debug.Log("_listBot : " + _listBot.Count);
        BOTModel.SetActive(false);
    }
    /// <summary>
    /// Spawns bots for design rows 0 to 5 in order, giving each BotCharacter the row index plus
    /// one, so types run 1 to 6. Rows 0 to 4 use the online count in online mode and the offline
    /// count otherwise. In online mode, row 5 takes whatever remains of GetTotalBot(), so the total
    /// matches GetTotalBot() whenever rows 0 to 4 do not exceed it. In offline mode every row uses
    /// its own count.
    /// </summary>
    public void AddBOTList()
    {
        int total = 0;
        int bugType = 0;
        BugAI bugAI = BugAIDesign.itemList[bugType];
        Online bugOnline = BugOnline.itemList[bugType];
        Offine bugOfline = BugOffline.itemList[bugType];
        // Counts are strings converted with DesignHelper.ExcelToInt; the online value is read
        // first and replaced when offline.
        int bugOnlineNum = DesignHelper.ExcelToInt(bugOnline.Num);
        if (!PlayerController.Instance.isOnlineModeActive)
        {
            bugOnlineNum = DesignHelper.ExcelToInt(bugOfline.Num);
        }
        // Running sum of rows 0 to 4, used only to size row 5 in online mode.
        total += bugOnlineNum;
        for (int i = 0; i < bugOnlineNum; i++)
        {
            GameObject bot = Instantiate(BOTModel, Vector3.zero, BOTModel.transform.rotation);
            bot.transform.SetLocalPositionZ(15);
            bot.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.GetComponent<BotCharacter>().Init(bugType + 1);
            _listBot.Add(bot.transform.GetComponent<BotCharacter>());
        }

        // Rows 1 to 4 repeat the row 0 block with only bugType changed, so each spawns its own
        // count with type bugType + 1.
        bugType = 1;
        bugAI = BugAIDesign.itemList[bugType];
        bugOnline = BugOnline.itemList[bugType];
        bugOfline = BugOffline.itemList[bugType];
        bugOnlineNum = DesignHelper.ExcelToInt(bugOnline.Num);
        if (!PlayerController.Instance.isOnlineModeActive)
        {
            bugOnlineNum = DesignHelper.ExcelToInt(bugOfline.Num);
        }
        total += bugOnlineNum;
        for (int i = 0; i < bugOnlineNum; i++)
        {
            GameObject bot = Instantiate(BOTModel, Vector3.zero, BOTModel.transform.rotation);
            bot.transform.SetLocalPositionZ(15);
            bot.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.GetComponent<BotCharacter>().Init(bugType + 1);
            _listBot.Add(bot.transform.GetComponent<BotCharacter>());
        }

        bugType = 2;
        bugAI = BugAIDesign.itemList[bugType];
        bugOnline = BugOnline.itemList[bugType];
        bugOfline = BugOffline.itemList[bugType];
        bugOnlineNum = DesignHelper.ExcelToInt(bugOnline.Num);
        if (!PlayerController.Instance.isOnlineModeActive)
        {
            bugOnlineNum = DesignHelper.ExcelToInt(bugOfline.Num);
        }
        total += bugOnlineNum;
        for (int i = 0; i < bugOnlineNum; i++)
        {
            GameObject bot = Instantiate(BOTModel, Vector3.zero, BOTModel.transform.rotation);
            bot.transform.SetLocalPositionZ(15);
            bot.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.GetComponent<BotCharacter>().Init(bugType + 1);
            _listBot.Add(bot.transform.GetComponent<BotCharacter>());
        }

        bugType = 3;
        bugAI = BugAIDesign.itemList[bugType];
        bugOnline = BugOnline.itemList[bugType];
        bugOfline = BugOffline.itemList[bugType];
        bugOnlineNum = DesignHelper.ExcelToInt(bugOnline.Num);
        if (!PlayerController.Instance.isOnlineModeActive)
        {
            bugOnlineNum = DesignHelper.ExcelToInt(bugOfline.Num);
        }
        total += bugOnlineNum;
        for (int i = 0; i < bugOnlineNum; i++)
        {
            GameObject bot = Instantiate(BOTModel, Vector3.zero, BOTModel.transform.rotation);
            bot.transform.SetLocalPositionZ(15);
            bot.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.GetComponent<BotCharacter>().Init(bugType + 1);
            _listBot.Add(bot.transform.GetComponent<BotCharacter>());
        }

        bugType = 4;
        bugAI = BugAIDesign.itemList[bugType];
        bugOnline = BugOnline.itemList[bugType];
        bugOfline = BugOffline.itemList[bugType];
        bugOnlineNum = DesignHelper.ExcelToInt(bugOnline.Num);
        if (!PlayerController.Instance.isOnlineModeActive)
        {
            bugOnlineNum = DesignHelper.ExcelToInt(bugOfline.Num);
        }
        total += bugOnlineNum;
        for (int i = 0; i < bugOnlineNum; i++)
        {
            GameObject bot = Instantiate(BOTModel, Vector3.zero, BOTModel.transform.rotation);
            bot.transform.SetLocalPositionZ(15);
            bot.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.GetComponent<BotCharacter>().Init(bugType + 1);
            _listBot.Add(bot.transform.GetComponent<BotCharacter>());
        }

        // Row 5 is the filler type in online mode and reads no online count.
        bugType = 5;
        bugAI = BugAIDesign.itemList[bugType];
        bugOnline = BugOnline.itemList[bugType];
        bugOfline = BugOffline.itemList[bugType];
        if (!PlayerController.Instance.isOnlineModeActive)
        {
            bugOnlineNum = DesignHelper.ExcelToInt(bugOfline.Num);
        }
        else
        {
            // With GetTotalBot() 20 and rows 0 to 4 adding up to 11, this gives 9 bots of type 6.
            // If rows 0 to 4 add up to more than 20, the result is negative and the loop spawns
            // none of this type.
            bugOnlineNum = PlayerController.Instance.GetTotalBot() - total;
            Debug.Log("Random Bot : " + PlayerController.Instance.GetTotalBot());
            Debug.Log("Random Bot : " + bugOnlineNum);
        }
        for (int i = 0; i < bugOnlineNum; i++)
        {
            GameObject bot = Instantiate(BOTModel, Vector3.zero, BOTModel.transform.rotation);
            bot.transform.SetLocalPositionZ(15);
            bot.transform.SetLocalPositionX(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.SetLocalPositionY(Random.Range(MinRandomPlace, MaxRandomPlace));
            bot.transform.GetComponent<BotCharacter>().Init(bugType + 1);
            _listBot.Add(bot.transform.GetComponent<BotCharacter>());
        }
        Debug.Log("_listBot Offline : " + _listBot.Count);
        // The template is switched off now that cloning is done; Init switches it on again before
        // the next spawn.
        BOTModel.SetActive(false);
    }

    /// <summary>
    /// Steps the first GetTotalBot() entries of _listBot, in spawn order, through
    /// FixedUpdateObject, so the list needs at least that many entries.
    /// </summary>
    public void UpdateBOT()
    {
        for (int i = 0; i < PlayerController.Instance.GetTotalBot(); i++)
        {
            _listBot[i].FixedUpdateObject();
        }
    }

    /// <summary>
    /// Stops each bot's coroOnlive coroutine through MEC before destroying its GameObject, so the
    /// coroutine does not keep running for a destroyed bot. getKiller() is set for bots spawned by
    /// this class because their types 1 to 6 are below 99. The list is then swapped for an empty
    /// one.
    /// </summary>
    public void RemoveAllBot()
    {
        foreach(BotCharacter bot in _listBot)
        {
            Timing.KillCoroutines(bot.getKiller().coroOnlive);
            Destroy(bot.gameObject);
        }
        _listBot = new List<BotCharacter>();
    }
}
