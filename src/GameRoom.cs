/*
 * Holds room state in a DtoGameRoom behind get/set pairs and flattens part of it into a
 * string-keyed dictionary for writing out. The constructor builds one timestamp marker map, and
 * ToDictionary reuses it for both time fields, so the locally held start and change times are
 * never sent. UserList and BotList are kept in memory only, since ToDictionary leaves them out,
 * and there is no reverse conversion here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameRoom
{
    private DtoGameRoom mGameRoomData;
    /// <summary>
    /// Map {".sv": "timestamp"} that is sent in place of a numeric time; it is built once and
    /// shared by every ToDictionary call.
    /// </summary>
    private Dictionary<string, object> mTimestamp;
    public GameRoom()
    {
        mGameRoomData = new DtoGameRoom();
        mTimestamp = new Dictionary<string, object>();
        mTimestamp[".sv"] = "timestamp";
    }
    public List<GameSessionUser> GetUserList()
    {
        return mGameRoomData.UserList;
    }
    public void SetUserList(List<GameSessionUser> userList)
    {
        mGameRoomData.UserList = userList;
    }
    public List<GameSessionUser> GetBotList()
    {
        return mGameRoomData.BotList;
    }
    public void SetBotList(List<GameSessionUser> botList)
    {
        mGameRoomData.BotList = botList;
    }
    public string GetRoomBots()
    {
        return mGameRoomData.Bots;
    }
    public void SetRoomBots(string roomBots)
    {
        mGameRoomData.Bots = roomBots;
    }
    public string GetRoomUsers()
    {
        return mGameRoomData.Users;
    }
    public void SetRoomUsers(string roomUsers)
    {
        mGameRoomData.Users = roomUsers;
    }
    public int GetRoomStatus()
    {
        return mGameRoomData.RoomStatus;
    }
    public void SetRoomStatus(int roomStatus)
    {
        mGameRoomData.RoomStatus = roomStatus;
    }
    public int GetRoomId()
    {
        return mGameRoomData.RoomId;
    }
    public void SetRoomId(int id)
    {
        mGameRoomData.RoomId = id;
    }
    public int GetNumUser()
    {
        return mGameRoomData.NumUser;
    }
    public void SetNumUser(int num)
    {
        mGameRoomData.NumUser = num;
    }
    public double GetLastStartTime()
    {
        return mGameRoomData.LastStartTime;
    }
    public void SetLastStartTime(double lastStartTime)
    {
        mGameRoomData.LastStartTime = lastStartTime;
    }
    public double GetLastTimeChanged()
    {
        return mGameRoomData.LastTimeChanged;
    }
    public void SetLastTimeChanged(double lastTimeChanged)
    {
        mGameRoomData.LastTimeChanged = lastTimeChanged;
    }
    public string GetListBoomInfo()
    {
        return mGameRoomData.ListBoomInfo;
    }
    public void SetListBoomInfo(string boomInfo)
    {
        mGameRoomData.ListBoomInfo = boomInfo;
    }
    public string GetListBOTNameInfo()
    {
        return mGameRoomData.ListBotNameInfo;
    }
    public void SetListBOTNameInfo(string botnameinfo)
    {
        mGameRoomData.ListBotNameInfo = botnameinfo;
    }


    /// <summary>
    /// Builds a fresh dictionary on each call, but both time keys point at the same mTimestamp
    /// instance, so changing that map through one entry changes the other.
    /// </summary>
    public Dictionary<string, object> ToDictionary()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["roomid"] = mGameRoomData.RoomId;
        data["numuser"] = mGameRoomData.NumUser;
        data["laststarttime"] = mTimestamp;
        data["listboominfo"] = mGameRoomData.ListBoomInfo;
        // ListBotNameInfo is written under the key "listbugnameinfo", and anything reading the map
        // must use that key.
        data["listbugnameinfo"] = mGameRoomData.ListBotNameInfo;
        data["lasttimechanged"] = mTimestamp;
        data["roomstatus"] = mGameRoomData.RoomStatus;
        // Users and Bots are the string fields, not the GameSessionUser lists.
        data["Users"] = mGameRoomData.Users;
        data["Bots"] = mGameRoomData.Bots;
        return data;
    }
}
