using UnityEngine;
using System;

/// <summary>
/// Drives the cloud backup flow: Facebook login, Firebase sign-in, compare play counts, then
/// upload, download or let the player choose.
/// </summary>
public class SyncingDataController : MonoBehaviour
{
	public static SyncingDataController Instance;

	private bool _IsInBackupDataProgress = false;

	void Awake ()
	{
		Instance = this;
	}

	#region Upload/Download Data ( Have facebook sigin )

	/// <summary>
	/// Login facebook > Sign In firebase > Check Compare version > Upload/Download Data
	/// </summary>
	public void BackupDataProgress ()
	{
		PanelChooseDataManagerController.Instance.ShowPausePanel ( true );
		// Marks a user-started backup so a -1 result opens the choice panel instead of downloading
		// silently.
		_IsInBackupDataProgress = true;
		FacebookManagerController.Instance.LoginFacebook ( ( isLogin ) => {
			if ( isLogin ) {
				AuthentcationFacebook ( OnAuthenticationComplete );
			} else {
				OnAuthenticationFailed ();
			}
		} );
	}

	#endregion

	#region Sync Data Flow

	/// <summary>
	/// Step 1: Check compare data to upload data
	/// </summary>
	public void UploadNewDataProgress ()
	{
		if ( SaveGameManager.SaveDataGame.IsSetupSyncData ) {
			// Cleared before syncing, so a -1 result here downloads remote data without asking.
			_IsInBackupDataProgress = false;
			SyncingDataToServer ( OnSyncingDataToServerComplete );
		}

	}

	/// <summary>
	/// Callback Step 1: sigin is complete
	/// </summary>
	/// <param name="isSuccessfull"></param>
	void OnAuthenticationComplete ( bool isSuccessfull )
	{
		if ( isSuccessfull ) {

			SyncingDataToServer ( OnSyncingDataToServerComplete );

		} else {
			OnAuthenticationFailed ();
		}

	}

	/// <summary>
	/// Callback Step 1: error data
	/// </summary>
	void OnAuthenticationFailed ()
	{
		Debug.Log ( $"<>===### OnAuthenticationFailed:" );
		_IsInBackupDataProgress = false;
		PanelChooseDataManagerController.Instance.HidePausePanel ( true );
		UIException.Instance.MoveIn ( 6 );
	}


	/// <summary>
	/// // Step 2: Syncing compare data
	/// </summary>
	public void SyncingDataToServer ( Action<int> callback )
	{
		if ( FirebaseModuleManagerController.Instance.Authentication_GC.User != null ) {
			Weldenex.GameDataHelper.CheckCompareVersionData ( this, ( parameters ) => {

				string syncDataInfo;
				SaveGameData saveGameData = SaveGameManager.SaveDataGame;
				// Remote values arrive boxed in order level, exp, sun coin, play count.
				int remoteLevel = ( int ) parameters[0];
				int remoteExp = ( int ) parameters[1];
				int remoteSunCoin = ( int ) parameters[2];
				int remoteCountPlay = ( int ) parameters[3];

				syncDataInfo = string.Format ( "Synced Level: {0} Synced Exp {1} Synced Sun: {2}", remoteLevel, remoteExp, remoteSunCoin );

				syncDataInfo += "\n\n";
				syncDataInfo += string.Format ( "Level: {0} Exp: {1} Sun: {2}", saveGameData.CurrentLevel, saveGameData.CurrentExp, saveGameData.SunCoin );

				int resultCode = -1;

				// Higher local play count gives 1, equal gives 0, higher remote count gives -1; the
				// names in the result handler read these as upload, none and download.
				if ( remoteCountPlay < saveGameData.CountPlay ) {
					resultCode = 1;
				} else if ( remoteCountPlay == saveGameData.CountPlay ) {
					resultCode = 0; // Equal
				}

				if ( callback != null ) {
					callback ( resultCode );
				}

				Debug.Log ( $"<>===### upload result: {resultCode} Syncing Data: {syncDataInfo}" );

			} );

		} else {
			// -2 means no signed-in user; the handler treats any value below -1 as an error.
			callback ( -2 ); // Not login
		}



	}

	/// <summary>
	///  Callback step 2: result step 2
	/// </summary>
	/// <param name="resultCode"></param>
	void OnSyncingDataToServerComplete ( int resultCode )
	{

		if ( resultCode == -1 ) // Download -1
		{
			if (!_IsInBackupDataProgress) // Skip sync data after login facebook
			{
				DownloadData ( ( isSuccessful ) => {
					PanelChooseDataManagerController.Instance.HidePausePanel ( true );
					PanelButton.Instance.RefreshGUI ();
					Debug.Log ( $"<>===#### download completed: {isSuccessful}" );
				} );
			}
			else
			{
				PanelChooseDataManagerController.Instance.HidePausePanel ( true );
				PanelChooseDataManagerController.Instance.SetUpPanel ();
				PanelChooseDataManagerController.Instance.Show ( true, null );
			}
		
		} else if ( resultCode == 1 ) // Upload
		  {
			UploadData ( ( isSuccessful ) => {
				if ( isSuccessful ) {
					SetUpSyncData ();
				}
				PanelChooseDataManagerController.Instance.HidePausePanel ( true );
				PanelButton.Instance.ShowAvatarWithoutBackUpData();
				Debug.Log ( $"<>===#### Upload completed: {isSuccessful}" );
			} );
		} else if ( resultCode == 0 ) // No action
		  {
			SetUpSyncData ();
			PanelChooseDataManagerController.Instance.HidePausePanel ( true );
			PanelButton.Instance.ShowAvatarWithoutBackUpData();
			Debug.Log ( $"<>===#### No Action for syncing (Equality data)" );
		} else if ( resultCode < -1 ) // Log error
		  {
			PanelChooseDataManagerController.Instance.HidePausePanel ( true );
			Debug.Log ( $"<>===### Failed Syncing Data To Server" );

		}

		// Reset on every result so the next sync starts without the backup flag.
		_IsInBackupDataProgress = false;
	}

	/// <summary>
	/// Sets up the sync once the two copies agree: from then on every match is uploaded
	/// (UploadNewDataProgress). Saved at once.
	/// </summary>
	public void SetUpSyncData ()
	{
		if ( !SaveGameManager.SaveDataGame.IsSetupSyncData ) {
			SaveGameManager.SaveDataGame.IsSetupSyncData = true;
			SaveGameManager.SaveGame ();
		}
	}

	/// <summary>
	/// Upload data to server
	/// </summary>
	public void UploadData ( Action<bool> callback )
	{
		// With no user the callback is never called, so a pause panel shown by the caller stays
		// visible.
		if ( FirebaseModuleManagerController.Instance.Authentication_GC.User != null ) {
			Weldenex.GameDataHelper.UploadPlayerDataFilesToServer ( this, ( isSuccessful ) => {

				Debug.Log ( $"Upload Successfull: {isSuccessful}" );
				if ( callback != null ) {
					callback ( isSuccessful );
				}
			} );
		}
	}

	/// <summary>
	/// Download data from server
	/// </summary>
	public void DownloadData ( Action<bool> callback = null )
	{
		Weldenex.GameDataHelper.DownloadPlayerDataFilesFromServer ( this, ( isSuccessful ) => {

			Debug.Log ( $"\n\nDownload Successful: {isSuccessful}" );
			if ( callback != null ) {
				callback ( isSuccessful );
			}
		} );
	}


	#endregion

	#region AUTHENTICATION FACEBOOK

	void AuthentcationFacebook ( Action<bool> callback = null )
	{
		FirebaseModuleManagerController.Instance.Authentication_GC.FirebaseSignIn ( ( isSuccessfull, signMethod ) => {
			if ( callback != null ) {
				callback ( isSuccessfull );
			}
		}, AUTHENTICATION_METHOD.FACEBOOK );
	}

	#endregion
}
