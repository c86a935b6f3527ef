/*
 * Reports analytics to Firebase: Initialize turns collection on and stores one user property
 * describing the device, and every other method sends a single event through LogEvent with a group
 * name, a parameter name and a value taken from AnalyticConstant. The start-game funnel methods
 * also write a step number from 1 to 7 into SaveGameManager.SaveDataGame._isLogState before
 * logging, and all but the tutorial-01 step then call SaveGameManager.SaveGame. The free-coin and
 * screen-performance events carry fixed values, while the find-match events pass on a value from
 * the caller.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

public class AnalyticGoogleController : MonoBehaviour
{
	public void Initialize ()
	{
		Debug.Log ( "Enabling data collection." );
		FirebaseAnalytics.SetAnalyticsCollectionEnabled ( true );

		Debug.Log ( "Set user properties." );
		int deviceRamMB = SystemInfo.systemMemorySize;
		// Combines the screen width with RAM counted in whole 512 MB steps by integer division;
		// for example a 1080-pixel-wide screen with 3900 MB gives 3900 / 512 = 7 and the string
		// android_W_1080_R512_7.
		string logString = string.Format ( "android_W_{0}_R512_{1}", Screen.width.ToString (), ( deviceRamMB / 512 ).ToString () );
		Debug.Log ( $"favorite_device logString : {logString}" );
		FirebaseAnalytics.SetUserProperty ( "favorite_device", logString );
	}

	public void LogEvent ( string eventName, string eventID, string eventValue )
	{
		Debug.Log ( $"<>==###: LOG EVENT: {eventName} id: {eventID} value: {eventValue}" );
		// Uses the Firebase overload that logs one string parameter, so eventID is sent as the
		// parameter name and eventValue as its value.
		FirebaseAnalytics.LogEvent ( eventName, eventID, eventValue );
	}

	public void LogEvent_Game_Start ()
	{
		Debug.Log ( $"<>==###: LogEvent_Game_Start " );
		// The step number is written before the event is logged, and SaveGame then persists it, so
		// the saved step follows the last funnel event sent.
		SaveGameManager.SaveDataGame._isLogState = 1;
		LogEvent ( AnalyticConstant.EVENT_GROUP_START_GAME, AnalyticConstant.EVENT_CHART_START_GAME, AnalyticConstant.EVENT_START_GAME );
		SaveGameManager.SaveGame();
	}

	public void LogEvent_Tutorial_01 ()
	{
		Debug.Log ( $"<>==###: LogEvent_Tutorial_01 " );
		SaveGameManager.SaveDataGame._isLogState = 2;
		LogEvent ( AnalyticConstant.EVENT_GROUP_START_GAME, AnalyticConstant.EVENT_CHART_START_GAME, AnalyticConstant.EVENT_TUTORIAL_01 );
	}

	public void LogEvent_Tutorial_02 ()
	{
		Debug.Log ( $"<>==###: LogEvent_Tutorial_02 " );
		SaveGameManager.SaveDataGame._isLogState = 3;
		LogEvent ( AnalyticConstant.EVENT_GROUP_START_GAME, AnalyticConstant.EVENT_CHART_START_GAME, AnalyticConstant.EVENT_TUTORIAL_02 );
		SaveGameManager.SaveGame();
	}

	public void LogEvent_Play_Game ()
	{
		Debug.Log ( $"<>==###: LogEvent_Play_Game " );
		SaveGameManager.SaveDataGame._isLogState = 4;
		LogEvent ( AnalyticConstant.EVENT_GROUP_START_GAME, AnalyticConstant.EVENT_CHART_START_GAME, AnalyticConstant.EVENT_PLAY_GAME );
		SaveGameManager.SaveGame();
	}

	public void LogEvent_Reward_Screen ()
	{
		Debug.Log ( $"<>==###: LogEvent_Reward_Screen " );
		SaveGameManager.SaveDataGame._isLogState = 5;
		LogEvent ( AnalyticConstant.EVENT_GROUP_START_GAME, AnalyticConstant.EVENT_CHART_START_GAME, AnalyticConstant.EVENT_REWARD_SCREEN );
		SaveGameManager.SaveGame();
	}

	public void LogEvent_Main_Menu ()
	{
		Debug.Log ( $"<>==###: LogEvent_Main_Menu " );
		SaveGameManager.SaveDataGame._isLogState = 6;
		LogEvent ( AnalyticConstant.EVENT_GROUP_START_GAME, AnalyticConstant.EVENT_CHART_START_GAME, AnalyticConstant.EVENT_MAIN_MENU );
		SaveGameManager.SaveGame();
	}

	public void LogEvent_Play_Button ()
	{
		Debug.Log ( $"<>==###: LogEvent_Play_Button " );
		SaveGameManager.SaveDataGame._isLogState = 7;
		LogEvent ( AnalyticConstant.EVENT_GROUP_START_GAME, AnalyticConstant.EVENT_CHART_START_GAME, AnalyticConstant.EVENT_PLAY_BUTTON );
		SaveGameManager.SaveGame();
	}

	public void LogEvent_INIT_CHEST ()
	{
		Debug.Log ( $"<>==###: LogEvent_INIT_CHEST " );
		// Free-coin and screen-performance events record no funnel step and do not save the game.
		LogEvent ( AnalyticConstant.EVENT_GROUP_FREE_COIN, AnalyticConstant.EVENT_CHART_FREE_COIN, AnalyticConstant.EVENT_INIT_CHEST );
	}

	public void LogEvent_CLICK_CHEST ()
	{
		Debug.Log ( $"<>==###: LogEvent_CLICK_CHEST " );
		LogEvent ( AnalyticConstant.EVENT_GROUP_FREE_COIN, AnalyticConstant.EVENT_CHART_FREE_COIN, AnalyticConstant.EVENT_CLICK_CHEST );
	}


	public void LogEvent_EVENT_INIT_SCREEN ()
	{
		Debug.Log ( $"<>==###: LogEvent_EVENT_INIT_SCREEN " );
		LogEvent ( AnalyticConstant.EVENT_GROUP_SCREEN_PERFORMANCE, AnalyticConstant.EVENT_CHART_SCREEN_PERFORMANCE, AnalyticConstant.EVENT_INIT_SCREEN );
	}
	public void LogEvent_EVENT_ADS_SHOW ()
	{
		Debug.Log ( $"<>==###: LogEvent_EVENT_ADS_SHOW " );
		LogEvent ( AnalyticConstant.EVENT_GROUP_SCREEN_PERFORMANCE, AnalyticConstant.EVENT_CHART_SCREEN_PERFORMANCE, AnalyticConstant.EVENT_ADS_SHOW );
	}

	/// <summary>
	/// Find-match events take their value from the caller, while the group and the parameter name
	/// are fixed per method, PLAY_1 through PLAY_5.
	/// </summary>
	public void LogEvent_EVENT_CHART_PLAY_1 ( string value )
	{
		Debug.Log ( $"<>==###: LogEvent_EVENT_CHART_PLAY_1 " );
		LogEvent ( AnalyticConstant.EVENT_GROUP_FIND_MATCH, AnalyticConstant.EVENT_CHART_PLAY_1, value );
	}

	public void LogEvent_EVENT_CHART_PLAY_2 ( string value )
	{
		Debug.Log ( $"<>==###: LogEvent_EVENT_CHART_PLAY_2 " );
		LogEvent ( AnalyticConstant.EVENT_GROUP_FIND_MATCH, AnalyticConstant.EVENT_CHART_PLAY_2, value );
	}

	public void LogEvent_EVENT_CHART_PLAY_3 ( string value )
	{
		Debug.Log ( $"<>==###: LogEvent_EVENT_CHART_PLAY_3 " );
		LogEvent ( AnalyticConstant.EVENT_GROUP_FIND_MATCH, AnalyticConstant.EVENT_CHART_PLAY_3, value );
	}

	public void LogEvent_EVENT_CHART_PLAY_4 ( string value )
	{
		Debug.Log ( $"<>==###: LogEvent_EVENT_CHART_PLAY_4 " );
		LogEvent ( AnalyticConstant.EVENT_GROUP_FIND_MATCH, AnalyticConstant.EVENT_CHART_PLAY_4, value );
	}

	public void LogEvent_EVENT_CHART_PLAY_5 ( string value )
	{
		Debug.Log ( $"<>==###: LogEvent_EVENT_CHART_PLAY_5 " );
		LogEvent ( AnalyticConstant.EVENT_GROUP_FIND_MATCH, AnalyticConstant.EVENT_CHART_PLAY_5, value );
	}
}
