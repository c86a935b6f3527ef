/*
 * Holds one player's or bot's per-session state in a DtoGameSessionUser behind get/set pairs and
 * converts it to and from a flat string-keyed dictionary. Positions pass through SetPosition and
 * SetJumpPosition, which cut x and y to two decimals and drop z, and the getters rebuild a Vector3
 * with z set to 0. ToDictionary writes a server-time marker map for "timestamp" instead of
 * TimeStamp. FromDictionary reads that key back as a number, so a map produced by ToDictionary
 * cannot be fed straight into FromDictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameSessionUser
{
    private DtoGameSessionUser mGameSessionUser;
    public double mCurrentTime;
    public GameSessionUser()
    {
        mGameSessionUser = new DtoGameSessionUser();
    }

    public string GetListUserIdKilled()
    {
        return mGameSessionUser.ListUserIdKilled;
    }
    public void SetListUserIdKilled(string listuseridkilled)
    {
        mGameSessionUser.ListUserIdKilled = listuseridkilled;
    }

    public int GetUserId()
    {
        return mGameSessionUser.UserId;
    }

    public void SetUserId(int userid)
    {
        mGameSessionUser.UserId = userid;
    }

    public int GetLocalUserId()
    {
        return mGameSessionUser.LocalUserId;
    }
    public void SetLocalUserId(int localUserid)
    {
        mGameSessionUser.LocalUserId = localUserid;
    }

    public int GetRoomId()
    {
        return mGameSessionUser.RoomId;
    }

    public void SetRoomId(int roomid)
    {
        mGameSessionUser.RoomId = roomid;
    }

    public string GetUserName()
    {
        return mGameSessionUser.UserName;
    }

    public void SetUserName(string username)
    {
        mGameSessionUser.UserName = username;
    }

    public double GetLastTimeChanged()
    {
        return mGameSessionUser.LastTimeChanged;
    }

    public void SetLastTimeChanged(double lastTimeChanged)
    {
        mGameSessionUser.LastTimeChanged = lastTimeChanged;
    }

    public double GetTimeStamp()
    {
        return mGameSessionUser.TimeStamp;
    }
    public void SetTimeStamp(double timestamp)
    {
        mGameSessionUser.TimeStamp = timestamp;
    }

    /// <summary>
    /// z is always 0 because only x and y are stored.
    /// </summary>
    public Vector3 GetPosition()
    {
        Vector3 position = new Vector3(mGameSessionUser.PosX, mGameSessionUser.PosY, 0f);
        return position;
    }

    /// <summary>
    /// Scales by 100, casts to int and divides back, which truncates toward zero: x = 1.239 gives
    /// 123.9, then 123, then 1.23, and x = -1.239 gives -1.23, not -1.24. Float rounding can shave
    /// one more hundredth, for example a product of 122.99999 becomes 122.
    /// </summary>
    public void SetPosition(Vector3 position)
    {
        var posx = (int)(position.x * 100f);
        var floatPosX = posx / 100f;
        var posy = (int)(position.y * 100f);
        var floatPosY = posy / 100f;
        mGameSessionUser.PosX = floatPosX;
        mGameSessionUser.PosY = floatPosY;
    }

    public bool GetIsJumped()
    {
        return mGameSessionUser.IsJumped;
    }

    public void SetIsJumped(bool isjumped)
    {
        mGameSessionUser.IsJumped = isjumped;
    }

    public Vector3 GetJumpPosition()
    {
        Vector3 position = new Vector3(mGameSessionUser.PosJumpX, mGameSessionUser.PosJumpY, 0f);
        return position;
    }

    /// <summary>
    /// Applies the same two-decimal truncation as SetPosition to the jump coordinates, and z is
    /// discarded.
    /// </summary>
    public void SetJumpPosition(Vector3 position)
    {
        var posx = (int)(position.x * 100f);
        var floatPosX = posx / 100f;
        var posy = (int)(position.y * 100f);
        var floatPosY = posy / 100f;
        mGameSessionUser.PosJumpX = floatPosX;
        mGameSessionUser.PosJumpY = floatPosY;
    }

    public float GetBugExp()
    {
        return mGameSessionUser.BugExp;
    }

    public void SetBugExp(float bugexp)
    {
        mGameSessionUser.BugExp = bugexp;
    }

    public bool GetYouDie()
    {
        return mGameSessionUser.YouDie;
    }

    public void SetYouDie(bool youdie)
    {
        mGameSessionUser.YouDie = youdie;
    }

    public string GetInfoBOTRef()
    {
        return mGameSessionUser.InfoBOTRef;
    }

    public void SetInfoBOTRef(string infobotref)
    {
        mGameSessionUser.InfoBOTRef = infobotref;
    }


    public bool GetImHost()
    {
        return mGameSessionUser.ImHost;
    }

    public void SetImHost(bool imhost)
    {
        mGameSessionUser.ImHost = imhost;
    }

    public int GetUserSkinId()
    {
        return mGameSessionUser.BugSkinId;
    }

    public void SetUserSkinId(int skinId)
    {
        mGameSessionUser.BugSkinId = skinId;
    }

    public string GetListBotRefArea()
    {
        return mGameSessionUser.ListBotRefArea;
    }

    public void SetListBotRefArea(string listbotrefarea)
    {
        mGameSessionUser.ListBotRefArea = listbotrefarea;
    }

    public float GetTimeOfRoom()
    {
        return mGameSessionUser.TimeOfRoom;
    }

    public void SetTimeOfRoom(float timeofroom)
    {
        mGameSessionUser.TimeOfRoom = timeofroom;
    }

    public int GetBugSkinType()
    {
        return mGameSessionUser.BugSkinType;
    }

    public void SetBugSkinType(int bugskintype)
    {
        mGameSessionUser.BugSkinType = bugskintype;
    }

    public int GetBugFlagId()
    {
        return mGameSessionUser.BugFlagId;
    }

    public void SetBugFlagId(int bugFlagId)
    {
        mGameSessionUser.BugFlagId = bugFlagId;
    }

    /// <summary>
    /// Builds a new map on every call. Keys are lower case, and "skinid" carries BugSkinId.
    /// </summary>
    public Dictionary<string, object> ToDictionary()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["userid"] = mGameSessionUser.UserId;
        data["roomid"] = mGameSessionUser.RoomId;
        data["username"] = mGameSessionUser.UserName;
        // A new marker map is created on each call in place of TimeStamp, so the outgoing map
        // never holds the local time stamp value.
        Dictionary<string, object> newtimestamp = new Dictionary<string, object>();
        newtimestamp[".sv"] = "timestamp";
        data["timestamp"] = newtimestamp;

        // Unlike timestamp, lasttimechanged is sent as the stored number.
        data["lasttimechanged"] = mGameSessionUser.LastTimeChanged;

        data["posx"] = mGameSessionUser.PosX;
        data["posy"] = mGameSessionUser.PosY;
        data["isjumped"] = mGameSessionUser.IsJumped;
        data["posjumpx"] = mGameSessionUser.PosJumpX;
        data["posjumpy"] = mGameSessionUser.PosJumpY;

        data["bugexp"] = mGameSessionUser.BugExp;
        data["youdie"] = mGameSessionUser.YouDie;
        data["infobotref"] = mGameSessionUser.InfoBOTRef;
        data["imhost"] = mGameSessionUser.ImHost;
        data["skinid"] = mGameSessionUser.BugSkinId;
        data["listbotrefarea"] = mGameSessionUser.ListBotRefArea;
        data["timeofroom"] = mGameSessionUser.TimeOfRoom;
        data["localuserid"] = mGameSessionUser.LocalUserId;
        data["bugskintype"] = mGameSessionUser.BugSkinType;
        data["bugflagid"] = mGameSessionUser.BugFlagId;
        data["listuseridkilled"] = mGameSessionUser.ListUserIdKilled;
        return data;
    }

    /// <summary>
    /// Overwrites every field from the map. Each key must be present or the indexer throws
    /// KeyNotFoundException, and a null value throws NullReferenceException at ToString. Numbers
    /// and booleans are parsed from their ToString text, so either a boxed value or its string form
    /// works, for example true or "True" for isjumped.
    /// </summary>
    public void FromDictionary(Dictionary<string, object> data)
    {
        mGameSessionUser.UserId = int.Parse(data["userid"].ToString());
        mGameSessionUser.RoomId = int.Parse(data["roomid"].ToString());
        mGameSessionUser.UserName = data["username"].ToString();
        // Needs a number here, because the marker map that ToDictionary writes would turn into its
        // type name and make double.Parse throw FormatException.
        mGameSessionUser.TimeStamp = double.Parse(data["timestamp"].ToString());
        mGameSessionUser.LastTimeChanged = double.Parse(data["lasttimechanged"].ToString());
        // Positions are taken as given, without the two-decimal truncation that the setters apply.
        mGameSessionUser.PosX = float.Parse(data["posx"].ToString());
        mGameSessionUser.PosY = float.Parse(data["posy"].ToString());
        mGameSessionUser.IsJumped = bool.Parse(data["isjumped"].ToString());
        mGameSessionUser.PosJumpX = float.Parse(data["posjumpx"].ToString());
        mGameSessionUser.PosJumpY = float.Parse(data["posjumpy"].ToString());

        // Like the other float and double reads, this uses the current culture, so "0.5" parses
        // only where the decimal separator is a point.
        mGameSessionUser.BugExp = float.Parse(data["bugexp"].ToString());
        mGameSessionUser.YouDie = bool.Parse(data["youdie"].ToString());
        mGameSessionUser.InfoBOTRef = data["infobotref"].ToString();
        mGameSessionUser.ImHost = bool.Parse(data["imhost"].ToString());
        mGameSessionUser.BugSkinId = int.Parse(data["skinid"].ToString());
        mGameSessionUser.ListBotRefArea = data["listbotrefarea"].ToString();
        mGameSessionUser.TimeOfRoom = float.Parse(data["timeofroom"].ToString());
        mGameSessionUser.LocalUserId = int.Parse(data["localuserid"].ToString());
        mGameSessionUser.BugSkinType = int.Parse(data["bugskintype"].ToString());
        mGameSessionUser.BugFlagId = int.Parse(data["bugflagid"].ToString());

        // This key is read last, so if an earlier parse throws, the fields set before it keep
        // their new values and the rest keep their old ones.
        mGameSessionUser.ListUserIdKilled = data["listuseridkilled"].ToString();
    }
}
