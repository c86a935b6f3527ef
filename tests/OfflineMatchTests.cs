using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class OfflineMatchTests
{
    static float X(HostRun.Result run, string name, int nth, int axis = 0) =>
        float.Parse(Regex.Matches(run.Log, Regex.Escape(name) + @" = [^@\n]*@\((-?[\d.]+), (-?[\d.]+)")[nth].Groups[1 + axis].Value, CultureInfo.InvariantCulture);

    // The offline match: the player types a name and plays offline, steers with the joystick, the bugs eat and
    // stomp, the clock runs out and the menu comes back with the save updated. The music follows the match; a match
    // ended outside the top Limmit_Top (0 here) brings the ad popup back home, not the rating; the name is kept.
    [Fact]
    public void An_offline_match_is_played_to_its_end_and_back_to_the_menu()
    {
        var dir = HostRun.WithSave(d => d._isDoneTutorial = true);  // a fresh start goes through the tutorial into an online round
        var run = HostRun.Run(string.Join("\n",
            "wait 5", "type StartGameManager.inputName Bob", "StartGameManager.ButtonOffLine", "wait 6", "MainCharacterController.txtMainName",
            "MainCharacterController.C_Transform", "touch 200 300", "drag 250 300", "wait 3",
            "MainCharacterController.C_Transform", "CameraControl.transform", "release",
            "wait 30", "ScoreManager._listScore", "TextKillManager._listTextKill",
            "wait 40", "MultiplayerGame.TimeEndRoom", "wait 25", "StartGameManager.stateInit", ""), dir, HostRun.RemoteConfig(dir, "{\"Limmit_Top\": 0}"));
        Assert.DoesNotContain("] Exception:", run.Log);
        Assert.True(run.Has("Init Game"), run.Log);
        float dx = X(run, "MainCharacterController.C_Transform", 1) - X(run, "MainCharacterController.C_Transform", 0);
        float dy = X(run, "MainCharacterController.C_Transform", 1, 1) - X(run, "MainCharacterController.C_Transform", 0, 1);
        Assert.True(dx > 0 && dx * dx + dy * dy > 100, run.Log);                                         // steered right (bots may push it)
        Assert.True(System.Math.Abs(X(run, "CameraControl.transform", 0) - X(run, "MainCharacterController.C_Transform", 1)) < 2);
        var scores = Regex.Match(run.Log, @"ScoreManager._listScore = \[(.*)\]").Groups[1].Value.Replace("\"", "").Split(", ").Select(int.Parse).ToArray();
        Assert.True(scores[0] > 10 && scores.SequenceEqual(scores.OrderByDescending(s => s)), run.Log);   // bugs ate and are ranked
        Assert.Contains("stomped", run.Log);                                                             // the kill feed
        Assert.True(run.Has("MultiplayerGame.TimeEndRoom = 90"), run.Log);                               // remote config's match time
        Assert.Equal(2, run.Count("<====###### 4. LoadSceneAsync"));                                      // GamePlay, then MainMenu
        Assert.True(run.Has("MainCharacterController.txtMainName = \"Bob\""), run.Log);
        var sounds = run.Log.Split('\n').Where(l => l.Contains("Log: Sound ")).Select(l => l.Substring(l.IndexOf("Sound "))).ToList();
        int start = sounds.IndexOf("Sound Play: MusicGamePlay MusicGamePlay"), end = sounds.IndexOf("Sound Stop: MusicGamePlay MusicGamePlay");
        Assert.True(start > 0 && sounds[start - 1] == "Sound Stop: MusicMenu MusicMenu" && end > start, run.Log);
        Assert.Contains("Sound Play: MusicMenu MusicMenu", sounds.Skip(end));
        Assert.Contains("Sound PlayOneShot: MusicGameController sfx_menu_slide_out", sounds);
        Assert.True(run.Has("CallShowAdsPopUp -- removeAds"), run.Log);                                  // the ad popup, not the rating
        Assert.Equal(("Bob", 0), (run.Save().Name, run.Save().RatingTopCount));
        Assert.True(HostRun.Run("wait 4\nPanelButton.txtName\n", dir).Has("PanelButton.txtName = \"Bob\""));
    }

    // The wall kills: the death screen counts down and the player lives again elsewhere.
    [Fact]
    public void Walking_into_the_wall_kills_and_the_player_lives_again()
    {
        var run = HostRun.Run(string.Join("\n",
            "wait 5", "StartGameManager.ButtonOffLine", "wait 6", "touch 300 300", "drag 250 300", "wait 18",
            "MainCharacterController.C_Transform", "UIDie.IsActive", "release", "wait 8", "UIDie.IsActive", "MainCharacterController.YouDie", ""),
            HostRun.WithSave(d => d._isDoneTutorial = true));
        Assert.True(X(run, "MainCharacterController.C_Transform", 0) < -150);
        Assert.True(run.Has("UIDie.IsActive = True"), run.Log);
        Assert.True(run.Has("UIDie.IsActive = False"), run.Log);
        Assert.True(run.Has("MainCharacterController.YouDie = False"), run.Log);
    }
}
