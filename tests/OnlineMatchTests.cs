using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class OnlineMatchTests
{
    // A player (tutorial done) presses Play online; runs given the same database file meet on one server.
    static HostRun.Result Online(string db, (string, string) config, string then) =>
        HostRun.Run("wait 4\nStartGameManager.ButtonOnLine\n" + then, HostRun.WithSave(d => d._isDoneTutorial = true),
                    config, ("FIREBASE_DATABASE", db));

    static (string db, (string, string) config) Server(string remote)
    {
        var dir = HostRun.NewDataPath();
        return (Path.Combine(dir, "database.json"), HostRun.RemoteConfig(dir, remote));
    }

    static JsonElement Rooms(string db) => JsonDocument.Parse(File.ReadAllText(db)).RootElement.GetProperty("Release").GetProperty("IOS_Global");

    // Online play from a new player's start: the online button shows the tutorial; after it the first online round
    // is simulated (tutorial not done yet), the second is a real one through the database stand-in: a room is created,
    // the player hosts it, the match ends and marks the room finished (roomstatus 2); the third online round reads the
    // rooms back and reuses that finished room.
    [Fact]
    public void Simulated_then_real_online_matches_create_finish_and_reuse_a_room()
    {
        var dir = HostRun.NewDataPath();
        var next = string.Concat(System.Linq.Enumerable.Repeat("wait 1\nUITutorial.ButtonNext\n", 6));
        var run = HostRun.Run("wait 4\nStartGameManager.ButtonOnLine\n" + next + "wait 30\n" +
                              "StartGameManager.ButtonOnLine\nwait 40\nStartGameManager.ButtonOnLine\nStartGameManager.ButtonOnLine\nwait 6\n",
                              dir, HostRun.RemoteConfig(dir, "{\"OnlineMode_Active\": 1, \"Match_Seconds\": 20}"));

        // Simulated first (the tutorial was not done), then the real online match.
        int fake = run.Log.IndexOf("value: Event_Fake_Online"), online = run.Log.IndexOf("value: Event_Online");
        Assert.True(fake >= 0 && online > fake, run.Log);
        Assert.True(run.Save()._isDoneTutorial);
        Assert.Equal(3, run.Save().CountPlay);  // the last round tapped twice counts once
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

    // Joining and the host handing over: a first player opens a room and leaves mid-match; nine seconds on (past the
    // 8 s after which a silent user is dropped) a second player finds the room open and joins it, drops the first
    // player's stale entry, takes the host role over, runs the room clock on and finishes the room (roomstatus 2).
    // A user entry left partial (one key written after the user was deleted, no userid) is skipped, not fatal.
    [Fact]
    public void A_player_joins_an_open_room_and_takes_the_host_over_when_the_host_leaves()
    {
        var (db, config) = Server("{\"OnlineMode_Active\": 1, \"Match_Seconds\": 20, \"Match_Join_Seconds\": 40}");
        var first = Online(db, config, "wait 8\n");
        var room = Regex.Match(first.Log, @"Create Room Success : (\d+)").Groups[1].Value;
        var tree = JsonNode.Parse(File.ReadAllText(db));
        tree["Release"]["IOS_Global"][room]["Users"]["0"] = new JsonObject { ["posx"] = 3 };
        File.WriteAllText(db, tree.ToJsonString());
        Thread.Sleep(9000);
        var second = Online(db, config, "wait 30\n");

        Assert.True(second.Has("Join Room : " + room), second.Log);
        Assert.False(second.Has("Create Room Success"), second.Log);
        Assert.True(second.Has("Pass check"), second.Log);
        var me = Regex.Match(second.Log, @"Main UserId : (\d+)").Groups[1].Value;
        var saved = Rooms(db).GetProperty(room);
        Assert.Equal(2, saved.GetProperty("roomstatus").GetInt32());
        Assert.Equal(new[] { "0", me }, saved.GetProperty("Users").EnumerateObject().Select(u => u.Name));
        Assert.True(saved.GetProperty("Users").GetProperty(me).GetProperty("imhost").GetBoolean());
    }

    // A room whose match is under way is closed to joiners (roomstatus 1 once its host's clock passes the join time);
    // the next player, finding no open room, creates one of its own.
    [Fact]
    public void A_player_finding_no_open_room_creates_one()
    {
        var (db, config) = Server("{\"OnlineMode_Active\": 1}");
        var first = Online(db, config, "wait 25\n");
        var second = Online(db, config, "wait 6\n");

        Assert.True(first.Has("Block Join Room"), first.Log);
        Assert.True(second.Has("roomstatus : 1"), second.Log);
        Assert.False(second.Has("Join Room :"), second.Log);
        Assert.True(second.Has("Create Room Success"), second.Log);
        Assert.Equal(2, Rooms(db).EnumerateObject().Count());
    }

    // In the background no frame runs while the clock goes on: back after 2 s the match goes on (the pause panel
    // shown); back after 6 s (over 5) the player is disconnected and the match stopped.
    [Fact]
    public void Time_away_from_an_online_match_over_five_seconds_disconnects()
    {
        var (db, config) = Server("{\"OnlineMode_Active\": 1}");
        var r = Online(db, config, "wait 8\npause\nwait 2\nresume\nwait 1\nUIException.IsActive\nPanelPause._isActive\n" +
                                   "pause\nwait 6\nresume\nwait 1\nUIException.txtMessage\nPlayerController._isStopGame\n");
        Assert.True(r.Has("UIException.IsActive = False") && r.Has("PanelPause._isActive = True"), r.Log);
        Assert.True(r.Has("UIException.txtMessage = \"You’re disconnected from the game !\""), r.Log);
        Assert.True(r.Has("PlayerController._isStopGame = True"), r.Log);
        Assert.DoesNotContain("] Exception:", r.Log);
    }
}
