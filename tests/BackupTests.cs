using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class BackupTests
{
    const string Boot = "wait 4\n";
    const string Backup = "PanelButton.OnBackupBtnTouch\nwait 2\n";

    // The copy the backup keeps in the storage folder (USERS/<user>/SaveGameData), or null when none was uploaded.
    static SaveGameData Cloud(string storage)
    {
        var users = Path.Combine(storage, "USERS");
        var file = Directory.Exists(users) ? Directory.GetFiles(users, "SaveGameData", SearchOption.AllDirectories).SingleOrDefault() : null;
        return file == null ? null : (SaveGameData)Weldenex.SaveGameHelper.LoadGame(file);
    }

    static string Account() => "player-" + Guid.NewGuid().ToString("N");

    // Save game: a save from version code 1 (before the ad settings and the not-owned skin list) is brought to the current
    // one at start and written back; the steps after its own run, its own step 1 does not run again.
    [Fact]
    public void A_save_from_an_older_version_code_is_migrated_at_start()
    {
        var dir = HostRun.WithSave(d => { d._versionCode = 1; d.adsFlatform = null; d.ListBugNotHave = null; d.RatingTopCount = 3; d.BitCoin = 1234; d.CountOpenedBud = 4; });
        var run = HostRun.Run(Boot, dir);
        Assert.True(run.Has("<Q>==## version code: 1"), run.Log);
        var save = run.Save();
        Assert.Equal(Weldenex.GameDataHelper.CURRENT_VERSION_CODE, save._versionCode);
        Assert.NotNull(save.adsFlatform);     // step 7
        Assert.NotEmpty(save.ListBugNotHave); // steps 3, 18
        Assert.Equal(0, save.RatingTopCount);  // step 19
        Assert.Equal(1234, save.BitCoin);      // progress kept
        Assert.Equal(4, save.CountOpenedBud);  // step 1 is the save's own
    }

    // Backup: a player who has played signs in (Facebook, then Firebase) and, with no copy in storage yet, uploads this save.
    [Fact]
    public void A_first_backup_uploads_the_save()
    {
        var dir = HostRun.WithSave(d => { d.CountPlay = 3; d.BitCoin = 900; });
        var run = HostRun.Run(Boot + Backup, dir, ("FACEBOOK_ACCOUNT", Account()));
        Assert.True(run.Has("upload result: 1"), run.Log);
        Assert.True(run.Has("Upload completed: True"), run.Log);
        var cloud = Cloud(Path.Combine(dir, "storage"));
        Assert.Equal((3, 900), (cloud.CountPlay, cloud.BitCoin));
    }

    // Sync after a match: a first backup with no copy in storage uploads the save and sets the sync up; in a later run
    // (the device keeps the sign-in) the return to the menu from a match uploads the save that has just played more.
    [Fact]
    public void A_newer_local_save_is_kept_and_uploaded_after_a_match()
    {
        var account = ("FACEBOOK_ACCOUNT", Account());
        var dir = HostRun.WithSave(d => { d.CountPlay = 5; d._isDoneTutorial = true; });
        var storage = Path.Combine(dir, "storage");
        Assert.True(HostRun.Run(Boot + Backup, dir, account).Save().IsSetupSyncData);
        Assert.Equal(5, Cloud(storage).CountPlay);

        var run = HostRun.Run(Boot + "StartGameManager.ButtonOffLine\nwait 115\n", dir, account);
        var afterMatch = run.Log.Substring(run.Log.IndexOf("> StartGameManager.ButtonOffLine"));
        Assert.Contains("upload result: 1", afterMatch);
        Assert.Contains("Upload completed: True", afterMatch);
        Assert.Equal(6, run.Save().CountPlay);
        Assert.Equal(6, Cloud(storage).CountPlay);
        Assert.DoesNotContain("] Exception:", run.Log);
    }

    // Backup on a second device: the cloud copy has more play, so the choice between the two opens; choosing the cloud's
    // downloads it in place of this save and sets the backup up.
    [Fact]
    public void A_newer_cloud_save_is_offered_and_downloaded_by_choice()
    {
        var account = ("FACEBOOK_ACCOUNT", Account());
        var first = HostRun.WithSave(d => { d.CountPlay = 7; d.SunCoin = 777; });
        var storage = ("FIREBASE_STORAGE_DIR", Path.Combine(first, "storage"));
        HostRun.Run(Boot + Backup, first, account, storage);

        var run = HostRun.Run(Boot + Backup + "PanelChooseDataManagerController.OnTouchPanelData 0\nwait 1\n" +
                              "PanelChooseDataManagerController.OnBtnConfirmTouch\nwait 2\n", null, account, storage);
        Assert.True(run.Has("upload result: -1"), run.Log);
        Assert.DoesNotContain("at PanelChooseDataManagerController", run.Log); // the choice shown and touched
        Assert.True(run.Has("Download save file is success: True"), run.Log);
        var save = run.Save();
        Assert.Equal((7, 777, true), (save.CountPlay, save.SunCoin, save.IsSetupSyncData));
    }

    // The rules the backup rests on: with no account the log-in fails, nothing is uploaded and the dialog says so; with
    // the cloud copy as far on as this save (equal play counts, a second device) the backup neither uploads nor downloads,
    // and sets the sync up.
    [Fact]
    public void The_backup_fails_without_an_account_and_does_nothing_on_equal_play()
    {
        var none = HostRun.Run(Boot + Backup + "UIException.IsActive\nUIException.txtMessage\n", null, ("FACEBOOK_ACCOUNT", ""));
        Assert.True(none.Has("OnAuthenticationFailed"), none.Log);
        Assert.True(none.Has("UIException.IsActive = True"), none.Log);
        Assert.True(none.Has("UIException.txtMessage = \"No server connection detected.\""), none.Log);
        Assert.Null(Cloud(Path.Combine(none.DataPath, "storage")));

        var account = ("FACEBOOK_ACCOUNT", Account());
        var first = HostRun.WithSave(d => d.CountPlay = 2);
        var storage = ("FIREBASE_STORAGE_DIR", Path.Combine(first, "storage"));
        HostRun.Run(Boot + Backup, first, account, storage);
        var second = HostRun.Run(Boot + Backup, HostRun.WithSave(d => d.CountPlay = 2), account, storage);
        Assert.Contains("upload result: 0", second.Log);
        Assert.DoesNotContain("upload from filepath", second.Log);
        Assert.DoesNotContain("Download save file success END", second.Log);
        Assert.True(second.Save().IsSetupSyncData);
    }

    // The test scene (nothing in the game loads it; the host starts in it), on the player's save: it shows the save's
    // level, exp and suns; its buttons log in to Facebook, sign in to Firebase, upload the save, sync the two equal copies
    // (nothing moves), raise the level and sync it (the higher local level uploads), and go to the game (the main menu)
    // on the same save.
    [Fact]
    public void The_test_scene_signs_in_and_uploads()
    {
        const string Show = "wait 0.4\nTestController.InfoText\n";
        var dir = HostRun.WithSave(d => { d.CurrentLevel = 3; d.CurrentExp = 40; d.SunCoin = 70; d.BitCoin = 900; });
        var run = HostRun.Run("wait 0.1\nTestController.InfoText\n" + string.Concat(new[] { "OnBtnLoginFB", "OnBtnAuthentication", "OnBtnUploadSave",
                              "OnBtnSyncSave", "OnIncreaseLevel", "OnBtnSyncSave" }.Select(m => "TestController." + m + "\n" + Show)) +
                              "TestController.onGoGameTouch\nwait 4\nPanelButton.txtLevel\nPanelButton.txtSunCoin\n",
                              dir, "TestScene", ("FACEBOOK_ACCOUNT", Account()));
        var info = Regex.Matches(run.Log, "TestController.InfoText = \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();

        Assert.Equal("Level: 3 Exp: 40 Sun: 70", info[0]);
        Assert.Equal("Login FB: True", info[1]);
        Assert.StartsWith("Authentication: True", info[2]);
        Assert.Equal("IsSuccess: True", info[3]);
        Assert.Equal("Synced Level: 3 Synced Exp 40 Synced Sun: 70 /  / Level: 3 Exp: 40 Sun: 70", info[4]);
        Assert.Equal("_SaveGameData.CurrentLevel: 4", info[5]);
        Assert.EndsWith("Upload Successfull: True", info[6]);
        Assert.Equal(4, Cloud(Path.Combine(run.DataPath, "storage")).CurrentLevel);
        Assert.True(run.Has("PanelButton.txtLevel = \"5\"") && run.Has("PanelButton.txtSunCoin = \"70\""), run.Log); // the menu, on this save
        Assert.Equal((4, 40, 70, 900), (run.Save().CurrentLevel, run.Save().CurrentExp, run.Save().SunCoin, run.Save().BitCoin));
        Assert.DoesNotContain("] Exception:", run.Log);
    }
}
