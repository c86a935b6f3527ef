/*
 * Drives one play session: it sets up the scene, chooses between an offline game, a real online
 * match and a simulated online match filled with bots, and then runs the per-frame loop. Start
 * waits one second, then Init builds the design values, food, UI and managers before choosing a
 * mode. CameraControl.OnInit reads bugDefaultModel, so InitDesign has to run first. Update only
 * works while Inited is true, _isStopGame is false and _isUpdateAllDone is true, and it calls the
 * character, bot, multiplayer and ranking steps in a fixed order. The reset and fallback paths
 * tear the map down, rebuild it and set these same flags back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using MEC;
using UnityEngine;
using Firebase.Auth;
using CnControls;

public class PlayerController : MonoBehaviour
{
  /// <summary>
  /// Rebuilt in Init and ExceptionInit; getBugDefault reads its first item.
  /// </summary>
  [HideInInspector]
  public BugDefaultItemList defaultItemList;

    /// <summary>
    /// Set by Awake, so other code reaches whichever controller awoke most recently.
    /// </summary>
    public static PlayerController Instance;
    /// <summary>
    /// vSyncCount has to be 0 for Unity to honor targetFrameRate, which caps play at 30 frames per
    /// second. LeanTween is given room for 800 tweens.
    /// </summary>
    void Awake()
    {
        Instance = this;
        LeanTween.init(800);
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
    }

    /// <summary>
    /// UpdateTopScore sorts this list by score, and getBugID hands out its current count as the
    /// next id.
    /// </summary>
    public List<BugPositonModel> listPosition;
    public List<KillNameModel> listKillName;
    /// <summary>
    /// Update does no game work until this is true. The offline and first fake-online paths set it
    /// one second after setup.
    /// </summary>
    public bool Inited = false;

    public bool isOnlineModeActive = false;

    [HideInInspector]
    public Character BugTop1;

    [HideInInspector]
    public Character BugTop2;

    [HideInInspector]
    public Character BugTop3;

    [HideInInspector]
    public BugDefaultModel bugDefaultModel;

    /// <summary>
    /// UpdateTopScore reads this many entries from the sorted list, so listPosition must hold at
    /// least that many.
    /// </summary>
    public int numShowTopPlayer;

    public float TimeGamePlay = 0;

    public int GetTotalBot()
    {
        return _totalBot;
    }

    /// <summary>
    /// Refreshed from PlayerManager on every setup and reset; DtoGameRoom reads it through
    /// GetTotalBot.
    /// </summary>
    private int _totalBot;
    public bool _isStopGame = false;
    public bool _isOverGame = false;
    public bool _isFakeOnline = false;
    public bool _isGameRunning = false;
    float TimeEndRoom;
    float TimeOfRoom;
    /// <summary>
    /// Guards Update against re-entry: it is cleared at the start of a frame and set again at the
    /// end. The Outforcus branch returns before setting it, so Update stays blocked until a reset
    /// or fake-online setup sets it to true.
    /// </summary>
    public bool _isUpdateAllDone = true;
    public readonly float DefaultTimeCountDown = 31;

    [Header("Number DonwSize")]
    public float numberDown = 25f;

    [Header("Cheat Exp Main")]
    public float expMain = 10;

    /// <summary>
    /// Picks which of five analytics events LogFindMath sends.
    /// </summary>
    int countFindMatch = 0;

    /// <summary>
    /// Stops the frame loop, shows exception panel 4, asks MultiplayerGame to clear the room and
    /// clears isPaused so the flag is not handled again.
    /// </summary>
    public void Outforcus()
    {
        _isStopGame = true;
        Debug.Log("Outforcus Outforcus Outforcus Outforcus");

        UIException.Instance.MoveIn(4);

        MultiplayerGame.Instance.CheckClearRoom();

        isPaused = false;
    }

    [Header("Block Jump")]
    public bool _isBlockJump = false;

    public bool isPaused = false;

    /// <summary>
    /// On resume, more than 5 seconds away from an online game in progress sets isPaused, and the
    /// next Update forfeits through Outforcus. A shorter absence moves the room clock forward
    /// instead. With MultiplayerGame.TimeOfRoom at 40 and 3.2 seconds away, the new time is 40 +
    /// 3.2 + 1 = 44.2. The main character is then placed at random and the pause panel is shown.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // The pause moment is kept on the save data for the resume branch to read back.
            SaveGameManager.SaveDataGame.timeInteruptForFlower = DateTime.Now;
        }
        else
        {
            double caculTime = (DateTime.Now - SaveGameManager.SaveDataGame.timeInteruptForFlower).TotalSeconds;
            Debug.Log("caculTime : " + caculTime);
            if ((isOnlineModeActive == true) && (_isGameRunning == true)) 
            {
                if (caculTime > 5)//If > 5 sec ==> Outerforcus 
                {
                    isPaused = true;
                }
                else
                {
                        // This uses MultiplayerGame's room clock, not this class's TimeOfRoom
                        // field.
                        float flowertime = MultiplayerGame.Instance.TimeOfRoom + (float)caculTime + 1;
                        MultiplayerGame.Instance.UpdateTimeInGame(flowertime);
                        MainCharacterController.Instance.RandomPlace();

                    PanelPause.Instance.MoveIn();
                }
            }
        }
    }

    /// <summary>
    /// Skips the frame if one is already in progress or the game is stopped. An online pause goes
    /// to Outforcus; otherwise, once Inited, the steps for the current mode run.
    /// </summary>
    void Update()
    {
        if (_isUpdateAllDone == false) return;
        if (_isStopGame == true) return;
        _isUpdateAllDone = false;

        if ((isOnlineModeActive == true) && (isPaused == true))
        {
            Outforcus();
            return;
        }

        if (Inited)
        {
            if (isOnlineModeActive == true)
            {
                if (_isFakeOnline == false)
                {
                    // With no network the game is stopped and panel 5 is shown, but the rest of
                    // this frame still runs. Later frames return at the stop-flag check.
                    if (!NorreraGameManager.Instance.CheckNetWork())
                    {
                        _isStopGame = true;
                        Debug.Log("<===## Error No Internet!");
                        UIException.Instance.MoveIn(5);
                    }
                    // In a real match, multiplayer state is updated before the local character and
                    // bots move, and this branch does not advance the local TimeOfRoom clock.
                    MultiplayerGame.Instance.UpdateMulti();

                    UpdateMainChar();
                    PlayerManager.Instance.UpdateBotRef();
                    PlayerManager.Instance.UpdatePlayer();
                    UpdateTopScore();
                }
                else
                {
                    // A fake match runs like offline play: there is no network check or sync, and
                    // the local TimeOfRoom clock advances by the frame time and is pushed to
                    // MultiplayerGame.
                    UpdateMainChar();
                    PlayerManager.Instance.UpdateBotRef();
                    UpdateTopScore();

                    TimeOfRoom += Time.deltaTime;
                    MultiplayerGame.Instance.UpdateTimeInGame(TimeOfRoom);
                }
            }
            else
            {
                // These are the same steps as the fake online branch.
                UpdateMainChar();
                PlayerManager.Instance.UpdateBotRef();
                UpdateTopScore();

                TimeOfRoom += Time.deltaTime;
                MultiplayerGame.Instance.UpdateTimeInGame(TimeOfRoom);
            }

            TextKillManager.Instance.UpdateTextKill();
            // Marks that a frame has been played; CreateOnlineMatch's 12-second check and
            // OnApplicationPause read this flag.
            _isGameRunning = true;
        }

        _isUpdateAllDone = true;
    }

    /// <summary>
    /// Init runs one second after Start through a MEC delayed call, not inside Start itself.
    /// </summary>
    void Start()
    {
        Timing.CallDelayed(1f, () =>
        {
            Init();

            Debug.Log("<=====###### Init Game");

        });
    }

    /// <summary>
    /// Lets ExceptionInit run only once, and stops CreateOnlineMatch's timeout from calling it
    /// again.
    /// </summary>
    private bool _isExceptionInit = false;

    /// <summary>
    /// Order matters here: InitDesign fills bugDefaultModel before CameraControl.OnInit reads its
    /// Camera value. Inited stays false until the chosen mode's setup finishes.
    /// </summary>
    public void Init()
    {
        PanelInGame.Instance.UIInGameMoveIn();

        defaultItemList = new BugDefaultItemList();

        InitDesign();

        //Init map Online
        listPosition = new List<BugPositonModel>();
        listKillName = new List<KillNameModel>();
        Inited = false;
        MusicGameController.Instance.MusicBackGroudStop();
        MusicGameController.Instance.MusicInGamePlay();
        _isOverGame = false;

        _totalBot = PlayerManager.Instance.GetTotalBot();

        SaveGameManager.SaveDataGame.Name = DataMenuToPlay.Instance.BugName;
        SaveGameManager.SaveGame();

        NameBugManager.Instance.Init();

        ParticalManager.Instance.Init();

        // Food is only created when none exists, so a repeated setup keeps the food already in
        // place.
        if (FoodManager.Instance._listFood.Count < 1)
        {
            FoodManager.Instance.Init();
            FoodManager.Instance.AddFood();
        }

        UIManager.Instance.Init();

        isOnlineModeActive = DataMenuToPlay.Instance.IsOnlineMode;

        TimeOfRoom = 0;
        // This is only the start value; both fake-online paths replace it with the remote match
        // length.
        TimeEndRoom = DataMenuToPlay.Instance.TimeEndRoom;
        MultiplayerGame.Instance.TimeEndRoom = DataMenuToPlay.Instance.TimeEndRoom;

        MultiplayerGame.Instance.CreateArrowTopAndTimeRemain();

        if ((isOnlineModeActive == true))
        {
            Debug.Log("1. Get_OnlineMode_Active : " + FirebaseRemoteController.Instance.Get_OnlineMode_Active());
            Debug.Log("2. QualitySettingManager.Instance.IsDisableOnline() : " + QualitySettingManager.Instance.IsDisableOnline());
            Debug.Log("3. SaveGameManager.SaveDataGame._isDoneTutorial : " + SaveGameManager.SaveDataGame._isDoneTutorial);
            Debug.Log("4. MultiplayerGame.Instance._count_fake_online : " + MultiplayerGame.Instance._count_fake_online);
            Debug.Log("5. FirebaseManager.Instance.IsFirebaseAvailable() : " + FirebaseManager.Instance.IsFirebaseAvailable());
            // Any one of these forces a fake match: remote online flag 0, online disabled by
            // quality settings, tutorial not finished, a pending fake count above 0, or Firebase
            // unavailable. Each forced match lowers the pending count, floored at 0. A count of 2
            // becomes 1, which forces the next game too, while 0 stays 0.
            if (FirebaseRemoteController.Instance.Get_OnlineMode_Active() == 0 || QualitySettingManager.Instance.IsDisableOnline() || !SaveGameManager.SaveDataGame._isDoneTutorial || MultiplayerGame.Instance._count_fake_online > 0 || !FirebaseManager.Instance.IsFirebaseAvailable())
            {
                MultiplayerGame.Instance._count_fake_online--;
                if (MultiplayerGame.Instance._count_fake_online < 0)
                {
                    MultiplayerGame.Instance._count_fake_online = 0;
                }
                InitOnlineFakeFirst();
            }
            else
            {
                // The first entry is a mode: 1 means per-game chances follow in the list, and any
                // other value always starts a real match. The list must not be empty.
                List<int> CONTROL_BALANCEs = FirebaseRemoteController.Instance.GetFIREBASE_CONTROL_BALANCE();
                if (CONTROL_BALANCEs[0] == 0)
                {
                    CreateOnlineMatch();
                }
                else if (CONTROL_BALANCEs[0] == 1)
                {
                    // The play counter picks the entry and is clamped to the last index. With [1,
                    // 30, 60] and counter 1, the entry is 30, and a StartValue of 0–99 starts a
                    // real match when it is below 31, a 31 in 100 chance. Counter 5 clamps to 2
                    // and gives 61 in 100. Counter 0 reads the mode entry itself.
                    if (DataMenuToPlay.Instance.CountOnlinePlay > CONTROL_BALANCEs.Count - 1)
                    {
                        DataMenuToPlay.Instance.CountOnlinePlay = CONTROL_BALANCEs.Count - 1;
                    }
                    int StartValue = UnityEngine.Random.Range(0, 100);
                    Debug.Log(string.Format("<===### Check BALANCE : {0}/{1}", CONTROL_BALANCEs[DataMenuToPlay.Instance.CountOnlinePlay], StartValue));
                    if (StartValue < CONTROL_BALANCEs[DataMenuToPlay.Instance.CountOnlinePlay] + 1)
                    {
                        CreateOnlineMatch();
                    }
                    else
                    {
                        InitOnlineFakeFirst();
                    }
                }
                else
                {
                    CreateOnlineMatch();
                }
            }
            // Counts every online-mode setup, whichever kind of match it produced.
            DataMenuToPlay.Instance.CountOnlinePlay++;
        }
        else
        {
            // The offline path builds the bombs and managers directly and logs the offline
            // analytics event.
            BoomManager.Instance.Init();
            BoomManager.Instance.AddBoomOffLine();
            MainCharacterController.Instance.Init(0);
            SearchFoodManager.Instance.Init();
            MapManager.Instance.Init();
            PlayerManager.Instance.Init();
            CameraControl.Instance.OnInit(bugDefaultModel.Camera);
            TextKillManager.Instance.Init();
            ScoreManager.Instance.Init();
            // Inited is set a second later, after the loading screen ends, so Update waits until
            // then.
            Timing.CallDelayed(1f, () =>
            {
                LoadingWaiting.Instance.EndWaiting();
                Inited = true;
            });
            LogFindMath(AnalyticConstant.EVENT_OFFLINE);
        }

        // The first game in either mode marks the tutorial done, so later online games are no
        // longer forced into a fake match for that reason.
        if (!SaveGameManager.SaveDataGame._isDoneTutorial)
        {
            SaveGameManager.SaveDataGame._isDoneTutorial = true;
            SaveGameManager.SaveGame();
        }
    }

    /// <summary>
    /// Starts matchmaking. If 12 seconds later no frame has run and no fallback has happened yet,
    /// ExceptionInit switches to a fake match.
    /// </summary>
    public void CreateOnlineMatch()
    {
        _totalBot = PlayerManager.Instance.GetTotalBot();
        MultiplayerGame.Instance.Init();
        FirebaseManager.Instance.StartFindMatchUpdate();
        Timing.CallDelayed(12f, () =>
        {
            if (_isGameRunning == false && _isExceptionInit == false)
            {
                Debug.Log("Game Is Exception Init");
                ExceptionInit();
            }
            else
            {
                Debug.Log("Game Is Running");
            }
        }); //wait for at least 12 second to find party online
    }

    /// <summary>
    /// Counter values 0–4 send events 1–5 in order. From the sixth call on, the counter is pinned
    /// to 5, which matches no case, so nothing is logged and the counter cannot grow without bound.
    /// </summary>
    public void LogFindMath(string valueLog)
    {
        if (countFindMatch > 5) countFindMatch = 5;
        switch (countFindMatch)
        {
            case 0:
                FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_EVENT_CHART_PLAY_1(valueLog);
                break;
            case 1:
                FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_EVENT_CHART_PLAY_2(valueLog);
                break;
            case 2:
                FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_EVENT_CHART_PLAY_3(valueLog);
                break;
            case 3:
                FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_EVENT_CHART_PLAY_4(valueLog);
                break;
            case 4:
                FirebaseModuleManagerController.Instance.Analytic_GC.LogEvent_EVENT_CHART_PLAY_5(valueLog);
                break;
        }
        countFindMatch++;
    }

    /// <summary>
    /// The fallback after a failed match search. It stops the loop, clears the map and repeats
    /// Init's common setup without the UI entry or game music. It then hands over to
    /// InitOnlineFakeFirst, which lets Update run again.
    /// </summary>
    public void ExceptionInit()
    {
        if (_isExceptionInit)
            return;

        _isExceptionInit = true;
        Debug.Log("<=====###### ExceptionInit ExceptionInit ExceptionInit");
        _isStopGame = true;
        RemoveAllThingInMap();

        defaultItemList = new BugDefaultItemList();

        InitDesign();

        listPosition = new List<BugPositonModel>();
        listKillName = new List<KillNameModel>();

        TextKillManager.Instance.Init();

        Inited = false;
        MusicGameController.Instance.MusicBackGroudStop();
        _isOverGame = false;

        _totalBot = PlayerManager.Instance.GetTotalBot();

        SaveGameManager.SaveDataGame.Name = DataMenuToPlay.Instance.BugName;
        SaveGameManager.SaveGame();

        NameBugManager.Instance.Init();

        ParticalManager.Instance.Init();

        if (FoodManager.Instance._listFood.Count < 1)
        {
            FoodManager.Instance.Init();
            FoodManager.Instance.AddFood();
        }

        UIManager.Instance.Init();

        InitOnlineFakeFirst();

        DataMenuToPlay.Instance.CountOnlinePlay++;

    }

    /// <summary>
    /// Fake match for the first game: it stops matchmaking, spawns offline bombs, sets up the
    /// managers and makes Update runnable at once, while Inited waits one second.
    /// </summary>
    public void InitOnlineFakeFirst()
    {
        _isFakeOnline = true;
        Debug.Log("<===### InitOnlineFake: " );

        _totalBot = PlayerManager.Instance.GetTotalBot();

        FirebaseManager.Instance.StopFindMatch();

        BoomManager.Instance.AddBoomOffLine();

        MainCharacterController.Instance.Init(0);
        SearchFoodManager.Instance.Init();
        MapManager.Instance.Init();
        PlayerManager.Instance.Init();
        CameraControl.Instance.OnInit(bugDefaultModel.Camera);
        TextKillManager.Instance.Init();
        ScoreManager.Instance.Init();
        TimeEndRoom = FirebaseRemoteController.Instance.Get_Match_Seconds();


        // The local clock starts at a random 0 to 30 seconds; Update advances it and pushes it to
        // MultiplayerGame.
        TimeOfRoom = UnityEngine.Random.Range(0f, 30f);
        Timing.CallDelayed(1.5f, () =>
        {
            PanelInGame.Instance.UIInGameMoveIn();

        });

        _isStopGame = false;
        _isUpdateAllDone = true;
        Timing.CallDelayed(1f, () =>
      {
          LoadingWaiting.Instance.EndWaiting();
          Inited = true;
      });
        LogFindMath(AnalyticConstant.EVENT_FAKE_ONLINE);
    }

    /// <summary>
    /// Restart for offline play: it destroys players and name labels, clears particles, positions
    /// and kill texts, then rebuilds the players and the main character. Unlike
    /// RemoveAllThingInMap, it leaves bombs, bot references and BOTManager alone, and it sets
    /// Inited at once with no delay.
    /// </summary>
    public void ResetGameOffline()
    {
        _isOverGame = false;

        _totalBot = PlayerManager.Instance.GetTotalBot();

        foreach (PlayerCharacter item in PlayerManager.Instance._listPlayer)
        {
            if (item != null)
            {
                // The coroutine is killed before its object is destroyed, so it no longer runs for
                // that player.
                Timing.KillCoroutines(item.coroOnlive);
                Destroy(item.gameObject);
            }
        }

        PlayerManager.Instance._listPlayer = new List<PlayerCharacter>();

        foreach (TextMesh item in NameBugManager.Instance._listText)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }

        NameBugManager.Instance._listText = new List<TextMesh>();

        ParticalManager.Instance.RemoveAllParticle();
        listPosition = new List<BugPositonModel>();
        listKillName = new List<KillNameModel>();
        TextKillManager.Instance.ResetTextKill();
        PlayerManager.Instance.Init();
        MainCharacterController.Instance.ReInitMain();
        TimeEndRoom = FirebaseRemoteController.Instance.Get_Match_Seconds();
        TimeOfRoom = 0;
        _isStopGame = false;
        _isUpdateAllDone = true;
        Inited = true;
    }

    /// <summary>
    /// Fake match on a reset: it keeps the map, re-creates the main character and players, starts
    /// the clock at a random 0 to 15 seconds and sets Inited at once.
    /// </summary>
    public void InitOnlineFake()
    {
        FirebaseManager.Instance.StopFindMatch();
        _isFakeOnline = true;
        _totalBot = PlayerManager.Instance.GetTotalBot();
        Debug.Log("<===### InitOnlineFake: : " + _totalBot);
        MainCharacterController.Instance.ReInitMain();
        PlayerManager.Instance.Init();
        TimeEndRoom = FirebaseRemoteController.Instance.Get_Match_Seconds();
        TimeOfRoom = UnityEngine.Random.Range(0f, 15f);
        Timing.CallDelayed(1.5f, () =>
        {
            PanelInGame.Instance.UIInGameMoveIn();
            if (GameDefineConstant.Instance.particalBg == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
            {
                PanelButton.Instance.Panel_Main_menu_effect.gameObject.SetActive(false);
            }
            // Fades the start-screen background and loading animation from alpha 1 to 0 over half
            // a second. It then stops the background from catching touches and hides the panel.
            LeanTween.value(1f, 0f, 0.5f)
                     .setEaseLinear()
                     .setOnUpdate((value) =>
                     {
                         Color c = StartGameManager.Instance.ImgBackGroup.color;
                         c.a = value;
                         StartGameManager.Instance.ImgBackGroup.color = c;
                         StartGameManager.Instance.skeLoading.color = c;
                     }).setOnComplete(() =>
                     {
                         StartGameManager.Instance.ImgBackGroup.raycastTarget = false;
                         StartGameManager.Instance.skeLoading.gameObject.SetActive(false);
                         StartGameManager.Instance.DisActivePanel();
                     });
        });

        _isStopGame = false;
        _isUpdateAllDone = true;
        Inited = true;
        LogFindMath(AnalyticConstant.EVENT_FAKE_ONLINE);
    }

    /// <summary>
    /// Makes the same choice as Init but without the tutorial test, and uses StartGameManager's
    /// play counter instead of DataMenuToPlay's. A real match restarts through
    /// MultiplayerGame.InitReset, and Inited is left false here.
    /// </summary>
    public void ResetGameOnline()
    {

        Inited = false;
        RemoveAllThingInMap();
        if (FirebaseRemoteController.Instance.Get_OnlineMode_Active() == 0 || QualitySettingManager.Instance.IsDisableOnline() || MultiplayerGame.Instance._count_fake_online > 0 || !FirebaseManager.Instance.IsFirebaseAvailable())
        {
            MultiplayerGame.Instance._count_fake_online--;
            if (MultiplayerGame.Instance._count_fake_online < 0)
            {
                MultiplayerGame.Instance._count_fake_online = 0;
            }
            InitOnlineFake();
        }
        else
        {
            List<int> CONTROL_BALANCEs = FirebaseRemoteController.Instance.GetFIREBASE_CONTROL_BALANCE();
            Debug.Log(string.Format("<===### BALANCE {0}/{1}", CONTROL_BALANCEs[0].ToString(), StartGameManager.Instance.countOnlinePlay.ToString()));
            if (CONTROL_BALANCEs[0] == 1)
            {
                if (StartGameManager.Instance.countOnlinePlay > CONTROL_BALANCEs.Count - 1)
                {
                    StartGameManager.Instance.countOnlinePlay = CONTROL_BALANCEs.Count - 1;
                }
                int StartValue = UnityEngine.Random.Range(0, 100);
                Debug.Log(string.Format("<===### Check BALANCE : {0}/{1}", CONTROL_BALANCEs[StartGameManager.Instance.countOnlinePlay], StartValue));
                if (StartValue < CONTROL_BALANCEs[StartGameManager.Instance.countOnlinePlay] + 1)
                {
                    _isFakeOnline = false;
                    MultiplayerGame.Instance.InitReset();
                    _isOverGame = false;
                }
                else
                {
                    InitOnlineFake();
                }
            }
            else
            {
                _isFakeOnline = false;
                MultiplayerGame.Instance.InitReset();
                _isOverGame = false;
            }
        }
        StartGameManager.Instance.countOnlinePlay++;
    }

    /// <summary>
    /// Destroys every player and name label, removes and reinitializes bombs, and clears bot
    /// references, particles, lists and bots. It then re-enables Update but does not change Inited.
    /// </summary>
    public void RemoveAllThingInMap()
    {
        foreach (PlayerCharacter item in PlayerManager.Instance._listPlayer)
        {
            if (item != null)
            {
                Timing.KillCoroutines(item.coroOnlive);
                Destroy(item.gameObject);
            }
        }

        PlayerManager.Instance._listPlayer = new List<PlayerCharacter>();

        foreach (TextMesh item in NameBugManager.Instance._listText)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
        BoomManager.Instance.RemoveAllBoom();
        BoomManager.Instance.Init();

        NameBugManager.Instance._listText = new List<TextMesh>();
        MainCharacterController.Instance.botRefArea = new List<int>();
        ParticalManager.Instance.RemoveAllParticle();
        listPosition = new List<BugPositonModel>();
        listKillName = new List<KillNameModel>();
        TextKillManager.Instance.ResetTextKill();
        BOTManager.Instance.RemoveAllBot();
        _totalBot = PlayerManager.Instance.GetTotalBot();
        _isStopGame = false;
        _isUpdateAllDone = true;
    }

    /// <summary>
    /// Queues a killer and victim pair and tells TextKillManager to start clearing.
    /// </summary>
    public void AddTextKill(string BugKill, string BugDie)
    {
        KillNameModel model = new KillNameModel(BugKill, BugDie);
        listKillName.Add(model);
        TextKillManager.Instance.startClear = true;
    }

    /// <summary>
    /// Joystick axes map to x and y, with z at 0. On the keyboard, Space jumps, Q stops the game
    /// and opens game over, and E clears the stop flag. The camera is updated after the character
    /// moves.
    /// </summary>
    public void UpdateMainChar()
    {
        Vector3 _moveHorizon = new Vector3(CnInputManager.GetAxisRaw("Horizontal"),
                                CnInputManager.GetAxisRaw("Vertical"),
                                0.0f);
        MainCharacterController.Instance.UpdateMainRun(_moveHorizon);
        MainCharacterController.Instance.CheckJumpTouch();

        if (Input.GetKeyDown(KeyCode.Space))
        {
            MainCharacterController.Instance.Jump();
        };

        if (Input.GetKeyDown(KeyCode.Q))
        {
            _isStopGame = true;
            PanelInGame.Instance.GameOver();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            _isStopGame = false;
        }
        CameraControl.Instance.UpdateCamare();
    }

    public List<int> _listTop;

    /// <summary>
    /// Rebuilt each frame. OrderByDescending is stable, so equal scores keep listPosition's order.
    /// The first three ranks also fill BugTop1–3, and rank 1 drives the top arrow.
    /// </summary>
    public void UpdateTopScore()
    {
        _listTop = new List<int>();
        List<BugPositonModel> _listMaxscore = listPosition.OrderByDescending(id => id.character.bugScore).ToList();
        for (int i = 0; i < numShowTopPlayer; i++)
        {
            if (i == 0)
            {
                BugTop1 = _listMaxscore[i].character;
                MultiplayerGame.Instance.UpdateArrowTop1Pos(BugTop1.transform);
            }

            if (i == 1)
            {
                BugTop2 = _listMaxscore[i].character;
            }
            if (i == 2)
            {
                BugTop3 = _listMaxscore[i].character;
            }
            ScoreManager.Instance.UpdateScore(_listMaxscore[i].character.BugName, _listMaxscore[i].character.bugScore, i, _listMaxscore[i].character.BugType, _listMaxscore[i].character.BugFlagId);
            _listTop.Add(_listMaxscore[i].character.BugID);
        }

        UpdateIconForTop();
    }

    /// <summary>
    /// Expects BugTop1–3 to be set. Icon slots 0–2 mark the ranks. Slot 5 marks the revenger,
    /// checked against ranks 1 to 3 in order, and the first match wins.
    /// </summary>
    public void UpdateIconForTop()
    {
        NameBugManager.Instance.ActiveIcon(BugTop1, 0);
        NameBugManager.Instance.ActiveIcon(BugTop2, 1);
        NameBugManager.Instance.ActiveIcon(BugTop3, 2);
        if (MainCharacterController.Instance.BugRevenger != null)
        {
            if(MainCharacterController.Instance.BugRevenger.BugID == BugTop1.BugID)
                NameBugManager.Instance.ActiveIcon(BugTop1, 5);
            else
                if(MainCharacterController.Instance.BugRevenger.BugID == BugTop2.BugID)
                    NameBugManager.Instance.ActiveIcon(BugTop2, 5);
                else
                    if(MainCharacterController.Instance.BugRevenger.BugID == BugTop3.BugID)
                        NameBugManager.Instance.ActiveIcon(BugTop3, 5);
        }
    }

    /// <summary>
    /// A linear search over the most recent ranking.
    /// </summary>
    public bool BugInTop(int id)
    {
        List<int> tops = _listTop;
        foreach (int item in tops)
        {
            if (item == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns -1 when no ranking exists yet.
    /// </summary>
    public int BugTopOne()
    {
        if (_listTop.Count > 0)
            return _listTop[0];
        return -1;
    }

    /// <summary>
    /// Ignores z, so (0,0,5) and (3,4,-2) are 5 apart.
    /// </summary>
    public float BugDistance(Vector3 positionA, Vector3 positionB)
    {
        Vector2 tempPose = new Vector2(positionA.x, positionA.y);
        Vector2 tempPose2 = new Vector2(positionB.x, positionB.y);

        return Vector2.Distance(tempPose, tempPose2);
    }

    public int getBugID()
    {
        return listPosition.Count;
    }

    /// <summary>
    /// Requires a non-empty item list.
    /// </summary>
    public BugDefault getBugDefault()
    {
        return defaultItemList.itemList[0];
    }

    /// <summary>
    /// Turns the first design row's text fields into numbers. float.Parse uses the invariant
    /// culture, and text that does not parse throws.
    /// </summary>
    private void InitDesign()
    {
        // A new model is made on each call, so code holding the previous one keeps the old values.
        bugDefaultModel = new BugDefaultModel();

        BugDefault bugDefault = getBugDefault();
        bugDefaultModel.Scale = float.Parse(bugDefault.Scale, CultureInfo.InvariantCulture);
        bugDefaultModel.Speed = float.Parse(bugDefault.Speed, CultureInfo.InvariantCulture);
        bugDefaultModel.Camera = float.Parse(bugDefault.Camera, CultureInfo.InvariantCulture);
        bugDefaultModel.JumpSpeedMultiply = float.Parse(bugDefault.JumpSpeedMultiply, CultureInfo.InvariantCulture);
        bugDefaultModel.JumpSpeed = float.Parse(bugDefault.JumpSpeed, CultureInfo.InvariantCulture);
        bugDefaultModel.BuffSpeed = float.Parse(bugDefault.BuffSpeed, CultureInfo.InvariantCulture);
        bugDefaultModel.TimeStartBuff = float.Parse(bugDefault.TimeStartBuff, CultureInfo.InvariantCulture);
        bugDefaultModel.TimeEndBuff = float.Parse(bugDefault.TimeEndBuff, CultureInfo.InvariantCulture);
        // DieFood is the one value converted by DesignHelper.ExcelToInt instead of float.Parse.
        bugDefaultModel.DieFood = DesignHelper.ExcelToInt(bugDefault.DieFood);
        bugDefaultModel.TimeJumpUp = float.Parse(bugDefault.TimeJumpUp, CultureInfo.InvariantCulture);
        bugDefaultModel.TimeJumpDown = float.Parse(bugDefault.TimeJumpDown, CultureInfo.InvariantCulture);
        bugDefaultModel.JumpHight = float.Parse(bugDefault.JumpHight, CultureInfo.InvariantCulture);
    }
}
