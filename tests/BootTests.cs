using Xunit;

public class BootTests
{
    // The boot: the host's scenes loaded and run through the real managers until the main menu waits for the player.
    [Fact]
    public void The_start_boots_to_the_main_menu()
    {
        var run = HostRun.Run("wait 10\nStartGameManager.stateInit\nLoadingWaiting._playing\nPanelButton.txtBitCoin\n");
        Assert.DoesNotContain("] Exception:", run.Log);
        Assert.True(run.Has("No game saved!"), run.Log);                           // the save loaded (a new one)
        Assert.True(run.Has("Remote data loaded and ready"), run.Log);             // remote config fetched
        Assert.True(run.Has("<>==## OnInitialized: PASS"), run.Log);               // purchasing set up by the staged start
        Assert.True(run.Has("StartGameManager.stateInit = 6"), run.Log);          // the staged start ran to its end
        Assert.True(run.Has("LoadingWaiting._playing = False"), run.Log);         // the loading screen is gone
        Assert.NotNull(run.Save());
    }
}
