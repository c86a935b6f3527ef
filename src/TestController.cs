/*
 * Drives a test screen for local saves, sign-in and cloud sync, and shows each result in InfoText.
 * Start takes the current save from SaveGameManager, or creates and stores a new one, and keeps it
 * in _SaveGameData for the handlers that read or change it. Facebook login and Firebase sign-in
 * come first. The sync check and the upload-or-download decision run only when a Firebase user
 * exists, and their results arrive later through callbacks. When the controller is destroyed, the
 * objects listed in DeleteGameObjects are destroyed with it.
 */
using UnityEngine;
using UnityEngine.UI;
using Weldenex;
using Firebase.Auth;
using UnityEngine.SceneManagement;

 
public class TestController : MonoBehaviour
{ 
    /// <summary>
    /// Status output that every handler overwrites or appends to.
    /// </summary>
    public Text InfoText;
    public TapdaqAdsController tapdaqAds;
    /// <summary>
    /// Objects that OnDestroy destroys along with this controller.
    /// </summary>
    public GameObject[] DeleteGameObjects;

    #region Private Fields

    /// <summary>
    /// Local save shared by all handlers: synced values are compared against it, and
    /// OnIncreaseLevel changes and saves it.
    /// </summary>
    SaveGameData _SaveGameData;

    #endregion

    #region MonoBehaviour methods

    private void Start()
    {
        _SaveGameData = SaveGameManager.SaveDataGame;

        if (_SaveGameData == null)
        {
            _SaveGameData = new SaveGameData();
            
            // The text is set here and appended to below, so a new save shows this notice above
            // its stats.
            InfoText.text = "Created new Save file \n\n";
            GameDataHelper.SavePlayerData(_SaveGameData);
        }

        // Appends to any text already present, e.g. "Level: 1 Exp: 0 Sun: 0" after the notice.
        InfoText.text += string.Format("Level: {0} Exp: {1} Sun: {2}", _SaveGameData.CurrentLevel, _SaveGameData.CurrentExp, _SaveGameData.SunCoin);
    }

    void OnDestroy ()
    {
        // Each listed object is destroyed, from the last entry to the first.
        for (int i = DeleteGameObjects.Length - 1; i >= 0; i--)
        {
            Destroy (DeleteGameObjects [i]);
        }
    }

    #endregion

    #region Onclick button handler invasive approach

    public void OnBtnLoginFB ()
    {
        FacebookManagerController.Instance.LoginFacebook (delegate(bool isSuccessful) {
            InfoText.text = string.Format("Login FB: {0}", isSuccessful);
        });
    }

    public void OnBtnAuthentication ()
    {
        FirebaseModuleManagerController.Instance.Authentication_GC.FirebaseSignIn(delegate(bool isSuccess, AUTHENTICATION_METHOD authenticationMethod) {
            // Reads the user id from the authentication module when the callback runs.
            InfoText.text = string.Format ("Authentication: {0} \n UserID: {1}", isSuccess, FirebaseModuleManagerController.Instance.Authentication_GC.User.UserId);
        }, AUTHENTICATION_METHOD.FACEBOOK);
    }

    public void CheckSyncedSaveData()
    {
        // Sync data is requested only for a signed-in Firebase user.
        if (FirebaseModuleManagerController.Instance.Authentication_GC.User != null)
        {
            InfoText.text = "Checking...";
            // The callback expects parameters to hold three boxed ints in the order level, exp,
            // sun, because the casts below depend on it.
            GameDataHelper.CheckCompareVersionData(this, delegate (object[] parameters) {
                int level = (int)parameters[0];
                int exp = (int)parameters[1];
                int sun = (int)parameters[2];

                string info = string.Format("Synced Level: {0} Synced Exp {1} Synced Sun: {2}", level, exp, sun);
                info += "\n\n";
                info += string.Format("Level: {0} Exp: {1} Sun: {2}", _SaveGameData.CurrentLevel, _SaveGameData.CurrentExp, _SaveGameData.SunCoin);

                InfoText.text = info;

            });
        } else
        {
            InfoText.text = "Not Authentication";
        }
    }

    public void OnBtnUploadSave() {
        InfoText.text = "Upload...";
        GameDataHelper.UploadPlayerDataFilesToServer(this, delegate(bool isSuccess) {
            string info = string.Format("IsSuccess: {0}", isSuccess);
            InfoText.text = info;
        });
    }

    public void OnIncreaseLevel()
    {
        InfoText.text = "---";

        if (_SaveGameData != null)
        {
            // The change is written to storage at once, so local data can become newer than the
            // synced copy.
            _SaveGameData.CurrentLevel++;
            GameDataHelper.SavePlayerData(_SaveGameData);

            InfoText.text = "_SaveGameData.CurrentLevel: " + _SaveGameData.CurrentLevel;
        }
    }

	public void OnBtnSyncSave ()
	{
        if (FirebaseModuleManagerController.Instance.Authentication_GC.User != null)
        {
            InfoText.text = "Checking...";
            GameDataHelper.CheckCompareVersionData(this, delegate (object[] parameters) {
                int level = (int)parameters[0];
                int exp = (int)parameters[1];
                int sun = (int)parameters[2];

                string info = string.Format("Synced Level: {0} Synced Exp {1} Synced Sun: {2}", level, exp, sun);
                info += "\n\n";
                info += string.Format("Level: {0} Exp: {1} Sun: {2}", _SaveGameData.CurrentLevel, _SaveGameData.CurrentExp, _SaveGameData.SunCoin);

                // Stays -1, meaning download, unless a branch below sets it.
                int comparePlayerDataWithSynced = -1;

                // Local counts as newer when the first field that differs is higher, checked level,
                // then exp, then sun. Example: local 5/10/20 against synced 5/10/15 uploads. All
                // three equal means no transfer, and any other case downloads.
                if (_SaveGameData.CurrentLevel > level)
                {
                    comparePlayerDataWithSynced = 1;
                }
                else if (_SaveGameData.CurrentLevel == level && _SaveGameData.CurrentExp > exp)
                {
                    comparePlayerDataWithSynced = 1;
                }
                else if (_SaveGameData.CurrentLevel == level && _SaveGameData.CurrentExp == exp && _SaveGameData.SunCoin > sun)
                {
                    comparePlayerDataWithSynced = 1;
                } else if (_SaveGameData.CurrentLevel == level && _SaveGameData.CurrentExp == exp && _SaveGameData.SunCoin == sun)
                {
                    comparePlayerDataWithSynced = 0;
                }

                // Only 1 uploads and only -1 downloads, so 0 transfers nothing.
                if (comparePlayerDataWithSynced == 1) { //Player data is newer
                    GameDataHelper.UploadPlayerDataFilesToServer(this, delegate(bool isSuccessful) {
                        info += string.Format("\n\nUpload Successfull: {0}", isSuccessful);
                        InfoText.text = info;
                    });
                } else if (comparePlayerDataWithSynced == -1) { //Synced data is newer
                    GameDataHelper.DownloadPlayerDataFilesFromServer(this, delegate(bool isSuccessful) {
                        info += string.Format("\n\nDownload Successful: {0}", isSuccessful);
                        InfoText.text = info;
                    });
                }

                // Shows the comparison at once. A transfer callback later appends its outcome to
                // the same info string and shows it again.
                InfoText.text = info;

            });
        }
        else
        {
            InfoText.text = "Not Authentication";
        }
	}

    //TAPDAQ //

    public void OnTapdaqInterstitialTouch()
    {
    }

    public void OnTapdaqVideoReward()
    {
    }

    public void onGoGameTouch()
    {
        // Loading in the default single mode unloads the current scene, which destroys this
        // controller and runs OnDestroy.
        SceneManager.LoadScene("MainGame");
    }

    #endregion 


}
