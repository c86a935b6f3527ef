/*
 * Drives room-based multiplayer on the Firebase Realtime Database as a singleton MonoBehaviour.
 * Awake reads the timing limits and database paths from FirebaseRemoteController, binds the root
 * reference, writes the server timestamp and reads it back; that read also splits the room path
 * into mRoomPath and mWeekPath, and almost every read or write is built under those two.
 * Matchmaking runs a polled state machine in coroutines: it waits for the timestamp round trip,
 * then subscribes to the room list and picks a room to join, refresh or create. Later calls read
 * and write users, bots, scores and room fields under that room, reporting back through
 * mCurrentMultiplayerCheck, which the start methods set and the stop-listening methods clear.
 * Async continuations set flags and state that the coroutines poll.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Unity.Editor;
using Firebase;
using System.Linq;

public class FirebaseManager : MonoBehaviour
{
    #region --Field--
    /// <summary>
    /// Set in Awake, so the last FirebaseManager to wake is the one GetInstance and StopFindMatch
    /// use.
    /// </summary>
    public static FirebaseManager Instance = null;

    /// <summary>
    /// Stepped by the coroutines and also by the async continuation of SetServerTime, which moves
    /// it to SET_SV_TIME or INVALID once the timestamp write finishes.
    /// </summary>
    public FirebaseManager.FirebaseState mState;

    /// <summary>
    /// Guards SetServerTime so the timestamp is written once per handshake; the coroutines clear it
    /// before each new attempt.
    /// </summary>
    private bool mIsSetServerTimeDone;
    /// <summary>
    /// Set by GetServerTime once the timestamp is read and the paths are split;
    /// StartFindMatchUpdateCoro waits on it before subscribing.
    /// </summary>
    private bool mIsGetServerTimeDone;
    private bool mIsFindMatchDone;

    /// <summary>
    /// Server time in milliseconds since the epoch, read once per GetServerTime. Room ages are
    /// computed as mServerTime minus a room's laststarttime, so they share its millisecond unit and
    /// do not advance until the next read.
    /// </summary>
    public double mServerTime;

    /// <summary>
    /// Taken from remote config in Init and bound to the default app by SetUpRealtimeDatabase.
    /// </summary>
    private string mDatabaseUrl;

    /// <summary>
    /// Becomes true only after the first completed timestamp write, and stays true afterwards.
    /// </summary>
    public bool mIsInit;

    /// <summary>
    /// Child key names used in room paths; GAME_USERS and GAME_BOTS hold per-room user and bot
    /// nodes, TIME_STAMP is both the root timestamp node and a per-room field.
    /// </summary>
    public readonly string GAME_SCORE = "GameScore";
    public readonly string TIME_STAMP = "timestamp";
    public readonly string GAME_USERS = "Users";
    public readonly string GAME_BOTS = "Bots";
    public readonly string USER_ID = "userid";
    /// <summary>
    /// Room ages in milliseconds; Init replaces the first three with remote-config seconds times
    /// 1000. A room at least TIME_RESET_ROOM old is treated as unused and reused or deleted.
    /// </summary>
    private int TIME_RESET_ROOM = 240000;
    /// <summary>
    /// Upper age bound for joining: a room can be joined only while younger than this.
    /// </summary>
    private int TIME_JOIN_ROOM = 60000;
    /// <summary>
    /// Lower age bound for joining in the first matchmaking pass; a room younger than this is
    /// skipped there.
    /// </summary>
    private float TIME_LIMIT_JOIN_ROOM = 3000; 
    private int TIME_DELETE_EX_ROOM = 5000;
    /// <summary>
    /// Lag in milliseconds after which another user is dropped: ProcessUserListData queues a user
    /// whose timestamp is more than 8000 behind the local user's.
    /// </summary>
    private int TIME_KICK_ROOM = 8000;
    /// <summary>
    /// A room is joinable only while its numuser is below this, so at most 4 others are present
    /// when joining.
    /// </summary>
    private int mMaxUser = 5;

    /// <summary>
    /// Receiver of all results and callbacks; StartFindMatch, StartFindMatchUpdate and
    /// StartListeningRoomChange set it, and StopListeningRoomChange, StopListeningUserListChanged
    /// and StopListeningBotListChanged set it to null.
    /// </summary>
    private MultiplayerGame mCurrentMultiplayerCheck;
    /// <summary>
    /// The caller's own list, stored by reference; ProcessUserListData updates entries in place and
    /// appends users seen for the first time, and OnBotListChanged searches it.
    /// </summary>
    public List<GameSessionUser> mCurrentUserListCheck;
    /// <summary>
    /// Users to drop after one user-list pass; created in Init and cleared at the start of each
    /// completed user or room read.
    /// </summary>
    private List<GameSessionUser> mCurrentUserListRemove;

    private List<GameSessionUser> mCurrentUserListHostFood;
    private List<GameSessionUser> mCurrentUserListHostBot;
    private List<GameSessionUser> mCurrentUserListHostBoth;
    private List<GameSessionUser> mCurrentUserListNoHost;

    /// <summary>
    /// The caller's bot list, stored by reference; OnBotListChanged appends bots it has not seen.
    /// </summary>
    private List<GameSessionUser> mCurrentBotListCheck;

    private GameRoom mCurrentCreateRoom;

    /// <summary>
    /// Both stay empty until GetServerTime splits the real room path; IsFirebaseAvailable and every
    /// database path depend on them.
    /// </summary>
    private string mWeekPath = string.Empty;
    private string mRoomPath = string.Empty;

    /// <summary>
    /// Test and real room paths from remote config; only the real path is split into mRoomPath and
    /// mWeekPath.
    /// </summary>
    private string mRomm_Test_Path = string.Empty;
    private string mRoom_Real_Path = string.Empty;
    private string mRoof_URL = string.Empty;
    /// <summary>
    /// Seconds GetScoreList may go without a completed score read before it stops the game; the
    /// working value counts down and is reset to the default.
    /// </summary>
    private float TimeOutGameScoreDefault = 5;
    private float TimeOutGameScore = 5;
    /// <summary>
    /// Root reference; SetUpRealtimeDatabase sets it, so Init must run before SetServerTime or any
    /// write below.
    /// </summary>
    private DatabaseReference mDataBaseReference;
    private FirebaseAuth mFirebaseAuth;
    private FirebaseUser mFirebaseUser;

    /// <summary>
    /// FirebaseUpdate starts its coroutine only while this is null; GetServerTime stops the
    /// coroutine once paths are known.
    /// </summary>
    private Coroutine FirebaseInitCore;
    /// <summary>
    /// Kept so StopFindMatch can stop the matchmaking coroutine.
    /// </summary>
    private Coroutine FirebaseFindMatchCore;
    private Query mFindMatchQuery;

    /// <summary>
    /// Matchmaking outcome read by CreateRoom: 0 joins roomActive, 1 refreshes roomActive, 2
    /// creates a new room.
    /// </summary>
    private int checkRoomActive = 2;
    /// <summary>
    /// Room chosen by OnFindMatchRoomsChanged and passed on by CreateRoom; rebuilt on each
    /// processed room list.
    /// </summary>
    public GameRoom roomActive;

    #endregion

    #region -- MonoBehaviour --
    // Use this for initialization
    void Awake()
    {
        // Instance is set first so other objects can reach the manager while the handshake below
        // is still running.
        Instance = this;
        // Init binds mDataBaseReference, which SetServerTime needs; swapping these calls would
        // make the write run on a null reference.
        Init();
        SetServerTime();
        // Started right away without waiting for the write, so it reads whatever /timestamp holds
        // at that moment, which can be a value from an earlier write.
        GetServerTime();
    }

    public static FirebaseManager GetInstance()
    {
        return Instance;
    }
    #endregion

    #region -- Public Method --

    public bool IsFirebaseAvailable()
    {
        // Both parts must be longer than one character; before GetServerTime succeeds both are
        // empty and this is false.
        return mRoomPath.Length > 1 && mWeekPath.Length > 1;
    }

    public void Init()
    {
        // Remote values are in seconds and room ages in milliseconds, so each is scaled by 1000;
        // for example 240 seconds becomes 240000.
        TIME_RESET_ROOM = FirebaseRemoteController.Instance.Get_Match_Refresh_Seconds()*1000;
        TIME_JOIN_ROOM = FirebaseRemoteController.Instance.Get_Match_Join_Seconds()*1000;
        TIME_LIMIT_JOIN_ROOM = FirebaseRemoteController.Instance.Get_Time_Limit_Join_Room()*1000;

        // Starts the handshake state that the coroutines step from.
        mState = FirebaseState.INIT;
        mDatabaseUrl = FirebaseRemoteController.Instance.GetROOF_URL();
        mRomm_Test_Path = FirebaseRemoteController.Instance.GetROOM_TEST_PATH();
        mRoom_Real_Path = FirebaseRemoteController.Instance.GetROOM_REAL_PATH();
        // Created here, so GetUserList and GetRoomData depend on Init having run before they clear
        // it.
        mCurrentUserListRemove = new List<GameSessionUser>();
        SetUpRealtimeDatabase();
    }

    public bool IsReady()
    {
        return mState == FirebaseState.RUNNING;
    }

    public bool IsInit()
    {
        return mIsInit;
    }

    public string GetDataBaseUrl()
    {
        return mDatabaseUrl;
    }

    public void SetServerTime()
    {
        // Returns at once if a write already completed in this handshake; the coroutines clear the
        // flag before calling.
        if (mIsSetServerTimeDone == true)
            return;

        // ServerValue.Timestamp is a placeholder the server replaces with its own time in
        // milliseconds, so /timestamp ends up holding server time rather than device time.
        mDataBaseReference.Child(TIME_STAMP).SetValueAsync(ServerValue.Timestamp).ContinueWith(task =>
        {
            // On success the continuation moves state to SET_SV_TIME, which both coroutines wait
            // for before reading the value back.
            if (task.IsCompleted)
            {
                mIsSetServerTimeDone = true;
                mIsInit = true;
                mState = FirebaseState.SET_SV_TIME;
            }
            else
            {
                mState = FirebaseState.INVALID;
                mIsSetServerTimeDone = true;
            }
        });
    }

    public void GetServerTime()
    {
        // Reads the /timestamp node written by SetServerTime; this and the other
        // FirebaseDatabase.DefaultInstance reads share the root used by mDataBaseReference.
        FirebaseDatabase.DefaultInstance
          .GetReference(TIME_STAMP)
          .GetValueAsync().ContinueWith(taskget =>
          {
              if (taskget.IsFaulted)
              {
              }
              else if (taskget.IsCompleted)
              {
                  DataSnapshot snapshot = taskget.Result;
                  if (snapshot != null)
                  {
                      // Server time in milliseconds, parsed from the snapshot's text.
                      mServerTime = double.Parse(snapshot.Value.ToString());
                      // The real room path must hold at least one '/'; for example "rooms/w1"
                      // gives mRoomPath "rooms" and mWeekPath "w1", and parts after a second '/'
                      // are dropped.
                      string[] s = mRoom_Real_Path.Split('/');
                      mRoomPath = s[0];
                      mWeekPath = s[1];
                      // Signals StartFindMatchUpdateCoro, and stops the FirebaseUpdate coroutine
                      // since the handshake has finished.
                      mIsGetServerTimeDone = true;
                      if (FirebaseInitCore != null)
                          StopCoroutine(FirebaseInitCore);
                  }
              }
          });
    }

    public void FirebaseUpdate()
    {
        // Starts the coroutine at most once while the handle is set; later calls do nothing.
        if (FirebaseInitCore == null)
            FirebaseInitCore = StartCoroutine(FirebaseUpdateCoro());
    }

    public IEnumerator FirebaseUpdateCoro()
    {
        // Polls five times at one-second steps, so the handshake gets about five seconds. It has
        // no GET_SV_TIME case, so it only writes and reads the timestamp and never subscribes to
        // rooms.
        for (int i = 0; i < 5; i++)
        {
            switch (mState)
            {
                case FirebaseState.INIT:
                    // The flag is cleared and state set to RUNNING before the write, so the next
                    // pass waits in RUNNING until the continuation sets SET_SV_TIME.
                    mIsSetServerTimeDone = false;
                    mState = FirebaseState.RUNNING;
                    SetServerTime();
                    break;
                case FirebaseState.SET_SV_TIME:
                    // Moves on only after the write continuation has run; otherwise the next pass
                    // checks again.
                    if (mIsSetServerTimeDone)
                    {
                        mIsGetServerTimeDone = false;
                        GetServerTime();
                        mState = FirebaseState.GET_SV_TIME;
                    }
                    break;
                case FirebaseState.RUNNING:
                    break;
            }

            yield return new WaitForSeconds(1f);
        }
    }

    public void StartFindMatchUpdate()
    {
        // Restarts matchmaking from INIT: targets MultiplayerGame.Instance, clears the fake-online
        // flag on PlayerController and sets isOnFindMatch so the first room-list callback is
        // processed.
        Debug.Log("Call StartFindMatchUpdate");
        mCurrentMultiplayerCheck = MultiplayerGame.Instance;
        PlayerController.Instance._isFakeOnline = false;
        MultiplayerGame.Instance.isOnFindMatch = true;
        mIsSetServerTimeDone = false;
        mState = FirebaseState.INIT;
        // The handle lets StopFindMatch stop this coroutine.
        FirebaseFindMatchCore = StartCoroutine(StartFindMatchUpdateCoro());
    }

    public IEnumerator StartFindMatchUpdateCoro()
    {
        // Five ticks 0.5 seconds apart. Subscribing needs three: write the timestamp, read it,
        // then subscribe, so the write and read each get about one spare tick. If they are slower,
        // the loop ends without subscribing.
        for (int i = 0; i < 5; i++)
        {
            // The wait comes before each step, so the first step runs half a second after the
            // start.
            yield return new WaitForSeconds(0.5f);

            switch (mState)
            {
                case FirebaseState.INIT:
                    // State goes to RUNNING while the write is pending; the SetServerTime
                    // continuation moves it to SET_SV_TIME.
                    mIsSetServerTimeDone = false;
                    mState = FirebaseState.RUNNING;
                    SetServerTime();
                    break;
                case FirebaseState.SET_SV_TIME:
                    if (mIsSetServerTimeDone)
                    {
                        mIsGetServerTimeDone = false;
                        GetServerTime();
                        mState = FirebaseState.GET_SV_TIME;
                    }
                    break;
                case FirebaseState.GET_SV_TIME:
                    // Subscribes only once the paths have been split, since the query below is
                    // built from them.
                    if (mIsGetServerTimeDone)
                    {
                        Debug.Log(String.Format("<^_^> StartFindMatchUpdateCoro call : OnFindMatchRoomsChanged" + mIsGetServerTimeDone));
                        // isOnFindMatch is set again because OnFindMatchRoomsChanged clears it on
                        // each processed callback.
                        mIsFindMatchDone = false;
                        MultiplayerGame.Instance.isOnFindMatch = true;
                        // Subscribes to the first MaxRoom rooms under the room path and week path.
                        // The handler fires once right away with the current data, and again on
                        // every later change.
                        // The query is kept, as StopFindMatch detaches the handler from it.
                        mFindMatchQuery = FirebaseDatabase.DefaultInstance.
                            GetReference(mRoomPath).
                            Child(mWeekPath).
                            LimitToFirst(mCurrentMultiplayerCheck.MaxRoom);
                        mFindMatchQuery.ValueChanged += OnFindMatchRoomsChanged;

                        // RUNNING ends the state machine, so the remaining ticks do nothing.
                        mState = FirebaseState.RUNNING;
                    }
                    break;
                case FirebaseState.RUNNING:
                    break;
            }
        }
    }

    public void FindMatchReset()
    {
        Debug.Log(String.Format("<^_^> FindMatchReset call : OnFindMatchRoomsChanged" + mIsGetServerTimeDone));
        // Only restarts the handshake and matchmaking coroutine; it does not detach an earlier
        // subscription, which ReFindMatch does first.
        StartFindMatchUpdate();
    }

    public void Authentication()
    {
        // Subscribes to sign-in changes; OnDestroy detaches the handler.
        mFirebaseAuth = FirebaseAuth.DefaultInstance;

        mFirebaseAuth.StateChanged += AuthStateChanged;
    }

    private void AuthStateChanged(object sender, System.EventArgs eventArgs)
    {
        // Copies the Firebase user id and display name into User only when someone is signed in
        // and the id differs from the stored one, so repeated events for the same user change
        // nothing.
        if (mFirebaseAuth.CurrentUser != null && mFirebaseAuth.CurrentUser.UserId != User.GetInstance().GetUserId())
        {
            User.GetInstance().SetUserId(mFirebaseAuth.CurrentUser.UserId);
            User.GetInstance().SetUserName(mFirebaseAuth.CurrentUser.DisplayName);
        }
    }

    #region -- Database --
    public void CreateNewUser(DtoUser user)
    {
    }


    public void SetUpRealtimeDatabase()
    {
        // Points the default app at the remote-config URL before the root reference is taken, so
        // all later references use that database.
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, mDatabaseUrl);
        mDataBaseReference = FirebaseDatabase.DefaultInstance.RootReference;


    }

    #endregion
    #region -- MultiPlayer --

    public void StartFindMatch(MultiplayerGame multiplayerGame, bool _isReset = false)
    {
        // Stores the receiver of results and starts the timestamp handshake; subscribing to rooms
        // happens only in StartFindMatchUpdateCoro.
        mCurrentMultiplayerCheck = multiplayerGame;
        Debug.Log("<====#### What the state : "+mState);
        FirebaseUpdate();
       
    }

    //取得 一番早く追加されたroom data
    public void OnFindMatchRoomsChanged(object sender2, ValueChangedEventArgs e2)
    {
        // Handles one room list per start: the flag is cleared before anything else, so later
        // ValueChanged events on the same query are ignored until StartFindMatchUpdate sets it
        // again.
        if (MultiplayerGame.Instance.isOnFindMatch == false)
            return;
        MultiplayerGame.Instance.isOnFindMatch = false;
        if (e2.DatabaseError != null)
        {
            Debug.LogError(e2.DatabaseError.Message);
            return;
        }
        // Two passes over the first MaxRoom rooms. The first joins only an open room (status 0)
        // with fewer than mMaxUser users whose age lies between TIME_LIMIT_JOIN_ROOM and
        // TIME_JOIN_ROOM. For example, with limits of 3000 and 60000, server time 1000000 and
        // laststarttime 990000 give an age of 10000, so a room with 4 users is joined.
        if (e2.Snapshot != null && e2.Snapshot.ChildrenCount > 0)
        {
            // Starts as "create new" so that if neither pass picks a room, CreateRoom makes one.
            checkRoomActive = 2;

            roomActive = new GameRoom();
            foreach (var roomSnaphot in e2.Snapshot.Children)
            {
                // A room without roomid stops the pass and switches to fake online;
                // checkRoomActive stays 2 here.
                if (roomSnaphot.Child("roomid") == null || roomSnaphot.Child("roomid").Value == null)
                {
                    ActiveFakeOnline();
                    break;
                }

                // Every field is read without null checks, so each room must carry all of them.
                int roomid = int.Parse(roomSnaphot.Child("roomid").Value.ToString());
                int numuser = int.Parse(roomSnaphot.Child("numuser").Value.ToString());
                double laststarttime = double.Parse((roomSnaphot.Child("laststarttime").Value).ToString());
                string listboominfo = (roomSnaphot.Child("listboominfo").Value).ToString();
                string listbugnameinfo = (roomSnaphot.Child("listbugnameinfo").Value).ToString();
                double lasttimechanged = double.Parse((roomSnaphot.Child("lasttimechanged").Value).ToString());
                int roomstatus = int.Parse(roomSnaphot.Child("roomstatus").Value.ToString());
                
                // Room age in milliseconds, measured against the last server time read, not the
                // current one.
                double TimeCheck = mServerTime - laststarttime;
                Debug.Log("mServerTime : " + mServerTime);
                Debug.Log("lastStartTime : " + laststarttime);
                Debug.Log("TimeCheck : " + TimeCheck);
                Debug.Log("roomstatus : " + roomstatus);
                
                if (roomstatus == 0)
                {
                    Debug.Log("<===# Go to Available Room time " + TimeCheck+"/RoomID : " +roomid);
                    if (numuser < mMaxUser && (TimeCheck >= TIME_LIMIT_JOIN_ROOM) && TimeCheck < TIME_JOIN_ROOM)
                    {
                        roomActive.SetRoomId(roomid);
                        roomActive.SetNumUser(numuser);
                        roomActive.SetLastStartTime(laststarttime);
                        roomActive.SetLastTimeChanged(lasttimechanged);
                        roomActive.SetListBoomInfo(listboominfo);
                        roomActive.SetListBOTNameInfo(listbugnameinfo);
                        roomActive.SetRoomStatus(roomstatus);
                        checkRoomActive = 0;
                        break;
                    }
                }
            }
            // Runs only when the first pass found no room to join. It picks the first room that is
            // either unused (age at least TIME_RESET_ROOM, no users, or status 2) to refresh, or
            // open and joinable to join. Example: with TIME_RESET_ROOM 240000, an age of 250000
            // marks the room for refresh.
            if (checkRoomActive != 0)
            { 
                foreach (var roomSnaphot in e2.Snapshot.Children)
                {
                    if (roomSnaphot.Child("roomid") == null || roomSnaphot.Child("roomid").Value == null)
                    {
                        ActiveFakeOnline();
                        break;
                    }

                    int roomid = int.Parse(roomSnaphot.Child("roomid").Value.ToString());
                    int numuser = int.Parse(roomSnaphot.Child("numuser").Value.ToString());
                    double laststarttime = double.Parse((roomSnaphot.Child("laststarttime").Value).ToString());
                    string listboominfo = (roomSnaphot.Child("listboominfo").Value).ToString();
                    string listbugnameinfo = (roomSnaphot.Child("listbugnameinfo").Value).ToString();
                    double lasttimechanged = double.Parse((roomSnaphot.Child("lasttimechanged").Value).ToString());
                    int roomstatus = int.Parse(roomSnaphot.Child("roomstatus").Value.ToString());

                    double TimeCheck = mServerTime - laststarttime; 
                    
                    if (TimeCheck >= TIME_RESET_ROOM || numuser == 0 || roomstatus == 2)
                    {
                        Debug.Log("Refesh room unused: " + TimeCheck);
                        // A refreshed room carries only its id with 0 users and status 0; its
                        // other fields keep their GameRoom defaults.
                        roomActive.SetRoomId(roomid);
                        roomActive.SetNumUser(0);
                        roomActive.SetRoomStatus(0);
                        
                        checkRoomActive = 1;
                        break; 
                    }
                    else if (roomstatus == 0)
                    {
                        // This pass uses a fixed lower bound of 3000 ms, not TIME_LIMIT_JOIN_ROOM.
                        if (numuser < mMaxUser && TimeCheck >= 3000)
                        {
                            if (TimeCheck < TIME_JOIN_ROOM)
                            {
                                roomActive.SetRoomId(roomid);
                                roomActive.SetNumUser(numuser);
                                roomActive.SetLastStartTime(laststarttime);
                                roomActive.SetLastTimeChanged(lasttimechanged);
                                roomActive.SetListBoomInfo(listboominfo);
                                roomActive.SetListBOTNameInfo(listbugnameinfo);
                                roomActive.SetRoomStatus(roomstatus);
                                checkRoomActive = 0;
                                break;
                            }
                        }
                        else
                        {
                            Debug.Log("Room is Full : " + numuser);
                        }
                    }
                }

            }
            
            // No room picked: a new one is created only if the query returned fewer rooms than
            // MaxRoom. Since the query is limited to MaxRoom, a full result means all slots are
            // taken, so fake online is used instead.
            if(checkRoomActive == 2)
            {
                if (e2.Snapshot.ChildrenCount < MultiplayerGame.Instance.MaxRoom)
                {
                    CreateRoom();
                }
                else
                {
                    ActiveFakeOnline();
                }
                
            }
            else
            {
                // A join (0) or refresh (1) was chosen; CreateRoom reports it.
                CreateRoom();
            }
           
        }
        else
        {
            // An empty list creates the first room.
            checkRoomActive = 2;
            CreateRoom();
        }

        mIsFindMatchDone = true;
    }

    public void ActiveFakeOnline()
    {
        // Fallback when no room can be used: sets the fake-online count to 1 on MultiplayerGame
        // and reruns PlayerController.Init.
        MultiplayerGame.Instance._count_fake_online = 1;
        PlayerController.Instance.Init();
    }

    public void ReFindMatch()
    {
        //Description : stop and start call again..
        StopFindMatch();
        // StopFindMatch detaches the room-list handler first, so restarting does not attach it a
        // second time.
        mState = FirebaseState.INIT;
        StartFindMatchUpdate();
    }

    public void CreateRoom()
    {
        try
        {
            // Reports the matchmaking outcome: join passes roomActive with false, refresh passes
            // roomActive with true, and create passes null with false.
            switch (checkRoomActive)
            {
                case 0:
                    Debug.Log("<===# Join Room : " + roomActive.GetRoomId());
                    mCurrentMultiplayerCheck.OnFindMatchResult(roomActive, false);
                    break;
                case 1:
                    Debug.Log("<===# Refesh Room : " + roomActive.GetRoomId());
                    mCurrentMultiplayerCheck.OnFindMatchResult(roomActive, true);
                    break;
                case 2:
                    Debug.Log("<===# Create New Room");
                    mCurrentMultiplayerCheck.OnFindMatchResult(null, false);
                    break;
            }
        }
        catch (Exception e)
        {
            // Any exception from the receiver is logged and PlayerController.ExceptionInit is run
            // instead of letting it escape.
            Debug.Log("<====#### OnFindMatchResult Error : " + e);
            PlayerController.Instance.ExceptionInit();
        }
    }
    public bool checkRoomClear(GameRoom roomActive)
    {
        // False only for the room id -1. The room's user list must not be null, since its count is
        // always logged.
        bool flag = true;
        if (roomActive.GetRoomId() == -1)
        {
            flag = false;
        }
        Debug.LogError(string.Format("<===### roomActive Status : UserListCout/{0} / RoomId/{1}", roomActive.GetUserList().Count, roomActive.GetRoomId()));
        return flag;
    }

    public void StopFindMatch()
    {
        Debug.Log("<====#### StopFindMatch");
        // The coroutine is stopped in every case. The handler is detached and state reset only
        // when the network is reachable, online mode is on and the paths are known; otherwise the
        // method returns early and both stay as they were.
        if (FirebaseFindMatchCore != null)
            StopCoroutine(FirebaseFindMatchCore);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (FirebaseRemoteController.Instance.Get_OnlineMode_Active() == 0)
                return;
            if (!Instance.IsFirebaseAvailable())
                return;
            if (mFindMatchQuery != null)
                mFindMatchQuery.ValueChanged -= OnFindMatchRoomsChanged;

            mState = FirebaseState.RUNNING;
        }
        
    }

    public void RefeshRoom(GameRoom newRoom)
    {
        // Users and bots are cleared on the object before conversion. UpdateChildrenAsync merges
        // the result into the room node, so keys missing from the dictionary keep their stored
        // values.
        newRoom.SetRoomUsers(null);
        newRoom.SetRoomBots(null);
        Dictionary<string, object> entryValues = newRoom.ToDictionary();
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(newRoom.GetRoomId().ToString()).UpdateChildrenAsync(entryValues);
    }
    
    public void CreateNewRoom(GameRoom newRoom)
    {
        // Written as a multi-path update from the root. With a week path the key is
        // "/room/week/id"; with an empty week path the room sits right under the room path, for
        // example "/rooms/7".
        var entryValues = newRoom.ToDictionary();
        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        if (string.Equals(mWeekPath, string.Empty) != true)
        {
            childUpdates[String.Format("/{0}/{1}/{2}", mRoomPath, mWeekPath, newRoom.GetRoomId().ToString())] = entryValues;
        }
        else
        {
            childUpdates[String.Format("/{0}/{1}", mRoomPath, newRoom.GetRoomId().ToString())] = entryValues;
        }
        mDataBaseReference.UpdateChildrenAsync(childUpdates);
    }

    public void DeleteRoom(GameRoom room)
    {
        // Removes the whole room node, including its users, bots and scores.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(room.GetRoomId().ToString()).RemoveValueAsync();
    }

    public void DeleteUnuseRooms()
    {
        Debug.Log(String.Format("<^_^> DeleteUnuseRooms -- mRoomPath:{0} -- mWeekPath:{1}",mRoomPath, mWeekPath));
        // Not read anywhere in this method.
        GameSessionUser lastuser = null;

        // Reads up to 100 rooms ordered by numuser. A room is deleted when it is unused, by the
        // test that OnFindMatchRoomsChanged reuses a room by: older than TIME_RESET_ROOM, empty or
        // finished (status 2).
        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .OrderByChild("numuser")
          .LimitToFirst(100)
          .GetValueAsync().ContinueWith(task =>
          {
              // A failed read is only logged; nothing is deleted.
              if (task.IsFaulted)
              {
                  // Handle the error
                  Debug.Log(String.Format("<^_^> Handle the error"));
              }
              else if (task.IsCompleted)
              {
                  DataSnapshot snapshot = task.Result;
                  Debug.Log(String.Format("<^_^> snapshot.ChildrenCount: {0}",snapshot.ChildrenCount));
                  if (snapshot != null && snapshot.ChildrenCount > 0)
                  {
                      Debug.Log(String.Format("<^_^> snapshot.Children: {0}", snapshot.Children));
                      // Because of the numuser order and the limit of 100, the rooms with the
                      // fewest users are the ones checked.
                      foreach (var roomSnaphot in snapshot.Children)
                      {
                          if (roomSnaphot != null && roomSnaphot.ChildrenCount > 0)
                          {
                              // Each room is parsed in its own try, so a room with a missing or
                              // malformed field is logged and skipped without stopping the others.
                              try
                              {
                                  GameRoom room = new GameRoom();
                                  room.SetRoomId(int.Parse(roomSnaphot.Child("roomid").Value.ToString()));
                                  room.SetLastTimeChanged(double.Parse((roomSnaphot.Child("lasttimechanged").Value).ToString()));
                                  room.SetNumUser(int.Parse(roomSnaphot.Child("numuser").Value.ToString()));
                                  room.SetLastStartTime(double.Parse((roomSnaphot.Child("laststarttime").Value).ToString()));
                                  int roomstatus = int.Parse(roomSnaphot.Child("roomstatus").Value.ToString());
                                  // Room age in milliseconds against the last server time read.
                                  double TimeCheck = mServerTime - room.GetLastStartTime();

                                  if (TimeCheck >= TIME_RESET_ROOM || room.GetNumUser() == 0 || roomstatus == 2)
                                  {
                                      Debug.Log(String.Format("<^_^> DeleteRoom: {0}",room.GetRoomId()));
                                      DeleteRoom(room);
                                  }
                              }
                              catch (Exception e)
                              {
                                  Debug.Log(String.Format("<^_^> DeleteRoom Exception: {0}", e.Message));
                              }
                          }
                      }
                  }
              }
          });
    }
    #endregion

    #region -- Room informatio -- 
    public void StartListeningRoomChange(MultiplayerGame multiplayerGame)
    {
        // Only stores the receiver; no listener is attached here.
        mCurrentMultiplayerCheck = multiplayerGame;
        if (mCurrentMultiplayerCheck != null && mCurrentMultiplayerCheck.GetCurrentRoom() != null)
        {
        }
    }

    private void HandleChildRemoved(object sender, ChildChangedEventArgs args)
    {
        // Only a database error is handled; the snapshot is not used.
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

        DataSnapshot Snapshot = args.Snapshot;

        if (Snapshot != null && Snapshot.ChildrenCount > 0)
        {
        }
    }

    /// <summary>
    /// Reads one room node, corrects its stored numbot and numuser to the real child counts, and
    /// passes a summary room to the receiver when it has users.
    /// </summary>
    public void OnRoomChanged(object sender2, ValueChangedEventArgs e2)
    {
        if (e2.DatabaseError != null)
        {
            return;
        }
        if (e2.Snapshot != null && e2.Snapshot.ChildrenCount > 0)
        {
            // A room without roomid is ignored.
            if (e2.Snapshot.Child("roomid") == null || e2.Snapshot.Child("roomid").Value == null)
            {
                return;
            }

            string roomid = e2.Snapshot.Child("roomid").Value.ToString();
            int numbot = int.Parse(e2.Snapshot.Child("numbot").Value.ToString());
            int numuser = int.Parse(e2.Snapshot.Child("numuser").Value.ToString());
            int roomstatus = int.Parse(e2.Snapshot.Child("roomstatus").Value.ToString());
            // The room's last change time comes from its own timestamp field.
            double lastTimeModified = double.Parse((e2.Snapshot.Child(TIME_STAMP).Value).ToString());

            DataSnapshot botSanp = e2.Snapshot.Child(GAME_BOTS);
            if (botSanp != null && botSanp.ChildrenCount > 0)
            {
                // Writes the counter back only when it differs from the number of bot children.
                if (numbot != botSanp.ChildrenCount)
                {
                    numbot = (int)botSanp.ChildrenCount;
                    UpdateRoomInfo(roomid, "numbot", numbot);
                }

            }


            DataSnapshot usersSanp = e2.Snapshot.Child(GAME_USERS);
            // Users are recounted only when there are at least GetTotalBot() of them; for example,
            // with 3 bots, 3 or more user children are needed.
            if (usersSanp != null && usersSanp.ChildrenCount > PlayerController.Instance.GetTotalBot() - 1)
            {
                if (numuser != usersSanp.ChildrenCount)
                {
                    numuser = (int)usersSanp.ChildrenCount;
                    UpdateRoomInfo(roomid, "numuser", numuser);
                }

            }

            // Rooms with no users are not reported.
            if (numuser > 0)
            {
                GameRoom room = new GameRoom();
                room.SetRoomId(int.Parse(roomid));
                room.SetNumUser(numuser);
                room.SetLastTimeChanged(lastTimeModified);
                room.SetRoomStatus(roomstatus);
                mCurrentMultiplayerCheck.OnRoomChanged(room);
            }
        }
    }

    public void StopListeningRoomChange()
    {
        // Detaches OnRoomChanged from the current room's node; the receiver and its current room
        // must be set.
        FirebaseDatabase.DefaultInstance
        .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(mCurrentMultiplayerCheck.GetCurrentRoom().GetRoomId().ToString())
          .ValueChanged -= OnRoomChanged;

        // After this the receiver is null, so a start method must set it again before the room,
        // user, bot-list or score calls that use it.
        mCurrentMultiplayerCheck = null;
    }

    /// <summary>
    /// Reads the whole current room and syncs the user count locally only; unlike GetUserList it
    /// does not write numuser back.
    /// </summary>
    public void GetRoomData()
    {
        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(mCurrentMultiplayerCheck.GetCurrentRoom().GetRoomId().ToString())
          .GetValueAsync().ContinueWith(task =>
          {
              // A failed read reports false to the receiver.
              if (task.IsFaulted)
              {
                  mCurrentMultiplayerCheck.OnUserListChanged(false);
              }
              else if (task.IsCompleted)
              {//===1
                  mCurrentUserListRemove.Clear();
                  DataSnapshot snapshot = task.Result;
                  if (snapshot != null && snapshot.ChildrenCount > 0)
                  {//===1.1
                      DataSnapshot usersSanp = snapshot.Child(GAME_USERS);
                      if (mCurrentMultiplayerCheck.GetCurrentRoom().GetNumUser() != usersSanp.ChildrenCount)
                      {//===1.1.1
                          mCurrentMultiplayerCheck.GetCurrentRoom().SetNumUser((int)usersSanp.ChildrenCount);
                      }
                      ProcessUserListData(usersSanp);
                  }
              }
              // Set after the read whatever the result, including failure, so a caller waiting on
              // it goes on.
              mCurrentMultiplayerCheck.mOnDownloadFromServerDone = true;
          });
    }
    #endregion

    #region -- User in room --
    public void StartListeningUserListChanged(List<GameSessionUser> userListCheck)
    {
        // Stores the caller's list by reference; later reads update it in place.
        mCurrentUserListCheck = userListCheck;
    }

    public void DeleteUserList(string RoomId)
    {
        // Removes every user of the given room; same path as DeleteAllUser.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(RoomId).Child(GAME_USERS).RemoveValueAsync();
    }

    /// <summary>
    /// Reads only the Users node of the current room. If the local user list count differs from the
    /// server count, numuser is set locally and written back; for example, 3 local against 4 on the
    /// server gives numuser 4.
    /// </summary>
    public void GetUserList()
    {
        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(mCurrentMultiplayerCheck.GetCurrentRoom().GetRoomId().ToString())
          .Child(GAME_USERS)
          .GetValueAsync().ContinueWith(task =>
          {
              if (task.IsFaulted)
              {
                  mCurrentMultiplayerCheck.OnUserListChanged(false);
              }
              else if (task.IsCompleted)
              {//===1
                  // Cleared before processing so only users found stale in this read are removed.
                  mCurrentUserListRemove.Clear();

                  DataSnapshot snapshot = task.Result;
                  if (snapshot != null && snapshot.ChildrenCount > 0)
                  {//===1.1
                      if (mCurrentMultiplayerCheck.GetCurrentRoom().GetUserList().Count != snapshot.ChildrenCount)
                      {//===1.1.1
                          int numuser = (int)snapshot.ChildrenCount;
                          mCurrentMultiplayerCheck.GetCurrentRoom().SetNumUser(numuser);
                          UpdateRoomInfo(mCurrentMultiplayerCheck.GetCurrentRoom().GetRoomId().ToString(), "numuser", numuser);
                      }
                      ProcessUserListData(snapshot);
                  }
                  else
                  {
                      // An empty or missing Users node leaves the lists as they are and does not
                      // call ProcessUserListData.
                      Debug.Log("Room is null what's happenned?");
                  }

              }
              // Set after the read whatever the result, so a caller waiting on it goes on.
              mCurrentMultiplayerCheck.mOnDownloadFromServerDone = true;
          });
    }

    /// <summary>
    /// Merges a Users snapshot into mCurrentUserListCheck: known users get their fields copied, new
    /// ones are added, and stale ones are queued and removed after the loop. The local user's own
    /// entry only updates its timestamp. The receiver is told once at the end.
    /// </summary>
    public void ProcessUserListData(DataSnapshot Snapshot)
    {
        int countuser = 0;

        foreach (var childSnaphot in Snapshot.Children)//Data get from Server
        {
            if (childSnaphot != null)
            {
                GameSessionUser user = new GameSessionUser();
                // Children without a userid are skipped.
                string userid = (childSnaphot.Child(USER_ID).Value)?.ToString();
                if (userid != null)
                {
                    // The full user is parsed from the child's value before the local-user check,
                    // for both branches.
                    user.FromDictionary((Dictionary<string, object>)childSnaphot.GetValue(true));
                    if (!string.Equals(mCurrentMultiplayerCheck.GetCurrentUser().GetUserId().ToString(), userid))//Get Other Match's Data
                    {
                        bool isExist = false;
                        // Linear scan by user id; a match breaks out with isExist true, so isExist
                        // is true after the loop only when the user was found.
                        for (int i = 0; i < mCurrentUserListCheck.Count; i++)//compair my match data to Server data
                        {
                            isExist = false;
                            GameSessionUser userCheck = mCurrentUserListCheck[i];
                            if (string.Equals(userCheck.GetUserId().ToString(), userid))
                            {
                                // Staleness is measured against the local user's timestamp; for
                                // example, local 100000 and other 91000 differ by 9000, above
                                // 8000, so the user is queued.
                                if (mCurrentMultiplayerCheck.GetCurrentUser().GetTimeStamp() - user.GetTimeStamp() > TIME_KICK_ROOM)
                                {
                                    // PlayerManager must know every id in the list; a user already
                                    // marked removed is not queued again.
                                    if (PlayerManager.Instance.GetPlayerByUserId(userCheck.GetUserId())._isRemoved == false)
                                        mCurrentUserListRemove.Add(userCheck);
                                }
                                else
                                {
                                    countuser++;
                                }
                                // Fields are copied even for a user just queued for removal.
                                userCheck.SetTimeStamp(user.GetTimeStamp());
                                userCheck.SetPosition(user.GetPosition());
                                userCheck.SetIsJumped(user.GetIsJumped());
                                userCheck.SetJumpPosition(user.GetJumpPosition());
                                userCheck.SetUserName(user.GetUserName());
                                userCheck.SetBugExp(user.GetBugExp());
                                userCheck.SetYouDie(user.GetYouDie());
                                userCheck.SetImHost(user.GetImHost());
                                userCheck.SetUserSkinId(user.GetUserSkinId());
                                userCheck.SetListBotRefArea(user.GetListBotRefArea());
                                userCheck.SetTimeOfRoom(user.GetTimeOfRoom());
                                userCheck.SetLocalUserId(user.GetLocalUserId());
                                userCheck.SetBugSkinType(user.GetBugSkinType());
                                userCheck.SetBugSkinType(user.GetBugSkinType());
                                userCheck.SetListUserIdKilled(user.GetListUserIdKilled());

                                isExist = true;
                                break;
                            }
                        }
                        // A user not in the list is added as-is and counted.
                        if (!isExist)
                        {
                            countuser++;
                            mCurrentUserListCheck.Add(user);
                        }
                    }
                    else//Get Own Data??
                    {
                        countuser++;//It's myself
                        mCurrentMultiplayerCheck.GetCurrentUser().SetTimeStamp(user.GetTimeStamp());
                    }
                }
            }
        }
        // Removals come after the loop so mCurrentUserListCheck is not changed while it is being
        // scanned; each is removed from both MultiplayerGame and PlayerManager.
        for (int i = 0; i < mCurrentUserListRemove.Count; i++)
        {
            Debug.Log("<====###### mCurrentUserListRemove : "+ mCurrentUserListRemove[i].GetUserId().ToString());
            Debug.Log("<====###### listArer : "+ mCurrentUserListRemove[i].GetListBotRefArea());
            mCurrentMultiplayerCheck.RemovePlayerBug(mCurrentUserListRemove[i].GetUserId(), mCurrentUserListRemove[i].GetLocalUserId(), mCurrentUserListRemove[i].GetListBotRefArea());

            PlayerManager.Instance.RemovePlayerBug(mCurrentUserListRemove[i].GetUserId());
        }

        // Reports success after every processed snapshot, even when nothing changed.
        mCurrentMultiplayerCheck.OnUserListChanged(true);

    }


    /// <summary>
    /// Empty handler; StopListeningUserListChanged detaches it from the Users node.
    /// </summary>
    public void OnUserListChanged(object sender2, ValueChangedEventArgs e2)
    {

    }

    public void StopListeningUserListChanged()
    {
        // The receiver and its current room must be set; after this the receiver is null.
        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(mCurrentMultiplayerCheck.GetCurrentRoom().GetRoomId().ToString())
          .Child(GAME_USERS)
          .ValueChanged -= OnUserListChanged;

        mCurrentMultiplayerCheck = null;
    }
    #endregion

    #region -- Bot list --
    public void StartListeningBotListChanged(List<GameSessionUser> botListCheck)
    {
        // Stores the caller's bot list by reference; no listener is attached here.
        mCurrentBotListCheck = botListCheck;

        if (mCurrentBotListCheck != null && mCurrentMultiplayerCheck != null && mCurrentMultiplayerCheck.GetCurrentRoom() != null)
        {
        }
    }

    /// <summary>
    /// Merges a Bots snapshot: every child needs userid, posx, posy, posz, score, state and
    /// lasttimechanged. Returns at once on a database error or when no bot list was given.
    /// </summary>
    public void OnBotListChanged(object sender2, ValueChangedEventArgs e2)
    {
        if (e2.DatabaseError != null)
        {
            return;
        }
        if (mCurrentBotListCheck == null)
        {
            return;
        }

        if (e2.Snapshot != null && e2.Snapshot.ChildrenCount > 0)
        {
            foreach (var childSnaphot in e2.Snapshot.Children)
            {
                if (childSnaphot != null)
                {
                    string userid = (childSnaphot.Child(USER_ID).Value)?.ToString();
                    if (userid != null)
                    {
                        string posx = (childSnaphot.Child("posx").Value).ToString();
                        string posy = (childSnaphot.Child("posy").Value).ToString();
                        string posz = (childSnaphot.Child("posz").Value).ToString();
                        Vector3 position = new Vector3(float.Parse(posx), float.Parse(posy), float.Parse(posz));
                        int score = int.Parse(childSnaphot.Child("score").Value.ToString());
                        int state = int.Parse(childSnaphot.Child("state").Value.ToString());
                        double lasttimechanged = double.Parse((childSnaphot.Child("lasttimechanged").Value).ToString());

                        bool isExist = false;
                        // The scan goes through mCurrentUserListCheck and stops at the first entry
                        // that is either the local user or has this bot's id; only a bot's own
                        // entry gets its position and time updated.
                        for (int i = 0; i < mCurrentUserListCheck.Count; i++)
                        {
                            isExist = false;
                            GameSessionUser botCheck = mCurrentUserListCheck[i];
                            if (string.Equals(mCurrentMultiplayerCheck.GetCurrentUser().GetUserId(), botCheck.GetUserId()))
                            {
                                isExist = true;
                                break;
                            }
                            else if (string.Equals(botCheck.GetUserId(), userid))
                            {
                                botCheck.SetPosition(position);
                                botCheck.SetLastTimeChanged(lasttimechanged);
                                isExist = true;
                                break;
                            }
                        }
                        // Only when the scan found neither is a new bot, built from roomid, userid
                        // and username, added to mCurrentBotListCheck; userid and roomid must
                        // parse as integers.
                        if (isExist == false)
                        {
                            string roomid = (childSnaphot.Child("roomid").Value).ToString();
                            string username = (childSnaphot.Child("username").Value).ToString();

                            GameSessionUser bot = new GameSessionUser();
                            bot.SetRoomId(int.Parse(roomid));
                            bot.SetUserId(int.Parse(userid));
                            bot.SetUserName(username);
                            bot.SetPosition(position);
                            bot.SetLastTimeChanged(lasttimechanged);
                            mCurrentBotListCheck.Add(bot);
                        }
                    }
                }
            }
            // The receiver is told once per non-empty snapshot.
            mCurrentMultiplayerCheck.OnBotListChanged();
        }
    }

    public void StopListeningBotListChanged()
    {
        // The receiver and its current room must be set; after this the receiver is null.
        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(mCurrentMultiplayerCheck.GetCurrentRoom().GetRoomId().ToString())
          .Child(GAME_BOTS)
          .ValueChanged -= OnBotListChanged;

        mCurrentMultiplayerCheck = null;
    }

    public void CreateGameBot(int RoomId, int UserID, GameBot gameBot)
    {
        var entryValues = gameBot.ToDictionary();
        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        // Multi-path write from the root, keyed by user id under Bots; ProcessBotListData reads
        // these keys back as user ids.
        childUpdates[String.Format("{0}/{1}/{2}/{3}/{4}", mRoomPath, mWeekPath, RoomId.ToString(), GAME_BOTS, UserID.ToString())] = entryValues;
        mDataBaseReference.UpdateChildrenAsync(childUpdates);
    }

    public void UpdateInfoBotRef(int RoomId, int UserID, string InfoBotRef)
    {
        // Sets only the infobotref string of that bot entry.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(RoomId.ToString()).Child(GAME_BOTS).Child(UserID.ToString()).Child("infobotref").SetValueAsync(InfoBotRef);
    }

    /// <summary>
    /// Uses MultiplayerGame.Instance directly rather than the stored receiver, so it works after a
    /// stop-listening call cleared it.
    /// </summary>
    public void GetGameBotList()
    {
        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(MultiplayerGame.Instance.mCurrentRoom.GetRoomId().ToString())
          .Child(GAME_BOTS)
          .GetValueAsync().ContinueWith(task =>
          {
              if (task.IsFaulted)
              {
                  Debug.Log("<====###### Get Bot Fail GetGameBotList()");
              }
              else if (task.IsCompleted)
              {
                  DataSnapshot snapshot = task.Result;
                  if (snapshot != null && snapshot.ChildrenCount > 0)
                  {
                      ProcessBotListData(snapshot);
                  }
              }
          });
    }

    /// <summary>
    /// Each Bots key is read as a user id; keys that are not integers are logged and skipped. For
    /// every other user it copies infobotref into the first user with that id in the current room's
    /// user list.
    /// </summary>
    public void ProcessBotListData(DataSnapshot Snapshot)
    {
        foreach (var childSnaphot in Snapshot.Children)
        {
            if (childSnaphot != null)
            {
                int userid;
                bool isConvert = int.TryParse(childSnaphot.Key.ToString(), out userid);
                if (isConvert)
                {
                    if (userid != MultiplayerGame.Instance.mCurrentUser.GetUserId())
                    {
                        string infobotref = (childSnaphot.Child("infobotref").Value).ToString();
                        foreach (GameSessionUser item in MultiplayerGame.Instance.mCurrentRoom.GetUserList())
                        {
                            if (item.GetUserId() == userid)
                            {
                                item.SetInfoBOTRef(infobotref);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    Debug.Log("<====### ProcessBotListData() Get Userid Faild ");
                }
            }
        }
    }
    #endregion

    #region -- score board --
    public void CreateNewScore(string RoomId, string UserID, GameScore gameScore)
    {
        // Multi-path write from the root at room/GameScore/userId.
        var entryValues = gameScore.ToDictionary();

        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        childUpdates[String.Format("{0}/{1}/{2}/{3}/{4}", mRoomPath, mWeekPath, RoomId, GAME_SCORE, UserID)] = entryValues;

        mDataBaseReference.UpdateChildrenAsync(childUpdates);
    }

    public void UpdateScore(string RoomId, string UserID, string gameScore)
    {
        // Stores the score as a string; ProcessScoreListData parses each value as an integer, so
        // it must be numeric text.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(RoomId).Child(GAME_SCORE).Child(UserID).SetValueAsync(gameScore);
    }

    public void GetScoreList()
    {
        // Counts down by Time.deltaTime per call, so it measures seconds only when called once per
        // frame; at 60 frames a second about 300 calls without a completed read use up the 5
        // seconds.
        TimeOutGameScore -= Time.deltaTime;
        if (TimeOutGameScore < 0)
        {
            // On timeout the game is stopped, UIException panel 5 is shown and the countdown
            // restarts.
            PlayerController.Instance._isStopGame = true;
            Debug.Log(string.Format("<===## Error No Internet!"));
            UIException.Instance.MoveIn(5);
            TimeOutGameScore = TimeOutGameScoreDefault;
        }
        // A new read is issued on every call, whether or not earlier ones have finished.
        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(mCurrentMultiplayerCheck.GetCurrentRoom().GetRoomId().ToString())
          .Child(GAME_SCORE)
          .GetValueAsync().ContinueWith(task =>
          {
              if (task.IsFaulted)
              {
              }
              else if (task.IsCompleted)
              {
                  // Any completed read resets the countdown, even when the score node is empty.
                  TimeOutGameScore = TimeOutGameScoreDefault;
                  DataSnapshot snapshot = task.Result;
                  if (snapshot != null && snapshot.ChildrenCount > 0)
                  {
                      ProcessScoreListData(snapshot);
                  }
              }
          });
    }

    /// <summary>
    /// Each child key is a user id and its value a score, both parsed as integers. The local player
    /// is skipped, and the score is set as BugExp on the first player with that id.
    /// </summary>
    public void ProcessScoreListData(DataSnapshot Snapshot)
    {
        int userid = 0;
        int score = 10;
        foreach (var childSnaphot in Snapshot.Children.ToList())
        {
            if (childSnaphot != null)
            {
                userid = int.Parse(childSnaphot.Key);
                score = int.Parse((childSnaphot.Value).ToString());

                if (userid != MainCharacterController.Instance.BugUserID)
                {
                    for (int i = 0; i < PlayerManager.Instance._listPlayer.Count; i++)
                    {
                        if (userid == PlayerManager.Instance._listPlayer[i].BugUserID)
                        {
                            PlayerManager.Instance._listPlayer[i].BugExp = score;
                            break;
                        }
                    }
                }

            }
        }
    }

    public void DeleteAllGameScore(string RoomId)
    {
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(RoomId).Child(GAME_SCORE).RemoveValueAsync();
    }
    #endregion

    #region -- User header --
    public void CreateNewUser(GameSessionUser user)
    {
        // Writes the user under room/Users/userId, then stamps the room's lasttimechanged with the
        // user's value as text.
        Dictionary<string, System.Object> entryValues = user.ToDictionary();
        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        childUpdates[String.Format("{0}/{1}/{2}/{3}/{4}", mRoomPath, mWeekPath, user.GetRoomId().ToString(), GAME_USERS, user.GetUserId().ToString())] = entryValues;
        mDataBaseReference.UpdateChildrenAsync(childUpdates);
        UpdateRoomInfo(user.GetRoomId().ToString(), "lasttimechanged", user.GetLastTimeChanged().ToString());
    }

    /// <summary>
    /// Queries the user with the lowest score (ascending order, first entry) and fills lastuser
    /// from its id, room, name and position inside the continuation.
    /// </summary>
    public GameSessionUser GetLastUser(GameRoom room)
    {
        GameSessionUser lastuser = null;

        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(room.GetRoomId().ToString())
          .Child(GAME_USERS)
          .OrderByChild("score")
          .LimitToFirst(1)
          .GetValueAsync().ContinueWith(task =>
          {
              if (task.IsFaulted)
              {
                  // Handle the error
              }
              else if (task.IsCompleted)
              {
                  DataSnapshot snapshot = task.Result;
                  if (snapshot != null && snapshot.ChildrenCount > 0)
                  {
                      foreach (var userSnaphot in snapshot.Children)
                      {
                          lastuser = new GameSessionUser();
                          lastuser.SetUserId(int.Parse((userSnaphot.Child(USER_ID).Value).ToString()));
                          lastuser.SetRoomId(int.Parse((userSnaphot.Child("roomid").Value).ToString()));
                          lastuser.SetUserName((userSnaphot.Child("username").Value).ToString());
                          Vector3 position = new Vector3(float.Parse((userSnaphot.Child("posx").Value).ToString()), float.Parse((userSnaphot.Child("posy").Value).ToString()), float.Parse((userSnaphot.Child("posz").Value).ToString()));
                          lastuser.SetPosition(position);
                      }
                  }
              }
          });
        return lastuser;
    }

    public void DeleteUser(GameSessionUser user, bool needUpdateRoom = true)
    {
        // Removes the user node; pass false to skip stamping the room's lasttimechanged.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(user.GetRoomId().ToString()).Child(GAME_USERS).Child(user.GetUserId().ToString()).RemoveValueAsync();
        if (needUpdateRoom)
            UpdateRoomInfo(user.GetRoomId().ToString(), "lasttimechanged", user.GetLastTimeChanged().ToString());
    }
    #endregion

    #region -- Bot Header --
    public void CreateNewBot(GameSessionUser bot)
    {
        Dictionary<string, System.Object> entryValues = bot.ToDictionary();
        Dictionary<string, System.Object> childUpdates = new Dictionary<string, System.Object>();
        // Same layout as CreateGameBot, with the Bots key written as a literal.
        childUpdates[mRoomPath + "/" + mWeekPath + "/" + bot.GetRoomId() + "/Bots/" + bot.GetUserId()] = entryValues;
        mDataBaseReference.UpdateChildrenAsync(childUpdates);
        UpdateRoomInfo(bot.GetRoomId().ToString(), "lasttimechanged", bot.GetLastTimeChanged().ToString());
    }

    /// <summary>
    /// Queries the lowest-scored bot; a parse error leaves lastuser partly filled and is not
    /// reported.
    /// </summary>
    public GameSessionUser GetLastBot(GameRoom room)
    {
        GameSessionUser lastuser = null;

        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(room.GetRoomId().ToString())
          .Child("Bots")
          .OrderByChild("score")
          .LimitToFirst(1)
          .GetValueAsync().ContinueWith(task =>
          {
              if (task.IsFaulted)
              {
                  // Handle the error
              }
              else if (task.IsCompleted)
              {
                  DataSnapshot snapshot = task.Result;
                  if (snapshot != null && snapshot.ChildrenCount > 0)
                  {
                      foreach (var userSnaphot in snapshot.Children)
                      {
                          lastuser = new GameSessionUser();
                          try
                          {
                              lastuser.SetUserId(int.Parse((userSnaphot.Child(USER_ID).Value).ToString()));
                              lastuser.SetRoomId(int.Parse((userSnaphot.Child("roomid").Value).ToString()));
                              lastuser.SetUserName((userSnaphot.Child("username").Value).ToString());
                              Vector3 position = new Vector3(float.Parse((userSnaphot.Child("posx").Value).ToString()), float.Parse((userSnaphot.Child("posy").Value).ToString()), float.Parse((userSnaphot.Child("posz").Value).ToString()));
                              lastuser.SetPosition(position);
                          }
                          catch (Exception)
                          {

                          }
                      }
                  }
              }
          });
        return lastuser;
    }

    /// <summary>
    /// Deletes the lowest-scored bot and stamps the room's lasttimechanged with that bot's
    /// timestamp field; any parse or write error in the continuation is swallowed.
    /// </summary>
    public bool DeleteLastBot(GameRoom room)
    {
        bool isSuccess = false;
        FirebaseDatabase.DefaultInstance
          .GetReference(mRoomPath)
          .Child(mWeekPath)
          .Child(room.GetRoomId().ToString())
          .Child("Bots")
          .OrderByChild("score")
          .LimitToFirst(1)
          .GetValueAsync().ContinueWith(task =>
          {
              if (task.IsFaulted)
              {
                  // Handle the error
              }
              else if (task.IsCompleted)
              {
                  DataSnapshot snapshot = task.Result;
                  if (snapshot != null && snapshot.ChildrenCount > 0)
                  {
                      foreach (var userSnaphot in snapshot.Children)
                      {
                          GameSessionUser lastuser = new GameSessionUser();
                          try
                          {
                              lastuser.SetUserId(int.Parse((userSnaphot.Child(USER_ID).Value).ToString()));
                              lastuser.SetRoomId(int.Parse((userSnaphot.Child("roomid").Value).ToString()));
                              lastuser.SetUserName((userSnaphot.Child("username").Value).ToString());
                              Vector3 position = new Vector3(float.Parse((userSnaphot.Child("posx").Value).ToString()), float.Parse((userSnaphot.Child("posy").Value).ToString()), float.Parse((userSnaphot.Child("posz").Value).ToString()));
                              lastuser.SetPosition(position);
                              DeleteBot(lastuser);
                              UpdateRoomInfo(room.GetRoomId().ToString(), "lasttimechanged", (userSnaphot.Child(TIME_STAMP).Value).ToString());
                              isSuccess = true;
                          }
                          catch (Exception)
                          {

                          }
                      }
                  }
              }
          });
        return isSuccess;
    }

    public void DeleteBot(GameSessionUser bot)
    {
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(bot.GetRoomId().ToString()).Child("Bots").Child(bot.GetUserId().ToString()).RemoveValueAsync();
    }

    public void DeleteAllUser(string RoomId)
    {
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(RoomId).Child(GAME_USERS).RemoveValueAsync();
    }

    public void DeleteAllFood()
    {
        // Removes the Foods node of the current room; the receiver and its current room must be
        // set.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(mCurrentMultiplayerCheck.GetCurrentRoom().GetRoomId().ToString()).Child("Foods").RemoveValueAsync();
    }
    #endregion

    #region -- Udpate Info --
    public void UpdateRoomInfo(string roomid, string key, object value)
    {
        // Sets one field of a room; the value is stored as given, so callers pass numbers for
        // counters and text for times.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(roomid).Child(key).SetValueAsync(value);
    }

    /// <summary>
    /// The update is applied at the week level with the room id as the key, so the room node is
    /// replaced by the given values rather than merged with them.
    /// </summary>
    public void UpdateRoomInfo(GameRoom room, Dictionary<string, System.Object> values)
    {
        Dictionary<string, System.Object> entryValues = new Dictionary<string, System.Object>();
        entryValues[room.GetRoomId().ToString()] = values;

        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).UpdateChildrenAsync(entryValues).ContinueWith(task =>
        {
            if (task.IsCompleted)
            {
            }
        });
    }

    public void UpdateUserInfoByKey(string RoomId, string UserId, string key, System.Object value)
    {
        // The upload flag is set once the write task ends, whether or not it succeeded, so a
        // waiting caller goes on.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(RoomId).Child(GAME_USERS).Child(UserId).Child(key).SetValueAsync(value).ContinueWith(task =>
        {
            Debug.Log("<===##### UpdateUserInfo By Key task : " + task.IsCompleted);
            if (task.IsCompleted)
            {
            }
            mCurrentMultiplayerCheck.mOnUploadUserDataToServerDone = true;
        });
    }

    public void UpdateUserInfo(GameSessionUser user, string key, System.Object value)
    {
        Debug.Log("<===##### UpdateUserInfo By : " + user.GetUserId());
        Debug.Log("<===##### DataUrl By : " + mDatabaseUrl);
        // Same as the overload above, with the path taken from the user object.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(user.GetRoomId().ToString()).Child(GAME_USERS).Child(user.GetUserId().ToString()).Child(key).SetValueAsync(value).ContinueWith(task =>
        {
            Debug.Log("<===##### UpdateUserInfo By Key task : " + task.IsCompleted);
            if (task.IsCompleted)
            {
            }
            mCurrentMultiplayerCheck.mOnUploadUserDataToServerDone = true;
        });
    }

    public void UpdateUserInfo(GameSessionUser user)
    {
        // Merges the user's dictionary into its node; here the upload flag is set only inside the
        // completion check.
        Dictionary<string, System.Object> entryValues = user.ToDictionary();

        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(user.GetRoomId().ToString()).Child(GAME_USERS).Child(user.GetUserId().ToString()).UpdateChildrenAsync(entryValues).ContinueWith(task =>
        {
            if (task.IsCompleted)
            {
                mCurrentMultiplayerCheck.mOnUploadUserDataToServerDone = true;
            }
        });
    }

    public void UpdateBotInfo(GameSessionUser bot, string key, System.Object value)
    {
        // Sets one field of a bot entry under Bots.
        mDataBaseReference.Child(mRoomPath).Child(mWeekPath).Child(bot.GetRoomId().ToString()).Child("Bots").Child(bot.GetUserId().ToString()).Child(key).SetValueAsync(value);
    }
    #endregion

    public System.Object GetTimeStampValue()
    {
        // Returns the server-side placeholder, not a time; it becomes server milliseconds only
        // once written to the database.
        return ServerValue.Timestamp;
    }

    #endregion

    #region -- MonoBehaviour --
    void OnDestroy()
    {
        // Detaches the sign-in handler; if Authentication never ran, the resulting exception is
        // caught and logged.
        try
        {
            mFirebaseAuth.StateChanged -= AuthStateChanged;
            mFirebaseAuth = null;
        }
        catch (Exception e)
        {
            Debug.Log("OnDestroy Fire Base error : " + e);
        }
    }
    #endregion

    #region -- define logic --
    /// <summary>
    /// Handshake states: INIT starts it, RUNNING waits for the timestamp write and also marks the
    /// end, SET_SV_TIME means the write finished, GET_SV_TIME means the read is pending, and
    /// INVALID follows a failed write.
    /// </summary>
    public enum FirebaseState
    {
        INVALID = 0,
        INIT,
        LOGIN,
        SET_SV_TIME,
        GET_SV_TIME,
        RUNNING,
        FIND_MATCH
    }
    #endregion
    
}
