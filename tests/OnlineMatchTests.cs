using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class OnlineMatchTests
{
    // The online jobs from a new player's start: the online button shows the tutorial; after it the first online round
    // is simulated (tutorial not done yet), the second is a real one through the database stand-in: a room is created,
    // the player hosts it, the match ends and marks the room finished (roomstatus 2); the third online round reads the
    // rooms back and reuses that finished room.
    [Fact]
    public void Simulated_then_real_online_matches_create_finish_and_reuse_a_room()
    {
        var dir = HostRun.NewDataPath();
        var config = Path.Combine(dir, "remote.json");
        File.WriteAllText(config, "{\"OnlineMode_Active\": 1, \"Match_Seconds\": 20}");
        var next = string.Concat(System.Linq.Enumerable.Repeat("wait 1\nUITutorial.ButtonNext\n", 6));
        var run = HostRun.Run("wait 4\nStartGameManager.ButtonOnLine\n" + next + "wait 30\n" +
                              "StartGameManager.ButtonOnLine\nwait 40\nStartGameManager.ButtonOnLine\nwait 6\n",
                              dir, ("FIREBASE_REMOTE_CONFIG", config));

        // Simulated first (the tutorial was not done), then the real online match.
        int fake = run.Log.IndexOf("value: Event_Fake_Online"), online = run.Log.IndexOf("value: Event_Online");
        Assert.True(fake >= 0 && online > fake, run.Log);
        Assert.True(run.Save()._isDoneTutorial);
        Assert.False(run.Has("OnFindMatchResult Error"), run.Log);
        Assert.False(run.Has("ExceptionInit ExceptionInit"), run.Log);

        // The room made by the real match is hosted, finished, then found again and reused by the next online round.
        var created = Regex.Match(run.Log, @"Create Room Success : (\d+)");
        Assert.True(created.Success, run.Log);
        Assert.True(run.Has("Block Join Room"), run.Log);
        Assert.True(run.Has("roomstatus : 2"), run.Log);
        Assert.True(run.Has("Refesh Room Success : " + created.Groups[1].Value), run.Log);
        Assert.Equal(1, run.Count("Create Room Success"));
        Assert.Equal(1, run.Count("Refesh Room Success"));
    }
}
