/*
 * Stores the player's save as one fixed file under Unity's persistent data path and syncs it with
 * Firebase Storage through a temp folder beside it. Upload copies the live save into the temp
 * folder and sends it from there. Download fetches into the temp folder, checks that the copy
 * loads, then overwrites the live save and reloads it. A separate check download reads only level,
 * experience, coin and play count from the fetched copy without touching the live save. Public
 * entry points start coroutines on a caller-supplied MonoBehaviour and report through callbacks
 * once storage answers.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Firebase.Storage;

namespace Weldenex {

	public class GameDataHelper {
		/// <summary>
		/// CURRENT_VERSION_CODE is copied from VERSION_CODE_VER1 during type initialization, so
		/// later changes to one do not affect the other.
		/// </summary>
		public static int VERSION_CODE_VER1 	= 19;
		public static int CURRENT_VERSION_CODE 	= VERSION_CODE_VER1;

		public static string DATA_PLAYER_SAVE_GAME = "SaveGameData";
		/// <summary>
		/// Folder name under the save path. It is also passed as an argument to the storage upload
		/// and download calls.
		/// </summary>
		public static string DIRECTORY_TEMP = "tempdataweldenex";

		public static string GetGameDirectorySavePath() {

            Debug.Log("\n save path: " + Application.persistentDataPath);
            return Application.persistentDataPath;
		}

        public static string GetPlayerSaveDataFilePath() {
            
            // For example, persistentDataPath/SaveGameData. Every load and copy here derives its
            // paths from these helpers.
            return Path.Combine(GetGameDirectorySavePath(), DATA_PLAYER_SAVE_GAME);
        }
        //////////////

		public static string GetDataTempDirectoryPath() {
			
			return Path.Combine(GetGameDirectorySavePath(), DIRECTORY_TEMP);
		}

        public static void SavePlayerData(SaveGame playerData)
        {
            SaveGameHelper.SaveGame(playerData, GetPlayerSaveDataFilePath());
        }

        //Load Player Data
        public static SaveGame LoadPlayerData() {

			return SaveGameHelper.LoadGame(GetPlayerSaveDataFilePath());
		}
        //////

        //Load Player temp Data to check
        public static SaveGame LoadPlayerTempData()
        {

            // Reads the copy last fetched into the temp folder, not the live save.
            return SaveGameHelper.LoadGame(Path.Combine(GetDataTempDirectoryPath(), DATA_PLAYER_SAVE_GAME));
        }
        //////

        public static void UploadPlayerDataFilesToServer(MonoBehaviour objCoroutine, Action<bool> callback = null)
        {
            // The MonoBehaviour only hosts the coroutine. If it is disabled or destroyed the
            // coroutine stops and the callback never fires.
            objCoroutine.StartCoroutine(UploadPlayerDataFilesToServerCoroutine(callback));
        }

        //Download Player data
        public static void DownloadPlayerDataFilesFromServer(MonoBehaviour objCoroutine, Action<bool> callback)
        {
            objCoroutine.StartCoroutine(DownloadPlayerFilesFromServerCoroutine(callback));
        }
        ////////////////////////////

        //CheckCompareVersionData
        public static void CheckCompareVersionData(MonoBehaviour objCoroutine, Action<object[]> callback)
        {
            objCoroutine.StartCoroutine(DownloadCheckfileFromServerCoroutine(callback));
        }
        ////////////////////////////

        static IEnumerator UploadPlayerDataFilesToServerCoroutine(Action<bool> callback)
        {

            // Null means the copy into temp failed, so nothing is uploaded. The returned value is
            // the live save path and serves here only as a success flag.
            string url = CopyDataToTemp();
            if (url == null)
            {
                if (callback != null) callback(false);
                yield break;
            }
            // Waits one frame before reading the signed-in user.
            yield return null;

            // Requires an authenticated user, since UserId is read straight from it.
            string userID = FirebaseModuleManagerController.Instance.Authentication_GC.User.UserId;

            bool isUploadDataSaveFile = false;
            bool isUploadSuccessful = false;
            string tempFolderPath = GameDataHelper.GetDataTempDirectoryPath();

            // The storage callback may arrive on a later frame. These flags carry its result back,
            // and the loop below polls them each frame.
            FirebaseModuleManagerController.Instance.Storage_GC.UploadSaveFile(userID, DATA_PLAYER_SAVE_GAME, DIRECTORY_TEMP, (bool isSuccessful, string downloadUrl) => {

                Debug.Log("<>==### upload player save game: " + isSuccessful + " Url: " + downloadUrl);
                isUploadSuccessful = isSuccessful;
                isUploadDataSaveFile = true;
            });

            while (!isUploadDataSaveFile) yield return null;

            // Reports the storage result as given; an upload is never retried.
            if (callback != null) callback(isUploadSuccessful);

            yield return null;
        }
        ////////

		//Download Player Data
		static IEnumerator DownloadPlayerFilesFromServerCoroutine(Action<bool> callback) {
			
			string userID = FirebaseModuleManagerController.Instance.Authentication_GC.User.UserId;

			// 0 while waiting, 1 on success, -1 when the storage code is below 1.
			int isPlayerSaveGameDone = 0;
			string tempFolderPath	= GameDataHelper.GetDataTempDirectoryPath();

            // The temp folder must exist before the download writes into it.
            if (!Directory.Exists(tempFolderPath)) {
                Directory.CreateDirectory(tempFolderPath);
            }

            FirebaseModuleManagerController.Instance.Storage_GC.DownloadSaveFile(userID, DATA_PLAYER_SAVE_GAME, DIRECTORY_TEMP, (int codeSuccess, string localSaveFilePath) => {
				
				isPlayerSaveGameDone = 1;
				if(codeSuccess < 1){
					isPlayerSaveGameDone = -1;
				}
			});

			while( isPlayerSaveGameDone == 0) yield return null;
			Debug.Log("<>===### Download save file success END");

			bool isDownloadSuccessful = false;
			if(isPlayerSaveGameDone == 1){
				
				// Only a completed download triggers the overwrite. A failed one leaves the live
				// save untouched and reports false.
				isDownloadSuccessful = UpdateTempDataToRealData();

				
                Debug.Log("<>===### Download save file is success: " + isDownloadSuccessful);
			}

			// Invoked without a null check, unlike the upload path, so callers must pass a
			// callback.
			callback(isDownloadSuccessful);
		}
        ///////////////////////////////

        //Download check data file
        static IEnumerator DownloadCheckfileFromServerCoroutine(Action<object[]> callback)
        {

            string userID = FirebaseModuleManagerController.Instance.Authentication_GC.User.UserId;

            bool isGetCheckDataDone = false;
            // Any storage code above -1 counts as usable here, while the full download needs at
            // least 1.
            int successfulId = 0;

            int syncedLevel = 0;
		    int syncedXp    = 0;
		    int syncedSunCoin = 0;
            int synCountPlay = 0;


            string checkDirectoryFullName = GameDataHelper.GetDataTempDirectoryPath();

            if (!Directory.Exists(checkDirectoryFullName))
            {
                Directory.CreateDirectory(checkDirectoryFullName);
            }

            string checkFileFullName = Path.Combine(checkDirectoryFullName, DATA_PLAYER_SAVE_GAME);
    
            FirebaseModuleManagerController.Instance.Storage_GC.DownloadSaveFile(userID, DATA_PLAYER_SAVE_GAME, DIRECTORY_TEMP, (int codeSuccess, string localSaveFilePath) => {

                isGetCheckDataDone = true;
                successfulId = codeSuccess;
                Debug.Log("<>==### IsDownload Check file success: " + codeSuccess);
            });

            while(isGetCheckDataDone == false) yield return null;

            Debug.Log("<>===### Download check save file success ###===<> " + checkFileFullName);
        
            // Loaded regardless of the download code. The as-cast gives null for any other
            // SaveGame type, and the check below needs both a code above -1 and a non-null result.
            SaveGameData checkData = SaveGameHelper.LoadGame(checkFileFullName) as SaveGameData;
            Debug.Log("<>==### Download Check file: " + checkData);

            if (successfulId > -1 && checkData != null) {
				syncedLevel = checkData.CurrentLevel;
				syncedXp    = checkData.CurrentExp;
				syncedSunCoin = checkData.SunCoin;
                
                // A failure reading CountPlay is logged and treated as 0, so the other three
                // values are still returned.
                try
                {
                    synCountPlay = checkData.CountPlay;
                }
                catch (Exception ex)
                {
                    synCountPlay = 0;
                    Debug.LogError("<====#### synCountPlay (Error Ignore) : " + ex);
                }
            }

            // Fixed order: level, experience, sun coin, play count, each a boxed int. All are zero
            // when the check data could not be read.
            object[] parameters = new object[4];
            parameters[0] = syncedLevel;
            parameters[1] = syncedXp;
            parameters[2] = syncedSunCoin;
            parameters[3] = synCountPlay;

            callback(parameters);
        }
        //////////////////////////////////

		private static string CopyDataToTemp() {
			
			string directorySavePath = GameDataHelper.GetGameDirectorySavePath();
			string tempFolderPath	= GameDataHelper.GetDataTempDirectoryPath();
			string playerDataURL = Path.Combine(tempFolderPath, DATA_PLAYER_SAVE_GAME);
			try {
				
				if (!Directory.Exists(tempFolderPath)) {
					Directory.CreateDirectory(tempFolderPath);
				}

				// Overwrites any earlier temp copy. A missing live save throws here, and the
				// method returns null.
				File.Copy(Path.Combine(directorySavePath, DATA_PLAYER_SAVE_GAME), playerDataURL, true);
				Debug.Log("<>==### CopyDataToTemp Sucessful: " + playerDataURL);
			}
			catch(System.Exception err) {

				Debug.LogError("<>===### CopyDataToTemp Error: " + err);
				return null;
			}

			// Returns the live save path, not the temp copy's.
			return Path.Combine(directorySavePath, DATA_PLAYER_SAVE_GAME);
		}
		///////

		private static bool UpdateTempDataToRealData() {
			
			bool isMigrationSuccess = false;
			string directorySavePath = GameDataHelper.GetGameDirectorySavePath();
			string tempFolderPath	= GameDataHelper.GetDataTempDirectoryPath();
			try {

				// The temp file must load as a non-null SaveGame before it may replace the live
				// save. A load that returns null or throws leaves the live save as it was and
				// reports false.
				SaveGame tempPlayerData = SaveGameHelper.LoadGame(Path.Combine(tempFolderPath, DATA_PLAYER_SAVE_GAME));
				if(tempPlayerData != null) {

					File.Copy(Path.Combine(tempFolderPath, DATA_PLAYER_SAVE_GAME), Path.Combine(directorySavePath, DATA_PLAYER_SAVE_GAME), true);

                    // The in-memory game is reloaded only when PanelButton.Instance exists.
                    // Otherwise the file is still replaced and success is still reported.
                    if (PanelButton.Instance != null) {
                        SaveGameManager.LoadSaveGame();
                    }
					else {
						Debug.Log("<>==### Update to real file FAILED!!");
					}
                    Debug.Log("<>===### DONE UPDATAE TEMP");

					isMigrationSuccess = true;
                } else {

					isMigrationSuccess = false;
                    Debug.LogError("<>==### Null files playerData: " + tempPlayerData);
                }
            }
			catch(System.Exception err) {

				isMigrationSuccess = false;
				Debug.LogError("<>==### UpdateTempDataToRealData Exception Error: " + err);
			}

			return isMigrationSuccess;
		}
	}
}
