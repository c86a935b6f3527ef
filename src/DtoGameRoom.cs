/*
 * A room record with plain get/set state, plus two random strings built when the room is created:
 * bomb positions and per-bot appearance codes. The constructor reads BoomManager.Instance and
 * PlayerController.Instance for its counts and ranges. Both singletons must therefore exist before
 * a room is created, and PlayerController's bot total must already be set. A missing instance
 * throws, and a bot total of 0 gives an empty bot string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class DtoGameRoom
{
    private int _room_id;
    private int _num_user;
    private Double _last_start_time;
    /// <summary>
    /// This is not set in the constructor, so it starts at 0 like any double field.
    /// </summary>
    private Double _last_time_changed;
    private List<GameSessionUser> mUserList;
    private List<GameSessionUser> mBotList;
    private string _listBoomInfo;
    private string _listBotNameInfo;
    private int _room_status;
    private string _users;
    private string _bots;

    /// <summary>
    /// Both info strings are drawn here, so every new room uses up random numbers and gets its own
    /// layout.
    /// </summary>
    public DtoGameRoom()
    {
        _room_id = -1;
        _num_user = 0;
        _last_start_time = 0;
        mUserList = new List<GameSessionUser>();
        mBotList = new List<GameSessionUser>();
        _listBoomInfo = ListInfoBoom();
        _listBotNameInfo = ListInfoBotName();
        _room_status = 0;
        _users = String.Empty;
        _bots = String.Empty;
    }

    public string Bots
    {
        get
        {
            return _bots;
        }
        set
        {
            _bots = value;
        }
    }
    public string Users
    {
        get
        {
            return _users;
        }
        set
        {
            _users = value;
        }
    }
    public int RoomStatus
    {
        get
        {
            return _room_status;
        }
        set
        {
            _room_status = value;
        }
    }
    /// <summary>
    /// The setter swaps the list reference, so code holding the previous list keeps seeing that
    /// list.
    /// </summary>
    public List<GameSessionUser> UserList
    {
        get
        {
            return mUserList;
        }
        set
        {
            mUserList = value;
        }
    }

    public List<GameSessionUser> BotList
    {
        get
        {
            return mBotList;
        }
        set
        {
            mBotList = value;
        }
    }

    public int RoomId
    {
        get { return _room_id; }
        set { _room_id = value; }
    }

    public int NumUser
    {
        get { return _num_user; }
        set { _num_user = value; }
    }

    public double LastStartTime
    {
        get { return _last_start_time; }
        set { _last_start_time = value; }
    }
    public double LastTimeChanged
    {
        get { return _last_time_changed; }
        set { _last_time_changed = value; }
    }

    public string ListBoomInfo
    {
        get
        {
            return _listBoomInfo;
        }

        set
        {
            _listBoomInfo = value;
        }
    }

    public string ListBotNameInfo
    {
        get
        {
            return _listBotNameInfo;
        }

        set
        {
            _listBotNameInfo = value;
        }
    }

    /// <summary>
    /// Semicolon-separated x;y pairs, one pair per bomb, with two decimals each. Example:
    /// "1.25;-3.40;". The number format is the invariant culture's, whatever the device's.
    /// </summary>
    public string ListInfoBoom()
    {
        string Infoboom = string.Empty;
        string sub = ";";
        string decimalOnly = "0.00";
        // The count comes from BoomManager, and a total of 0 leaves the result empty.
        for (int i = 0; i < BoomManager.Instance._totalBoom; i++)
        {
            // Unity's float Random.Range can return either bound.
            float numberRandomSine = UnityEngine.Random.Range(BoomManager.Instance.MinRandomPlace, BoomManager.Instance.MaxRandomPlace);
            float numberRandomCosine = UnityEngine.Random.Range(BoomManager.Instance.MinRandomPlace, BoomManager.Instance.MaxRandomPlace);
            Vector2 rPos = new Vector2(numberRandomSine, numberRandomCosine);
            float x = rPos.x;
            float y = rPos.y;
            // Every value, y included, is followed by ";". Two bombs give four values and a
            // trailing separator, e.g. "0.50;1.00;-2.25;3.10;".
            Infoboom += x.ToString(decimalOnly, CultureInfo.InvariantCulture) + sub + y.ToString(decimalOnly, CultureInfo.InvariantCulture) + sub;
        }
        return Infoboom;
    }

    /// <summary>
    /// Emits type;color;score;flag; for each bot, e.g. "4;7;153;88;", for as many bots as
    /// PlayerController's current total. Integer Random.Range excludes its upper bound, so before
    /// the overrides below type is 0–3, score 1–199 and flag 0–194.
    /// </summary>
    public string ListInfoBotName()
    {
        string InfoNameBot = string.Empty;
        string sub = ";";
        for (int i = 0; i < PlayerController.Instance.GetTotalBot(); i++)
        {
            int baseType = UnityEngine.Random.Range(0, 4);
            int baseColor = UnityEngine.Random.Range(1, 20);
            int baseScore = UnityEngine.Random.Range(1, 200);
            int baseFlagId = UnityEngine.Random.Range(0, 195);
            // Index 0 and every multiple of 10 become type 4, and other multiples of 9 become type
            // 3. With 20 bots, i=0 and i=10 give 4 while i=9 and i=18 give 3. i=90 is type 4
            // because the %10 test runs first.
            if (i % 10 == 0)
                baseType = 4;
            else if (i % 9 == 0)
                baseType = 3;
            // Every possible type has a case, so the color always comes from that rarity's skin
            // list. It is drawn from 1 up to but not including the list's count, so index 0 is
            // never picked.
            switch (baseType)
            {
                case 0:
                    baseColor = UnityEngine.Random.Range(1, SkinManager.Instance.GetBug_CommonItemList().itemList.Count);
                    break;
                case 1:
                    baseColor = UnityEngine.Random.Range(1, SkinManager.Instance.GetBug_UncommonItemList().itemList.Count);
                    break;
                case 2:
                    baseColor = UnityEngine.Random.Range(1, SkinManager.Instance.GetBug_RareItemList().itemList.Count);
                    break;
                case 3:
                    baseColor = UnityEngine.Random.Range(1, SkinManager.Instance.GetBug_EpicItemList().itemList.Count);
                    break;
                case 4:
                    baseColor = UnityEngine.Random.Range(1, SkinManager.Instance.GetBug_LegendaryItemList().itemList.Count);
                    break;
            }
            InfoNameBot += baseType.ToString() + sub + baseColor.ToString() + sub + baseScore.ToString() + sub + baseFlagId.ToString() + sub;
        }
        return InfoNameBot;
    }
}
