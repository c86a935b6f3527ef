using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class OfflineMatchTests
{
    static float X(HostRun.Result run, string name, int nth, int axis = 0) =>
        float.Parse(Regex.Matches(run.Log, Regex.Escape(name) + @" = [^@\n]*@\((-?[\d.]+), (-?[\d.]+)")[nth].Groups[1 + axis].Value, CultureInfo.InvariantCulture);

    // The offline match job: Play offline, steer with the joystick, the bugs eat and stomp, the clock runs out and the
    // menu comes back with the save updated.
    [Fact]
    public void An_offline_match_is_played_to_its_end_and_back_to_the_menu()
    {
        var run = HostRun.Run(string.Join("\n",
            "wait 5", "StartGameManager.ButtonOffLine", "wait 6",
            "MainCharacterController.C_Transform", "touch 200 300", "drag 250 300", "wait 3",
            "MainCharacterController.C_Transform", "CameraControl.transform", "release",
            "wait 30", "ScoreManager._listScore", "TextKillManager._listTextKill",
            "wait 40", "MultiplayerGame.TimeEndRoom", "wait 25", "StartGameManager.stateInit", ""));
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
    }

    // The wall kills: the death screen counts down and the player lives again elsewhere.
    [Fact]
    public void Walking_into_the_wall_kills_and_the_player_lives_again()
    {
        var run = HostRun.Run(string.Join("\n",
            "wait 5", "StartGameManager.ButtonOffLine", "wait 6", "touch 300 300", "drag 250 300", "wait 15",
            "MainCharacterController.C_Transform", "UIDie.IsActive", "release", "wait 8", "UIDie.IsActive", "MainCharacterController.YouDie", ""));
        Assert.True(X(run, "MainCharacterController.C_Transform", 0) < -150);
        Assert.True(run.Has("UIDie.IsActive = True"), run.Log);
        Assert.True(run.Has("UIDie.IsActive = False"), run.Log);
        Assert.True(run.Has("MainCharacterController.YouDie = False"), run.Log);
    }
}
