/*
 * Runs one online match session. OnFindMatchResult joins a found room or creates one, then after a
 * one-second delay sets up the local GameSessionUser, the scene managers and the room and
 * user-list listeners. It then sets mIsInit, which lets UpdateMulti start working. From then on,
 * each UpdateMulti call does these steps in order: upload changed local fields, poll the user
 * list, apply any flagged user-list change, alternate bot-reference upload and download, and align
 * TimeOfRoom with the host. mCurrentRoom and mCurrentUser are shared by all of these steps. The
 * role of host passes between players in RemovePlayerBug. The class also places the off-screen
 * marker arrows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerGame : MonoBehaviour {
	
	[HideInInspector]
  	public int MaxRoom = 5;
	[HideInInspector]
  	public int MaxUserInRoom = 5;




	/// <summary>
	/// Assigned in Awake, so the most recently awakened instance is the one other code reaches.
	/// </summary>
	public static MultiplayerGame Instance;
	public float UpdateUserListDelay = 0.15f;
  	public float UpdateBotListDelay = 0.15f;
  	public float UpdateServerDelay = 0.1f;
  	public float UpdateServerTimeDelay = 1f;
	/// <summary>
	/// Seconds elapsed in the current match. The host advances it, and other players pull it toward
	/// the host's value in UpdateMulti; UpdateTimeInGame compares it against TimeEndRoom.
	/// </summary>
	public float TimeOfRoom;
    string InfoBoom = string.Empty;

    float _UpdateJumpTimeDelay;
	/// <summary>
	/// Local copy of the room being played. OnRoomChanged updates only its user count and change
	/// time; its user list is what GameUpdateUserList, CheckHost and RemovePlayerBug walk.
	/// </summary>
	public GameRoom mCurrentRoom;

	private float mCurrentUpdateUserListDelay;
	private float mCurrentUpdateBotListDelay;
	private float mCurrentUpdateServerDelay;
	private float mCurrentUpdateServerTime;

	private bool mIsWaitingForUpdateUserList;
	private bool mIsWaitingForUpdateBotList;

	/// <summary>
	/// Set by OnUserListChanged and consumed, then cleared, by the next UpdateMulti call.
	/// </summary>
	private bool mIsUserListChanged;
	private bool mIsBotListChanged;
	[HideInInspector]
	public bool isOnFindMatch = true;
	/// <summary>
	/// The local player's record as sent to the server. Init creates it only once, and later rounds
	/// reuse it with fresh ids.
	/// </summary>
	public GameSessionUser mCurrentUser;

	/// <summary>
	/// True while an upload cycle is in progress. The paired Done flag ends the cycle, and
	/// UploadUserDataToServer also forces it when its timer runs out.
	/// </summary>
	public bool mOnUploadUserDataToServer = false;
	public bool mOnUploadUserDataToServerDone = false;

	/// <summary>
	/// True while a user-list request is pending. Once the Done flag turns true, DownloadFromServer
	/// measures the round trip into mDownloadDelay.
	/// </summary>
	public bool mOnDownloadFromServer = false;
	public bool mOnDownloadFromServerDone = false;

	/// <summary>
	/// Holds the ".sv": "timestamp" entry, the Firebase Realtime Database placeholder for a
	/// server-side timestamp.
	/// </summary>
	private Dictionary<string, object> mTimeStampObj;

	/// <summary>
	/// Gates UpdateMulti. It is set only at the end of the delayed setup in OnFindMatchResult.
	/// </summary>
	private bool mIsInit = false;

	private System.DateTime mBeginUploadTime;
	private System.DateTime mBeginDownloadTime;

	public float mUploadDelay;
	/// <summary>
	/// Seconds of the last completed user-list round trip. Non-host players add it, plus one
	/// second, to the host's clock.
	/// </summary>
	public float mDownloadDelay;
	public bool mOnWaitJump;
    public UnityEngine.UI.Text txtBoom;
    public UnityEngine.UI.Text txtHost;
    public UnityEngine.UI.Text txtHour;
    public UnityEngine.UI.Text txtMinutes;
    int MagicBOTNumber = 10;
    /// <summary>
    /// Match length in seconds from remote config; the match ends once TimeOfRoom exceeds it.
    /// </summary>
    public float TimeEndRoom;
    public GameObject timeRemain;
    public GameObject timeCountdown;
    public UnityEngine.UI.Text txtTimeCountMin;
	public UnityEngine.UI.Text txtTimeCountSec;
	public UnityEngine.UI.Text textTimeRemain;
	public string ListBotNameInfo;
	Coroutine corSFXTimeCount;
	/// <summary>
	/// Last countdown second for which the tick sound was played, so the sound plays once per
	/// second and not once per frame.
	/// </summary>
	int timeCurOld;
	public Image arrowTop1;
	public Image arrowKiller;
	public Image arrowMain;
	public Image iconTop1;
	public Image iconKiller;

    void Awake() {
		Instance = this;
    }
    /// <summary>
    /// Hides the time banners by setting their CanvasGroup alpha to zero and hides the five marker
    /// images by setting their colour alpha to zero. Both timeRemain and timeCountdown need a
    /// CanvasGroup component.
    /// </summary>
    public void CreateArrowTopAndTimeRemain() {
		timeRemain.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
		timeCountdown.gameObject.GetComponent<CanvasGroup>().alpha=0f;
		
		Color colorOri = arrowTop1.color;
		colorOri.a = 0;
		arrowTop1.color = colorOri;

		colorOri = arrowKiller.color;
		colorOri.a = 0;
		arrowKiller.color = colorOri;

		colorOri = iconKiller.color;
		colorOri.a = 0;
		iconKiller.color = colorOri;

		colorOri = iconTop1.color;
		colorOri.a = 0;
		iconTop1.color = colorOri;

		colorOri = arrowMain.color;
		colorOri.a = 0;
		arrowMain.color = colorOri;
	}

	/// <summary>
	/// Restores the network timers to their starting values. TimeoutUpdateDownload starts at 0.3
	/// here, but after the first download cycle DownloadFromServer resets it to 2. TimeSynBot
	/// shares the remote sync interval with TimeSynpotServer.
	/// </summary>
	public void ResetDefaultTime() {
		TimeUpLoadServer = TimeUpLoadServerDefault;
		TimeSynpotServerDefault = FirebaseRemoteController.Instance.Get_TimeSynpot_Server();
		TimeSynpotServer = TimeSynpotServerDefault;
		TimeoutUpdateDownload = 0.3f;
		TimeOutDownLoad = TimeOutDownLoadDefault;
		TimeClearListKilledDefault = 3f;
		TimeClearListKilled = 3f;
		MaxRoom = FirebaseRemoteController.Instance.Get_CC_Room_Limit();
		TimeSynBot = TimeSynpotServerDefault;
		Debug.Log("<====##### TimeSynpotServer : " + TimeSynpotServer);
	}

	/// <summary>
	/// Points the top-player marker at gameTran when it is off screen. In viewport coordinates the
	/// screen spans 0 to 1 on each axis, so any point strictly inside hides the arrow and icon, and
	/// any other point shows them.
	/// </summary>
	public void UpdateArrowTop1Pos(Transform gameTran) {
		Vector3 pos = Camera.main.WorldToViewportPoint(gameTran.position);
		//	Arrow appear
		if(pos.x < 1f && pos.x > 0f && pos.y > 0f && pos.y < 1) {
			//	disappear
			Color colorOri = arrowTop1.color;
			colorOri.a = 0;
			arrowTop1.color = colorOri;

			colorOri = iconTop1.color;
			colorOri.a = 0;
			iconTop1.color = colorOri;
		}
		else {
			Color colorOri = arrowTop1.color;
			colorOri.a = 1;
			arrowTop1.color = colorOri;

			colorOri = iconTop1.color;
			colorOri.a = 1;
			iconTop1.color = colorOri;
		}
		// Angle 0 means left edge, 90 bottom, 180 right and 270 top. In the bottom-left and
		// top-right corners the x-versus-y comparison picks the edge. For example, (-0.5, -0.2)
		// gives 0 and (1.2, 1.5) gives 180. The other two corners fall through to the x checks.
		float angle = 0f;
		Vector2 plusPos = new Vector2(0f, 0f);
		if(pos.y < 0f && pos.x < 0f) {
			if(pos.x < pos.y) {
				angle = 0f;
				plusPos.Set(40f, 0f);
			}
			else {
				angle = 90f;
				plusPos.Set(0f, 30f);
			}
		}
		else if(pos.y > 1f && pos.x > 1f) {
			if(pos.x < pos.y) {
				angle = 180f;
				plusPos.Set(-40f, 0f);
			}
			else {
				angle = 270f;
				plusPos.Set(0f, -30f);
			}
		}
		else if(pos.x < 0f) {
			angle = 0f;
			plusPos.Set(40f, 0f);
		}
		else if(pos.x > 1f) {
			angle = 180f;
			plusPos.Set(-40f, 0f);
		}
		else if(pos.y < 0f) {
			angle = 90f;
			plusPos.Set(0f, 30f);
		}
		else if(pos.y > 1f) {
			angle = 270f;
			plusPos.Set(0f, -30f);
		}
		// The marker is kept a small margin inside the screen, and the icon is then moved 40 or 30
		// pixels inward from the arrow along the chosen edge.
		Vector3 clampPos = new Vector3(Mathf.Clamp(pos.x, 0.02f, 0.98f), Mathf.Clamp(pos.y, 0.03f, 0.97f), pos.z);
		Vector3 PosInViewPort = Camera.main.ViewportToScreenPoint(clampPos);
		arrowTop1.rectTransform.position = PosInViewPort;
		PosInViewPort.x += plusPos.x;
		PosInViewPort.y += plusPos.y;
		iconTop1.rectTransform.position = PosInViewPort;
		// The arrow graphic is rotated by the edge angle plus 90 through SetEulerZ.
		arrowTop1.rectTransform.SetEulerZ(angle + 90f);
	}

	/// <summary>
	/// Same placement rules as UpdateArrowTop1Pos, applied to the killer arrow and icon. A change
	/// to one method needs the same change in the other.
	/// </summary>
	public void UpdateArrowKillerPos(Transform gameTran) {
		Vector3 pos = Camera.main.WorldToViewportPoint(gameTran.position);

		//	Arrow appear
		if(pos.x < 1f && pos.x > 0f && pos.y > 0f && pos.y < 1) {
			//	disappear
			Color colorOri = arrowKiller.color;
			colorOri.a = 0;
			arrowKiller.color = colorOri;

			colorOri = iconKiller.color;
			colorOri.a = 0;
			iconKiller.color = colorOri;
		}
		else {
			Color colorOri = arrowKiller.color;
			colorOri.a = 1;
			arrowKiller.color = colorOri;

			colorOri = iconKiller.color;
			colorOri.a = 1;
			iconKiller.color = colorOri;
		}

		float angle = 0f;
		Vector2 plusPos = new Vector2(0f, 0f);
		if(pos.y < 0f && pos.x < 0f) {
			if(pos.x < pos.y) {
				angle = 0f;
				plusPos.Set(40f, 0f);
			}
			else {
				angle = 90f;
				plusPos.Set(0f, 30f);
			}
		}
		else if(pos.y > 1f && pos.x > 1f) {
			if(pos.x < pos.y) {
				angle = 180f;
				plusPos.Set(-40f, 0f);
			}
			else {
				angle = 270f;
				plusPos.Set(0f, -30f);
			}
		}
		else if(pos.x < 0f) {
			angle = 0f;
			plusPos.Set(40f, 0f);
		}
		else if(pos.x > 1f) {
			angle = 180f;
			plusPos.Set(-40f, 0f);
		}
		else if(pos.y < 0f) {
			angle = 90f;
			plusPos.Set(0f, 30f);
		}
		else if(pos.y > 1f) {
			angle = 270f;
			plusPos.Set(0f, -30f);
		}
		Vector3 clampPos = new Vector3(Mathf.Clamp(pos.x, 0.02f, 0.98f), Mathf.Clamp(pos.y, 0.03f, 0.97f), pos.z);
		Vector3 PosInViewPort = Camera.main.ViewportToScreenPoint(clampPos);
		arrowKiller.rectTransform.position = PosInViewPort;
		PosInViewPort.x += plusPos.x;
		PosInViewPort.y += plusPos.y;
		iconKiller.rectTransform.position = PosInViewPort;
		arrowKiller.rectTransform.SetEulerZ(angle + 90f);
	}

	/// <summary>
	/// Places the local player's direction arrow around the character's screen position, pointing
	/// along the raw joystick axes.
	/// </summary>
	public void UpdateArrowMainPos(Transform gameTran) {
		Vector3 pos = Camera.main.WorldToViewportPoint(gameTran.position);
		Vector3 PosInViewPort = Camera.main.ViewportToScreenPoint(pos);

		Vector3 direction = new Vector3(CnControls.CnInputManager.GetAxisRaw("Horizontal"), CnControls.CnInputManager.GetAxisRaw("Vertical"), 0);
		
		// The arrow shows only while both components of vectorMove are nonzero, so movement along
		// a single axis hides it.
		if(MainCharacterController.Instance.vectorMove.x != 0 && MainCharacterController.Instance.vectorMove.y != 0) {
			Color colorOri = arrowMain.color;
			colorOri.a = 1;
			arrowMain.color = colorOri;

			float scale = MainCharacterController.Instance.transform.localScale.x;
			// Distance grows with the character's x scale and is capped. A scale of 2 gives 100
			// pixels; a scale of 4 gives 160, which is capped to 150. direction is not normalised,
			// so a partly pushed stick places the arrow closer.
			float Radius = (30 * scale) + 40;
			if(Radius > 150)
				Radius = 150;
			arrowMain.rectTransform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
			arrowMain.rectTransform.position = PosInViewPort + (direction * Radius);
		}
		else {
			Color colorOri = arrowMain.color;
			colorOri.a = 0;
			arrowMain.color = colorOri;
		}
	}

    /// <summary>
    /// First-time setup for a session. It resets timers and flags, creates mCurrentUser only if it
    /// is null, and initialises FirebaseManager if needed.
    /// </summary>
    public void Init()
    {
		timeCurOld = 0;
		corSFXTimeCount = null;
        TimeEndRoom = FirebaseRemoteController.Instance.Get_Match_Seconds();
        TimeOfRoom = 0f;
        mIsInit = false;

        mCurrentUpdateUserListDelay = 0f;
        mCurrentUpdateServerDelay = 0f;
        mCurrentUpdateServerTime = 0f;

        mIsWaitingForUpdateUserList = false;
        mIsWaitingForUpdateBotList = false;

        mIsUserListChanged = false;
        mIsBotListChanged = false;

        mOnUploadUserDataToServer = false;
        mOnDownloadFromServer = false;

        mBeginUploadTime = System.DateTime.Now;
        mBeginDownloadTime = System.DateTime.Now;

        mOnWaitJump = false;

        mTimeStampObj = new Dictionary<string, object>();
        mTimeStampObj[".sv"] = "timestamp";

        if (mCurrentUser == null) {
            mCurrentUser = new GameSessionUser();
        }

        if (!FirebaseManager.GetInstance().IsInit()) {
            FirebaseManager.GetInstance().Init();
        }
    }

    /// <summary>
    /// Same resets as Init, but it keeps the existing mCurrentUser, resets match finding, and
    /// reloads the remote timing values through ResetDefaultTime.
    /// </summary>
    public void InitReset() {
		timeCurOld = 0;
		corSFXTimeCount = null;
		TimeEndRoom = FirebaseRemoteController.Instance.Get_Match_Seconds();
		TimeOfRoom = 0f;
		mIsInit = false;

		mCurrentUpdateUserListDelay = 0f;
		mCurrentUpdateServerDelay = 0f;
		mCurrentUpdateServerTime = 0f;

		mIsWaitingForUpdateUserList = false;
		mIsWaitingForUpdateBotList = false;

		mIsUserListChanged = false;
		mIsBotListChanged = false;

		mOnUploadUserDataToServer = false;
		mOnDownloadFromServer = false;

		mBeginUploadTime = System.DateTime.Now;
		mBeginDownloadTime = System.DateTime.Now;

		mOnWaitJump = false;

		mTimeStampObj = new Dictionary<string, object>();
		mTimeStampObj[".sv"] = "timestamp";

		FirebaseManager.GetInstance().FindMatchReset();
		ResetDefaultTime();
       
    }

	/// <summary>
	/// Coroutine that calls FindMatchReset 20 times, 0.1 seconds apart, for about two seconds in
	/// total.
	/// </summary>
	public IEnumerator UpdateReset() {
		for(int i = 0;i < 20;i++) {
			FirebaseManager.GetInstance().FindMatchReset();
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// The delayed callback in OnFindMatchResult reads the local isNewRoom declared there, not this
	/// field.
	/// </summary>
	bool isNewRoom;
    /// <summary>
    /// Starts a round from a match-finding result: null means create a fresh room, and isRefesh
    /// rebuilds the given room under the same id. Most of the setup waits one second inside the
    /// delayed callback. The joining branch reads FirebaseManager.roomActive there.
    /// </summary>
    public void OnFindMatchResult(GameRoom roomavailable, bool isRefesh = false) {
		if(PlayerController.Instance._isGameRunning) {
            Debug.Log("<====#### Bug Create New Room When Game IS Running (1)");
			return;
        }
		// Per-room state: the join block and the count of other real players start over for each
		// room.
		_isBlockJoin = false;
		countRealLayer = 0;

		txtHour.text = "";
		txtMinutes.text = "";
		txtTimeCountMin.text = "";
		txtTimeCountSec.text = "";
		FirebaseManager.GetInstance().StopFindMatch();
		TimeEndRoom = FirebaseRemoteController.Instance.Get_Match_Seconds();
		TimeOfRoom = 0f;
		mCurrentRoom = roomavailable;
		
		bool isNewRoom = false;
		_isInitFirst = false;
		if (mCurrentRoom == null)
        {
			// A new room starts with one user and status 0; BlockRoom later writes status 1, and
			// the end of a match writes status 2.
			GameRoom roomCreate = new GameRoom();
			roomCreate.SetRoomId(GenerateRandomId());
			roomCreate.SetNumUser(1);
			roomCreate.SetRoomStatus(0);

			mCurrentRoom = roomCreate;
			FirebaseManager.GetInstance().CreateNewRoom(mCurrentRoom);
            mCurrentRoom.SetLastStartTime(FirebaseManager.Instance.mServerTime);
            isNewRoom = true;
			Debug.Log("Create Room Success : " + mCurrentRoom.GetRoomId());
        }
		else
		{
			mCurrentRoom = roomavailable;
			if(isRefesh) {
				GameRoom roomCreate = new GameRoom();
				roomCreate.SetRoomId(mCurrentRoom.GetRoomId());
				roomCreate.SetNumUser(1);
				roomCreate.SetRoomStatus(0);

				mCurrentRoom = roomCreate;
				FirebaseManager.GetInstance().RefeshRoom(mCurrentRoom);
				mCurrentRoom.SetLastStartTime(FirebaseManager.Instance.mServerTime);
				isNewRoom = true;
				Debug.Log("Refesh Room Success : " + mCurrentRoom.GetRoomId());
			}
		}

		// Checked again after the room calls, so the setup below is skipped if the game is now
		// marked as running.
		if (PlayerController.Instance._isGameRunning) {
            Debug.Log("<====#### Bug Create New Room When Game IS Running (2)");
            return;
        }
        int RoomNumuser = PlayerManager.Instance.GetTotalBot();
        PlayerController.Instance.LogFindMath(AnalyticConstant.EVENT_ONLINE);
        if (mCurrentUser != null) {
			ListBotNameInfo = mCurrentRoom.GetListBOTNameInfo();
			mCurrentUser.SetUserId(GenerateRandomId());
			mCurrentUser.SetImHost(false);
			mCurrentUser.SetYouDie(false);
			mCurrentUser.SetTimeOfRoom(0f);

			mCurrentUser.SetIsJumped(false);
			
			PlayerManager.Instance.Init();
			MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(1f, () => {
				if(!isNewRoom) {
					Debug.Log("<=====#### RoomNumuser : " + FirebaseManager.Instance.roomActive.GetNumUser());
					// In the joining branch, RoomNumuser is the bot count plus the room's user
					// count, and it becomes this player's local id. idCount is therefore the
					// room's user count, and it must be between 0 and 5 or the session is aborted
					// through ExceptionInit.
					RoomNumuser = PlayerManager.Instance.GetTotalBot() + FirebaseManager.Instance.roomActive.GetNumUser();
					Debug.Log("<=====#### RoomNumuser For Main : " + RoomNumuser);
					MainCharacterController.Instance.Init(0, mCurrentUser.GetUserId());

					int idCount = RoomNumuser - PlayerManager.Instance.GetTotalBot();
					Debug.Log("<=====#### idCount Done" + idCount);
					if(idCount < 0 || idCount > 5) {
						Debug.Log("<=====#### ExceptionInit Online");
						PlayerController.Instance.ExceptionInit();
						return;
					}
					int toID = 0;
					// Each join slot claims its own bot-area numbers. For example, an idCount of 2
					// adds area 4.
					switch (idCount) {
						case 1:
							MainCharacterController.Instance.botRefArea.Add(2);
							MainCharacterController.Instance.botRefArea.Add(3);
							toID = 3;
							break;
						case 2:
							MainCharacterController.Instance.botRefArea.Add(4);
							toID = 4;
							break;
						case 3:
							MainCharacterController.Instance.botRefArea.Add(1);
							toID = 1;
							break;
						case 4:
							MainCharacterController.Instance.botRefArea.Add(2);
							toID = 2;
							break;
					}
					Debug.Log("<===##### toID : " + toID);
					// toID is overwritten here, so the switch values above are only logged. Every
					// bot at index 20 or higher is deactivated.
					toID = 20;
                    for (int i = toID; i < PlayerController.Instance.GetTotalBot(); i++) {
						PlayerManager.Instance._listPlayer[i].DisActiveBOT();
                    }
					
                    Debug.Log("<===##### Count  _listPlayer: " + PlayerManager.Instance._listPlayer.Count);
				}
                else {
					_isInitFirst = true;
					Debug.Log("mCurrentRoom.GetNumUser() : " + mCurrentRoom.GetNumUser());
					
					// A freshly created or refreshed room has one user, so this player becomes
					// host, takes areas 0 to 4 and deactivates bots from index 20 on. Its local id
					// stays at the bot count read before the delay.
					if (mCurrentRoom.GetNumUser() < 2) {
						MainCharacterController.Instance.Init(0, mCurrentUser.GetUserId());
						mCurrentUser.SetImHost(true);
						MainCharacterController.Instance.botRefArea.Add(0);
						MainCharacterController.Instance.botRefArea.Add(1);
						MainCharacterController.Instance.botRefArea.Add(2);
						MainCharacterController.Instance.botRefArea.Add(3);
						MainCharacterController.Instance.botRefArea.Add(4);
						int toID = 20;
						Debug.Log("toID : " + toID);
						for (int i = toID; i < PlayerManager.Instance.GetTotalBot(); i++) {
							PlayerManager.Instance._listPlayer[i].DisActiveBOT();
						}
                    }
				}
				mCurrentUser.SetRoomId(mCurrentRoom.GetRoomId());
                mCurrentUser.SetLastTimeChanged(mCurrentRoom.GetLastTimeChanged());
                // The user id is generated again here and replaces the one set before the delay.
                // This newer id is what CreateNewUser, CreateGameBot and BugUserID receive.
                mCurrentUser.SetUserId(GenerateRandomId());
                mCurrentUser.SetLocalUserId(RoomNumuser);
				mCurrentUser.SetUserName(MainCharacterController.Instance.BugName);
				mCurrentUser.SetUserSkinId(MainCharacterController.Instance.BugSkinId);
				mCurrentUser.SetBugSkinType(MainCharacterController.Instance.BugSkinType);
				mCurrentUser.SetListUserIdKilled("");

				//	Init ScoreManger
				ScoreManager.Instance.Init();

				//	init BoomManager
				BoomManager.Instance.Init();

				SearchFoodManager.Instance.Init();
				MapManager.Instance.Init();
				CameraControl.Instance.OnInit(PlayerController.Instance.bugDefaultModel.Camera);
				TextKillManager.Instance.Init();

				BoomManager.Instance.AddBoomOnLine(mCurrentRoom.GetListBoomInfo());
				FirebaseManager.GetInstance().StartListeningRoomChange(this);

				FirebaseManager.GetInstance().StartListeningUserListChanged(mCurrentRoom.GetUserList());

                // Setting mIsInit enables UpdateMulti, and it happens only after the managers and
                // listeners above are set up.
                mIsInit = true;
				LoadingWaiting.Instance.EndWaiting();
				PlayerController.Instance.Inited = true;
				PanelTimeScore.Instance._isCounting = false;
				mCurrentUser.SetBugFlagId(MainCharacterController.Instance.BugFlagId);
				FirebaseManager.GetInstance().CreateNewUser(mCurrentUser);
				MainCharacterController.Instance.BugUserID = mCurrentUser.GetUserId();

				GameBot gameBotCreate = new GameBot();

				FirebaseManager.GetInstance().CreateGameBot(mCurrentUser.GetRoomId(), mCurrentUser.GetUserId(), gameBotCreate);
				Debug.Log("<====###### Main UserId : " + MainCharacterController.Instance.BugUserID);
			}));
        }
		// Shows the room id in txtBoom only when the debug feature is enabled.
		if(GameDefineConstant.Instance.blockDebug == GameDefineConstant.enumFeatureType.FEATURE_TYPE_ENABLE)
			txtBoom.text = mCurrentRoom.GetRoomId().ToString();
	}

	/// <summary>
	/// Clears the map, marks the game stopped and asks FirebaseManager to find a new match.
	/// PlayerController.Inited is cleared so the next round runs its setup again.
	/// </summary>
	public void ResetCreateRoom() {
		_isInitFirst = false;
		PlayerController.Instance.Inited = false;
		PlayerController.Instance.RemoveAllThingInMap();
		//  Init Again 
		PlayerController.Instance._isOverGame = false;
		PlayerController.Instance._isStopGame = true;
		FirebaseManager.Instance.ReFindMatch();
	}
	
    public void OnMainCharacterDie() {
    }

    /// <summary>
    /// Linear search of the current room's user list by user id; returns null when no user matches.
    /// </summary>
    public GameSessionUser GetGameSessionUser(int userId) {
        for (int i = 0; i < mCurrentRoom.GetUserList().Count; i++) {
            if (mCurrentRoom.GetUserList()[i].GetUserId() == userId) {
                return mCurrentRoom.GetUserList()[i];
            }
        }

        return null;
    }

    public void OnOtherPlayerDie(int userId) {
    }

    public void OnBotDie(int botId) {
	}

	public GameRoom GetCurrentRoom() {
		return mCurrentRoom;
	}

	public GameSessionUser GetCurrentUser() {
		return mCurrentUser;
	}

	/// <summary>
	/// Builds an id from the epoch milliseconds modulo one million (0 to 999999), plus a random 0
	/// to 9999, plus the frame count. For example, 123456 + 42 + 300 gives 123798.
	/// </summary>
	public static int GenerateRandomId() {
		return (int)(GetTotalMilliseconds() % 1000000) + UnityEngine.Random.Range(0, 10000) + Time.frameCount;
	}

	/// <summary>
	/// Milliseconds since the Unix epoch in UTC.
	/// </summary>
	public static double GetTotalMilliseconds() {
		System.TimeSpan span = System.DateTime.UtcNow.Subtract(new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc));
		return span.TotalMilliseconds;
	}

	/// <summary>
	/// Copies only the user count and last change time from the incoming room; a null room is
	/// ignored.
	/// </summary>
	public void OnRoomChanged(GameRoom changedRoom) {
		if (changedRoom != null) {
			mCurrentRoom.SetNumUser(changedRoom.GetNumUser());
			mCurrentRoom.SetLastTimeChanged(changedRoom.GetLastTimeChanged());
		}
	}

	public void OnUserListChanged(bool hasChanged) {
		mIsWaitingForUpdateUserList = false;
		mIsUserListChanged = hasChanged;
	}
	/// <summary>
	/// For each server user: if a local character exists and has not been removed, its server data,
	/// jump flag and bot references are refreshed. Otherwise a new character is spawned and
	/// countRealLayer grows by one. When the new user's local id is higher than ours, the host
	/// gives up the bot areas assigned to that join slot.
	/// </summary>
	public void GameUpdateUserList()
	{
		foreach (GameSessionUser user in mCurrentRoom.GetUserList()) {
			PlayerCharacter currentPlayer = PlayerManager.Instance.GetPlayerByUserId(user.GetUserId());
			if (currentPlayer != null) {
				if (!currentPlayer._isRemoved) {
					currentPlayer.DataServer = user;
					currentPlayer._isjumpedServer = user.GetIsJumped();
					UpdateOtherBOT(user);
				}
			}
			else {
				if (mCurrentUser.GetLocalUserId() < user.GetLocalUserId()) {
					int idCount = user.GetLocalUserId() - PlayerController.Instance.GetTotalBot();
					if(idCount == 1 && mCurrentUser.GetImHost()){
						MainCharacterController.Instance.botRefArea.Remove(2);
						MainCharacterController.Instance.botRefArea.Remove(3);
					}
					if(idCount == 2 && mCurrentUser.GetImHost()) {
						MainCharacterController.Instance.botRefArea.Remove(4);
					}
					if(idCount == 3 && mCurrentUser.GetImHost()) {
						MainCharacterController.Instance.botRefArea.Remove(1);
					}
					if(idCount == 4 && (user.GetLocalUserId() == 51)) {
						MainCharacterController.Instance.botRefArea.Remove(2);
					}
				}

				Debug.Log("New Player : " + user.GetUserName() + "/skintypr : " + user.GetBugSkinType() + "/skinid" +  user.GetUserSkinId());
				PlayerManager.Instance.AddPlayerBug(user.GetUserId(), user.GetUserName(), user.GetBugSkinType(), user.GetUserSkinId(), user.GetPosition(), user.GetBugFlagId());
				PlayerManager.Instance.UpLevelAllRefBot();
				countRealLayer += 1;
			}
		}
	}

    /// <summary>
    /// Maps user ids 55 to 59 to an area number and removes the first matching entry; any other id
    /// yields -1. The break is needed because removing from a List inside its own foreach throws on
    /// the next iteration.
    /// </summary>
    public void checkListBOTArea(int bugUserID) {
        int numberCheck = -1;
        switch (bugUserID) {
            case 55:
				numberCheck = 1;
                    break;
            case 56:
					numberCheck = 5;
					break;
            case 57:
					numberCheck = 7;
					break;
            case 58:
					numberCheck = 9;
					break;
            case 59:
					numberCheck = 3;
					break;
        }
        foreach (var area in MainCharacterController.Instance.botRefArea) {
            if (area == numberCheck) {
                MainCharacterController.Instance.botRefArea.Remove(area);
                break;
            }
        }
    }
    /// <summary>
    /// Applies the bot positions, experience and death flags that another player reported. Entries
    /// whose index is outside _listPlayer, or whose slot is null, are skipped.
    /// </summary>
    public void UpdateOtherBOT(GameSessionUser user) {
        string InfoBOTRef = user.GetInfoBOTRef();
        List<GameSessionUser> listUserPosOfBOT = splitInfoBOTRef(InfoBOTRef);
        for (int i = 0; i < listUserPosOfBOT.Count; i++) {
            GameSessionUser currentUserRefBOT = listUserPosOfBOT[i];
            int botIndex = currentUserRefBOT.GetUserId();
            if (botIndex < 0 || botIndex >= PlayerManager.Instance._listPlayer.Count) {
                continue;
            }
            PlayerCharacter plRefBOT = PlayerManager.Instance._listPlayer[botIndex];
            if (plRefBOT == null) {
                continue;
            }
            plRefBOT.DataServer = currentUserRefBOT;
			plRefBOT.BugExp = currentUserRefBOT.GetBugExp();
			plRefBOT.ImBot = true;
        }
    }
    /// <summary>
    /// Parses groups of five ';'-separated fields: id, x, y, exp, die. For example,
    /// "3;1.5;2;10;False;" splits into six parts, the loop reads the first five, and one record
    /// results with position (1.5, 2, 0). Text after the last ';' is ignored, an incomplete last
    /// group is dropped, and the first parse failure returns the records collected so far.
    /// </summary>
    public List<GameSessionUser> splitInfoBOTRef(string InfoBOTRef) {
        List<GameSessionUser> dict = new List<GameSessionUser>();
        // One RefBOTModel is reused for every group; each complete group overwrites all five of
        // its fields before a record is built.
        RefBOTModel refBOT = new RefBOTModel();
        char separator = ';';
        string[] split = InfoBOTRef.Split(separator);
        int countConvert = 0;
        for(int i = 0; i < split.Length - 1; i++) {
            switch (countConvert) {
                case 0:
                    int parsedId;
                    if (!int.TryParse(split[i], out parsedId)) {
                        return dict;
                    }
                    refBOT.UserID = parsedId;
                    break;
                case 1:
                    float parsedX;
                    if (!float.TryParse(split[i], out parsedX)) {
                        return dict;
                    }
                    refBOT.PoX = parsedX;
                    break;
                case 2:
                    float parsedY;
                    if (!float.TryParse(split[i], out parsedY)) {
                        return dict;
                    }
                    refBOT.PoY = parsedY;
                    break;
                case 3:
                    float parsedExp;
                    if (!float.TryParse(split[i], out parsedExp)) {
                        return dict;
                    }
                    refBOT.BugExp = parsedExp;
                    break;
                case 4:
                    bool parsedDie;
                    if (!bool.TryParse(split[i], out parsedDie)) {
                        return dict;
                    }
                    refBOT.BugDie = parsedDie;
                    break;
            }
            countConvert++;
            if (countConvert == 5) {
                countConvert = 0;
                GameSessionUser userRef = new GameSessionUser();
                userRef.SetUserId(refBOT.UserID);
                userRef.SetPosition(new Vector3(refBOT.PoX, refBOT.PoY, 0));
                userRef.SetBugExp(refBOT.BugExp);
                userRef.SetYouDie(refBOT.BugDie);
                dict.Add(userRef);
            }
        }
        return dict;
    }

    /// <summary>
    /// True when the given area number is not yet in the local player's bot-area list.
    /// </summary>
    bool checkNotExistBotArea(int numberCheck) {
        foreach (var area in MainCharacterController.Instance.botRefArea) {
            if (area == numberCheck) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Makes sure the room status is written as 1 at most once per room; OnFindMatchResult clears
    /// it.
    /// </summary>
    bool _isBlockJoin;
	/// <summary>
	/// Set to 3 when the download timeout fires.
	/// </summary>
	public int _count_fake_online = 0;
    /// <summary>
    /// Writes status 1 to the server only while the local room still reads status 0 and no block
    /// has been sent. The local status is not changed, so _isBlockJoin is what prevents repeats.
    /// </summary>
    void BlockRoom() {
        if (!_isBlockJoin && mCurrentRoom.GetRoomStatus() == 0) {
            Debug.Log("<=====##### Block Join Room");
			FirebaseManager.Instance.UpdateRoomInfo(mCurrentRoom.GetRoomId().ToString(), "roomstatus", 1);
            _isBlockJoin = true;
        }
    }   
    /// <summary>
    /// Handles a departed player. Nothing happens if this player already holds more than four bot
    /// areas. Otherwise the real-player count drops and the room is closed to joins.
    /// </summary>
    public void RemovePlayerBug(int userid, int userLocalId, string InfoRefArea) {
        Debug.Log("RemovePlayerBug Active : " + userid + "/" + mCurrentUser.GetImHost() + "/" + MainCharacterController.Instance.botRefArea.Count);
        if (MainCharacterController.Instance.botRefArea.Count > 4) {
            return;
        }
		countRealLayer -= 1;
        BlockRoom();
        // A host absorbs the departed player's areas that it does not yet hold and deletes that
        // user's server record.
        if (mCurrentUser.GetImHost()) {
			List<int> listInfoOfBotArea = splitInfoBotArea(InfoRefArea);
			foreach(var botArea in listInfoOfBotArea) {
				if(checkNotExistBotArea(botArea)) {
					{
						MainCharacterController.Instance.botRefArea.Add(botArea);
					}
				}
			} 

			Debug.Log("After Remove Player: " + MainCharacterController.Instance.botRefArea.Count);
			foreach (GameSessionUser user in mCurrentRoom.GetUserList()) {
				if (user.GetUserId() == userid) {
					FirebaseManager.Instance.DeleteUser(user, true);
					FirebaseManager.Instance.mCurrentUserListCheck.Remove(user);
					break;
				}
			}
		}
		else {
			// Only the departure of the player whose local id equals the bot count starts a host
			// hand-over. Each remaining player waits its own local id minus that id in seconds, so
			// the next player in order checks first. For example, a player whose id is two above
			// waits 2 seconds.
			if (userLocalId == PlayerManager.Instance.GetTotalBot()) {
				Debug.Log("Delete : " + userid + " local : " + userLocalId);
				float delay = mCurrentUser.GetLocalUserId() - userLocalId;

				MEC.Timing.RunCoroutine(GameObjectHelper.Instance.DelayMethodCoro_Float(delay, () => {
					Debug.Log("userLocalId : " + userLocalId);
					Debug.Log("CheckHost : " + CheckHost(userLocalId));
					// After the wait, a player takes the host role only if CheckHost finds no
					// higher-numbered player already acting as host. It then absorbs the areas,
					// copies the old host's clock plus the download delay and one second, and
					// deletes the record.
					if (CheckHost(userLocalId)) {
						Debug.Log("Pass check : " + userid);
						foreach (GameSessionUser user in mCurrentRoom.GetUserList()) {
							Debug.Log("userCheck : " + user.GetUserId());
							if (user.GetUserId() == userid) {
								Debug.Log("GetListBotRefArea : " + InfoRefArea);
								List<int> listInfoOfBotArea = splitInfoBotArea(InfoRefArea);
								foreach(var BotArea in listInfoOfBotArea) {
									if(checkNotExistBotArea(BotArea)) {
										{
											MainCharacterController.Instance.botRefArea.Add(BotArea);
										}
									}
								} 
								mCurrentUser.SetImHost(true);

								mCurrentUser.SetTimeOfRoom(user.GetTimeOfRoom() + mDownloadDelay + 1f);
								Debug.Log("After Remove Host: " + MainCharacterController.Instance.botRefArea.Count);
								FirebaseManager.Instance.DeleteUser(user, true);
								FirebaseManager.Instance.mCurrentUserListCheck.Remove(user);
								break;
							}
						}
					}
				}));
			}
		}
	}
	/// <summary>
	/// Returns false as soon as any user with a local id above deleteId is marked as host, and true
	/// otherwise.
	/// </summary>
	public bool CheckHost(int deleteId) {
		for(int i = 0;i < mCurrentRoom.GetUserList().Count;i++) {
			GameSessionUser userCheck = mCurrentRoom.GetUserList()[i];
			if(userCheck.GetLocalUserId() > deleteId && userCheck.GetImHost()) {
				Debug.Log("User Host : " + userCheck.GetUserName());
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Parses ';'-separated area numbers, with the text after the last ';' ignored. For example,
	/// "1;3;" gives [1, 3]. Unlike splitInfoBOTRef, it skips unparsable parts and keeps going.
	/// </summary>
	public List<int> splitInfoBotArea(string InfoRefArea) {
        List<int> list = new List<int>();
        char separator = ';';
        string[] split = InfoRefArea.Split(separator);
        for (int i = 0; i < split.Length - 1; i++) {
			int area;
			if (int.TryParse(split[i], out area)) {
				list.Add(area);
			}
        }
        return list;
    }

    public void OnBotListChanged() {
	}

	public void UpdateBotList() {
	}
	/// <summary>
	/// Plays the countdown tick once a second with no end condition, so the caller has to stop the
	/// coroutine.
	/// </summary>
	public IEnumerator PlaySoundCountDown() {
		while(true) {
			MusicGameController.Instance.PlaySoundOneShort("sfx_revive_counting", 1f);
			yield return new WaitForSeconds(1f);
		}
	}
    /// <summary>
    /// Ends the match once TimeOfRoom passes TimeEndRoom, then draws the remaining time. Only a
    /// host in a real online game writes status 2 to the room.
    /// </summary>
    public void UpdateTimeInGame(float time) {
        TimeOfRoom = time;
		if (TimeOfRoom > TimeEndRoom) {
			PlayerController.Instance._isStopGame = true;
			if(PlayerController.Instance.isOnlineModeActive && !PlayerController.Instance._isFakeOnline && mCurrentUser.GetImHost()) {
				FirebaseManager.Instance.UpdateRoomInfo(mCurrentRoom.GetRoomId().ToString(), "roomstatus", 2);
			}

			UIManager.Instance.GameOver();
		}

		// Remaining seconds are truncated and floored at zero. For example, 180 - 95.7 gives 84,
		// so txtHour shows "01" and txtMinutes shows "24"; these two fields hold minutes and
		// seconds.
		int time_end = (int)(TimeEndRoom - TimeOfRoom);
		if(time_end <=0) {
			time_end = 0;
		}
		int minutes = time_end / 60;
		int second = time_end % 60;

		if(time_end > 0) {
			string hour_end = minutes.ToString();
			if(minutes < 10) {
				hour_end = string.Format("0{0}",minutes.ToString());
			}
			txtHour.text = hour_end;
			string minute_end = second.ToString();
			if(second < 10) {
				minute_end = string.Format("0{0}",second.ToString());
			}
			txtMinutes.text = minute_end;
		}
		else {
			txtHour.text = "00";
			txtMinutes.text = "00";
		}
	
		// In the last ten seconds the large countdown fades in, and the tick plays once for each
		// new second value.
		if(second <=10 && minutes == 0) {
			txtTimeCountMin.text = txtHour.text;
			txtTimeCountSec.text = second.ToString();
			if(timeCurOld != second) {
				timeCurOld = second;
				MusicGameController.Instance.PlaySoundOneShort("sfx_revive_counting",1f);
			}
			LeanTween.alphaCanvas(timeCountdown.gameObject.GetComponent<CanvasGroup>(),1f,0.2f);
		}

		// At 60 and 30 seconds remaining, the banner fades in over 0.3 seconds, then fades out
		// after a 2.5-second delay.
		if((second == 0 && minutes == 1) || (second == 30 && minutes == 0)) {
			textTimeRemain.text = txtMinutes.text + "s";
			if(minutes == 1)
				textTimeRemain.text = "60s";
			CanvasGroup cvG = timeRemain.gameObject.GetComponent<CanvasGroup>();
			LeanTween.alphaCanvas(cvG,1f,0.3f).setOnComplete( () => {
				LeanTween.alphaCanvas(cvG,0f, 0.4f).setDelay(2.5f);
			});
		}
	}
	/// <summary>
	/// An upload cycle ends once TimeUpLoadServer falls below this value. Counting down from 0.05,
	/// that takes about 0.8 seconds.
	/// </summary>
	float TimeOutUpLoadServer = -0.75f;
	float TimeUpLoadServerDefault = 0.05f;
	float TimeUpLoadServer = 0.05f;
	float TimeSynpotServer = 0.5f;
	float TimeSynpotServerDefault = 0.5f;
	public float TimeClearListKilledDefault = 3f;
	public float TimeClearListKilled = 3f;
	
	public float TimeSynBot = 0.5f;
	bool isUpLoadGameBotList = true;
	/// <summary>
	/// If no user-list download completes within this many seconds, DownloadFromServer treats the
	/// connection as lost.
	/// </summary>
	public float TimeOutDownLoad = 6f;
	public float TimeOutDownLoadDefault = 6f;
	public float TimeoutUpdateDownload = 2f;
	/// <summary>
	/// Per-frame driver; it does nothing until setup has finished and FirebaseManager is ready. Bot
	/// data is synced only while another real player is present, and each sync interval alternates
	/// between uploading this player's bot references and fetching the bot list.
	/// </summary>
	public void UpdateMulti() {
		if (!mIsInit) {
			return;
		}

		if (!FirebaseManager.GetInstance().IsReady()) {
			return;
		}

		UploadUserDataToServer();
		DownloadFromServer();
		if (mIsUserListChanged) { 
			GameUpdateUserList();
			mIsUserListChanged = false;
		}

		TimeSynBot -= Time.deltaTime;
		if(TimeSynBot < 0f) {
			if(countRealLayer > 0) {
				if (isUpLoadGameBotList) {
					FirebaseManager.GetInstance().UpdateInfoBotRef(mCurrentUser.GetRoomId(),mCurrentUser.GetUserId(),MainCharacterController.Instance.ListInfoBOTRef());
				}
				else {
					FirebaseManager.GetInstance().GetGameBotList();
				}
				isUpLoadGameBotList = !isUpLoadGameBotList;
			}
			
			TimeSynBot = TimeSynpotServerDefault;
		}
		// During the first second, the host advances its own clock. A non-host copies the host's
		// time plus its download delay and one second, but treats any result below 2 as 0. For
		// example, host 0.6 and delay 0.2 give 1.8, which is reset to 0, while host 0.9 gives 2.1,
		// which is kept.
		if (TimeOfRoom < 1f) {
			if (mCurrentUser.GetImHost()) {
				TimeOfRoom += Time.deltaTime;
				mCurrentUser.SetTimeOfRoom(TimeOfRoom);
			}
			else {
				foreach (GameSessionUser user in mCurrentRoom.GetUserList()) {
					if (user.GetImHost()) {
						TimeOfRoom = user.GetTimeOfRoom() + mDownloadDelay + 1f;
						mCurrentUser.SetTimeStamp(user.GetTimeStamp());
						break;
					}
				}
				if (TimeOfRoom < 2f) {
					TimeOfRoom = 0;
				}
			}
		}
		else {
			TimeOfRoom += Time.deltaTime;
			mCurrentUser.SetTimeOfRoom(TimeOfRoom);
			if (!mCurrentUser.GetImHost()) {
				foreach (GameSessionUser user in mCurrentRoom.GetUserList()) {
					if (user.GetImHost()) {
						float hosttime = user.GetTimeOfRoom();
						// After the first second, a non-host jumps forward only when it is more
						// than two seconds behind the host. For example, a local 40 with host 43
						// and delay 0.3 becomes 44.3.
						if (Mathf.Abs(hosttime - TimeOfRoom) > 2f && TimeOfRoom < hosttime) {
							TimeOfRoom = hosttime + mDownloadDelay + 1f;
							if (TimeOfRoom < 0) {
								TimeOfRoom = 0;
							}
						}
						break;
					}
				}
			}
		}

		UpdateTimeInGame(TimeOfRoom);

	}

    /// <summary>
    /// Starts an upload when none is in progress. When one is in progress, it finishes the cycle
    /// once the Done flag is set or the timer runs out. TimeSynpotServer is only counted down here;
    /// UpdateCurrentUserKeyChanged reads it.
    /// </summary>
    public void UploadUserDataToServer() {
        TimeUpLoadServer -= Time.deltaTime;
        TimeSynpotServer -= Time.deltaTime;
        if (!mOnUploadUserDataToServer) {
            mOnUploadUserDataToServer = true;
			UpdateAllChangedKey();
            // Checked again because UpdateAllChangedKey clears the flag when nothing changed, so
            // the next frame tries again.
            if (mOnUploadUserDataToServer) {
                mOnUploadUserDataToServerDone = false;
				TimeUpLoadServer = TimeUpLoadServerDefault;
            }
        }
        else {
			if(TimeUpLoadServer < TimeOutUpLoadServer) {
				mOnUploadUserDataToServerDone = true;
			}
            if (mOnUploadUserDataToServerDone) {
				TimeUpLoadServer = TimeUpLoadServerDefault;
                mOnUploadUserDataToServer = false;
            }
        }
    }

    /// <summary>
    /// Requests the user list and marks the request pending. A pending request is dropped after
    /// TimeoutUpdateDownload so a new one can be sent. Only a completed request resets
    /// TimeOutDownLoad and records the round trip in mDownloadDelay.
    /// </summary>
    public void DownloadFromServer() {
		TimeOutDownLoad -= Time.deltaTime;
        if (!mOnDownloadFromServer) {
            FirebaseManager.GetInstance().GetUserList();
            mOnDownloadFromServer = true;
            mOnDownloadFromServerDone = false;

			mBeginDownloadTime = System.DateTime.Now;
        }
        else {
			TimeoutUpdateDownload -= Time.deltaTime;
			if(TimeoutUpdateDownload < 0) {
				mOnDownloadFromServer = false;
				TimeoutUpdateDownload = 2f;
			}
			else if (mOnDownloadFromServerDone) {
				TimeoutUpdateDownload = 2f;
				mOnDownloadFromServer = false;
				TimeOutDownLoad = TimeOutDownLoadDefault;
                double totaltime = (System.DateTime.Now - mBeginDownloadTime).TotalMilliseconds;

                mDownloadDelay = (float)(totaltime / 1000);
            }
		}
		// Once no download has completed within the timeout, the game is stopped, exception panel
		// 5 is shown and the room is blocked. TimeOutDownLoad is not reset here, so this repeats
		// on every call until a download completes.
		if (TimeOutDownLoad < 0) {
			_count_fake_online = 3;

			PlayerController.Instance._isStopGame = true;
			Debug.Log("<===## Error No Internet!");
			UIException.Instance.MoveIn(5);
			BlockRoom();

		}
	}

    /// <summary>
    /// Sends mCurrentUser when any tracked field changed; otherwise it ends the upload cycle right
    /// away.
    /// </summary>
    public void UpdateAllChangedKey() {
        if (UpdateCurrentUserKeyChanged()) {
			FirebaseManager.GetInstance().UpdateUserInfo(mCurrentUser);
		}
        else {
            mOnUploadUserDataToServer = false;
        }
    }

    /// <summary>
    /// Copies changed local-player fields into mCurrentUser and reports whether anything changed.
    /// The jump check sets dataChanged in both of its branches, so every call returns true.
    /// </summary>
    public bool UpdateCurrentUserKeyChanged() {
        bool dataChanged = false;
		// After the remote-config join window, the host closes the room to new joins.
		if (mCurrentUser.GetImHost() && TimeOfRoom > FirebaseRemoteController.Instance.Get_Match_Join_Seconds()) {
			BlockRoom();
		}
		
		TimeClearListKilled -= Time.deltaTime;
		if(MainCharacterController.Instance._listUserIdKilled.Count > 0 && TimeClearListKilled < 0) {
			MainCharacterController.Instance._listUserIdKilled = new List<int>();
			TimeClearListKilled = TimeClearListKilledDefault;
		}
		// The bot-area list is added to the outgoing data only once per sync interval.
		if(TimeSynpotServer < 0) {
		 mCurrentUser.SetListBotRefArea(MainCharacterController.Instance.ListBotRefArea());
		 TimeSynpotServer = TimeSynpotServerDefault;
		 dataChanged = true;
		}
		
        Vector3 currPos = MainCharacterController.Instance.GetPosition();
        Vector3 serverPos = mCurrentUser.GetPosition();
		// Object.Equals on boxed Vector3 values uses exact component equality. Any movement
		// therefore counts as a change, and the kill list is sent together with it.
		if (!(System.Object.Equals(currPos, serverPos))) {
			mCurrentUser.SetPosition(currPos);
            mCurrentUser.SetListUserIdKilled(MainCharacterController.Instance.ListUserIdKilled());
			dataChanged = true;
		}

		int bugFlagId = mCurrentUser.GetBugFlagId();
        int bugCurFlagId = MainCharacterController.Instance.BugFlagId;
        if (!(System.Object.Equals(bugFlagId, bugCurFlagId))) {
            mCurrentUser.SetBugFlagId(bugCurFlagId);
            dataChanged = true;
        }

		Vector3 JumpPos = MainCharacterController.Instance.JumpPosition;
		Vector3 JumpServerPos = mCurrentUser.GetJumpPosition();
		if (!(System.Object.Equals(JumpPos, JumpServerPos))) {
			mCurrentUser.SetJumpPosition(JumpPos);
			dataChanged = true;
		}
		
		_UpdateJumpTimeDelay -=Time.deltaTime;
		if (MainCharacterController.Instance.Jumped) {
				mCurrentUser.SetIsJumped(true);
				dataChanged = true;
		}
		else {
			mCurrentUser.SetIsJumped(false);
			dataChanged = true;
		}

		if (!(System.Object.Equals(mCurrentUser.GetBugExp(), MainCharacterController.Instance.BugExp))) {
			mCurrentUser.SetBugExp(MainCharacterController.Instance.BugExp);
            dataChanged = true;
        }

        if (mCurrentUser.GetYouDie() != MainCharacterController.Instance.YouDie) {
            mCurrentUser.SetYouDie(MainCharacterController.Instance.YouDie);
            dataChanged = true;
        }

        return dataChanged;
	}
    
    bool _isInitFirst;
	/// <summary>
	/// Marks the room finished (status 2) when no other real players remain and the game is not
	/// running in fake-online mode.
	/// </summary>
	public void CheckClearRoom() {
		if(countRealLayer < 1 && !PlayerController.Instance._isFakeOnline) {
			
			Debug.Log("<=====##### Clear room");
			FirebaseManager.Instance.UpdateRoomInfo(mCurrentRoom.GetRoomId().ToString(), "roomstatus", 2);
		}
	}
	/// <summary>
	/// Number of other real players: GameUpdateUserList adds one per spawned player,
	/// RemovePlayerBug subtracts one, and OnFindMatchResult resets it to 0.
	/// </summary>
	int countRealLayer = 0;
}
