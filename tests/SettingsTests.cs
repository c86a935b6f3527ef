using System;
using System.IO;
using Xunit;

public class SettingsTests
{
    // A returning player's save (tutorial done), changed as earlier play would have left it.
    static string Returning(Action<SaveGameData> change = null) =>
        HostRun.WithSave(data => { data._isDoneTutorial = true; change?.Invoke(data); });

    // Settings: sound off is saved for the next start; the social links open; the tutorial replays its slides.
    [Fact]
    public void Sound_off_is_saved_and_the_settings_links_and_tutorial_replay_work()
    {
        var r = HostRun.Run("wait 4\nPanelButton.onClickButton 4\nwait 1\nUISetting.ButtonSound\nUISetting.ButtonFaceBook\n" +
                            "UISetting.ButtonWeb\nUISetting.ButtonTutorial\nUITutorialSetting.Active\nwait 1\n" +
                            "UITutorialSetting.ButtonNext\nwait 1\nUITutorialSetting.ButtonNext\nwait 1\nUITutorialSetting.ButtonBack\nwait 1\n" +
                            "UITutorialSetting.index\n", Returning());
        Assert.True(r.Has("OpenURL: " + UISetting.WeldenexFb) && r.Has("OpenURL: " + UISetting.WeldenexWeb), r.Log);
        Assert.True(r.Has("UITutorialSetting.index = 1"), r.Log);
        Assert.True(r.Save()._IsMusicMute);
        Assert.DoesNotContain("Sound Play", r.Log.Substring(r.Log.IndexOf("> UISetting.ButtonSound")));   // sound off: none plays
    }

    // First run: the tutorial comes in before the first play, its slides turn by button and by swipe, its funnel events
    // are logged, its end starts the first match (which logs Play_Game a minute in), and the next start skips it.
    [Fact]
    public void The_first_run_tutorial_leads_into_the_first_match_and_is_not_shown_again()
    {
        var r = HostRun.Run("wait 4\nUITutorial._isActive\nUITutorial.ButtonNext\nwait 1\ntouch 300 300\nrelease 100 300\nwait 1\n" +
                            "UITutorial.index\ntouch 100 300\nrelease 300 300\nwait 1\n" +
                            string.Concat(System.Linq.Enumerable.Repeat("UITutorial.ButtonNext\nwait 1\n", 5)) + "wait 62\n");
        Assert.True(r.Has("UITutorial._isActive = True") && r.Has("UITutorial.index = 0"), r.Log);
        foreach (var e in new[] { "1.Start_Game", "2.Tutorial_01", "3.Tutorial_02", "<=====###### Init Game", "LogEvent_Play_Game" })
            Assert.True(r.Has(e), e + "\n" + r.Log);
        Assert.True(r.Save()._isDoneTutorial);

        var next = HostRun.Run("wait 4\nUITutorial._isActive\n", r.DataPath);
        Assert.True(next.Has("UITutorial._isActive = False"), next.Log);
    }

    // Rating: the designed number of matches ended within the top Limmit_Top (Rating_Top_Count 2) brings the popup on
    // the return to the menu; two stars open the feedback form (its post goes nowhere: no network), the thanks show, and
    // Escape closes it for two days.
    [Fact]
    public void A_low_rating_takes_the_feedback_path_and_puts_the_prompt_off()
    {
        var dir = Returning(s => s.RatingTopCount = 1);
        var r = HostRun.Run("wait 4\nStartGameManager.ButtonOffLine\nwait 40\n" +
                            "UIRating.IsActive\nUIRating.onClickStar 1\nwait 1.5\nUIRating.MoveInThank\nUIRating.txtBody\nwait 1\n" +
                            "key Escape\nwait 1\nUIRating.IsActive\n", dir,
                            HostRun.RemoteConfig(dir, "{\"Match_Seconds\": 20, \"Limmit_Top\": 100}"));
        Assert.True(r.Has("UIRating.IsActive = True") && r.Has("Thank for your feedback!") && r.Has("UIRating.IsActive = False"), r.Log);
        Assert.False(r.Has("OpenURL"), r.Log);
        var save = r.Save();
        Assert.False(save.hasRated);
        Assert.Equal(save.dayCurrent + 2, save.rateNextDay);
        Assert.Equal(2, save.RatingTopCount);
    }

    // Back key: in a match (the saved name playing) Escape pauses (the match stops) and Escape again resumes; home from
    // the pause panel ends the match (its music stops, the menu's plays, none of its coroutines runs on) and goes back
    // to the menu, where Escape on the tree asks to quit, Escape again closes the dialog, a later Escape closes the
    // popup then on top (the rating), the next asks to quit again and yes quits.
    [Fact]
    public void Escape_pauses_a_match_and_on_the_tree_asks_to_quit()
    {
        var r = HostRun.Run("wait 4\nStartGameManager.ButtonOffLine\nwait 6\nMainCharacterController.BugName\nkey Escape\nwait 0.5\nPanelPause._isActive\n" +
                            "PlayerController._isStopGame\nkey Escape\nwait 0.5\nPlayerController._isStopGame\nkey Escape\n" +
                            "PanelPause.MoveToHome\nwait 6\nkey Escape\nwait 0.5\nUIExitGame.IsActive\nkey Escape\nwait 0.5\nUIExitGame.IsActive\n" +
                            "UIRating.ActiveUI\nwait 2.5\nkey Escape\nwait 1\nUIRating.IsActive\nkey Escape\nwait 0.5\nUIExitGame.ExitGame\nwait 1\n", Returning());
        Assert.True(r.Has("PanelPause._isActive = True") && r.Has("PlayerController._isStopGame = True"), r.Log);
        Assert.True(r.Has("PlayerController._isStopGame = False"), r.Log);
        Assert.True(r.Has("UIExitGame.IsActive = True") && r.Has("UIExitGame.IsActive = False"), r.Log);
        Assert.True(r.Has("UIRating.IsActive = False") && r.Has("Application.Quit"), r.Log);
        Assert.True(r.Has("MainCharacterController.BugName = Player One") && r.Save().Name == "Player One", r.Log);
        var home = r.Log.Substring(r.Log.IndexOf("> PanelPause.MoveToHome"));
        Assert.True(home.IndexOf("Sound Stop: MusicGamePlay") < home.IndexOf("Sound Play: MusicMenu") && home.Contains("Sound Stop: MusicGamePlay"), r.Log);
        Assert.DoesNotContain("] Exception:", r.Log);
    }

    // No network: the online button shows the no-internet dialog; its OK goes back to the menu, where play can go on.
    [Fact]
    public void With_no_network_the_online_button_shows_the_dialog_whose_button_returns_to_the_menu()
    {
        var r = HostRun.Run("wait 4\nStartGameManager.ButtonOnLine\nwait 2\nUIException.IsActive\nUIException.txtMessage\n" +
                            "UIException.MoveOut\nwait 5\nUIException.IsActive\nPanelTree._isActive\n", Returning(), ("UNITY_OFFLINE", "1"));
        Assert.True(r.Has("UIException.IsActive = True") && r.Has("\"No internet connection detected.\""), r.Log);
        Assert.True(r.Has("<====###### 4. LoadSceneAsync"), r.Log);
        Assert.True(r.Has("UIException.IsActive = False") && r.Has("PanelTree._isActive = True"), r.Log);
        Assert.False(r.Has("LoadGamePlay"), r.Log);
    }

    // Event offer: with too few coins buying opens the no-coins offer; with enough it adds the bundle's five skins.
    [Fact]
    public void The_event_bundle_is_bought_with_coins()
    {
        var poor = HostRun.Run("wait 4\nUIEvent.EventMoveIn\nwait 1\nUIHalloween.ButtonBuy\nwait 1\nUINoCoins._isActive\n", Returning());
        Assert.True(poor.Has("UINoCoins._isActive = True"), poor.Log);
        Assert.Null(poor.Save().FindSkin(21, 2));

        var r = HostRun.Run("wait 4\nUIEvent.EventMoveIn\nwait 1\nUIHalloween.txtTimeEvent\nUIHalloween.ButtonBuy\nwait 1\nPanelButton.GetCurrentC\n",
                            Returning(s => { s.SunCoin = 150; s.BitCoin = 150; }));
        Assert.True(r.Has("UIHalloween.txtTimeEvent = \"0h: 0m: 0s\"") && r.Has("PanelButton.GetCurrentC = 50"), r.Log);
        var save = r.Save();
        foreach (var (id, rare) in new[] { (21, 2), (22, 2), (11, 3), (12, 3), (6, 4) }) Assert.NotNull(save.FindSkin(id, rare));
        Assert.False(save.IsEventActive);
    }

    // Notifications: going to the background schedules the reminder (the nearest egg, or two days), coming back cancels
    // it; the request popup, declined, is put off three days.
    [Fact]
    public void Going_to_the_background_schedules_the_reminder_and_coming_back_cancels_it()
    {
        var r = HostRun.Run("wait 4\npause\nresume\nwait 1\nStartGameManager.PopUpNotifyAutho\nwait 1\nStartGameManager.IsNotyActive\n" +
                            "StartGameManager.PopUpNoButton\nwait 1\n", Returning());
        Assert.True(r.Has("Notification scheduled in 2.00:00:00: Beetle.io: A new beetle is ready to collect!"), r.Log);
        Assert.True(r.Has("Notifications cancelled: all") && r.Has("StartGameManager.IsNotyActive = True"), r.Log);
        var save = r.Save();
        Assert.Equal(save.dayCurrent + 3, save.notifyNextDay);
    }

    // ---- rules the settings and menus rest on ----

    // The rating is offered only from the designed play count on; a high rating opens the store and is never asked again.
    [Fact]
    public void The_rating_waits_for_the_designed_plays_and_a_high_rating_goes_to_the_store_once()
    {
        var early = HostRun.Run("wait 4\nStartGameManager.CallRating\nwait 1\nUIRating.IsActive\n", Returning(s => s.RatingTopCount = 1));
        Assert.True(early.Has("UIRating.IsActive = False"), early.Log);

        var high = HostRun.Run("wait 4\nStartGameManager.CallRating\nwait 1\nUIRating.onClickStar 4\nwait 1\nStartGameManager.CallRating\n",
                               Returning(s => s.RatingTopCount = 2));
        Assert.True(high.Has("OpenURL: " + GameDefineConstant.GameGoogleStore), high.Log);
        Assert.True(high.Has("StartGameManager.CallRating = True") && high.Has("StartGameManager.CallRating = False"), high.Log);
        Assert.True(high.Save().hasRated);
    }

    // Tutorial swipe: a drag of 20 px or less is a tap and turns no page; back on the first slide does nothing.
    [Fact]
    public void A_short_drag_or_back_on_the_first_slide_turns_no_tutorial_page()
    {
        var r = HostRun.Run("wait 4\ntouch 100 300\nrelease 115 310\nwait 1\nUITutorial.index\nUITutorial.ButtonBack\nwait 1\nUITutorial.index\n" +
                            "touch 100 300\nrelease 130 300\nwait 1\nUITutorial.index\n");
        Assert.Equal(2, r.Count("UITutorial.index = 0"));
        Assert.True(r.Has("UITutorial.index = 1"), r.Log);
    }

    // With reminders switched off in the settings (and saved) nothing is scheduled on pause, though coming back still
    // cancels; after a restart the switch reads the saved Off, so pressed again it is on and pause schedules the reminder.
    [Fact]
    public void No_reminder_is_scheduled_when_notifications_are_off()
    {
        var r = HostRun.Run("wait 4\nPanelButton.onClickButton 4\nwait 1\nUISetting.ButtonNoti\npause\nresume\n", Returning());
        Assert.False(r.Has("Notification scheduled"), r.Log);
        Assert.True(r.Has("Notifications cancelled: all"), r.Log);
        Assert.False(r.Save().isNotifyEnable);

        var on = HostRun.Run("wait 4\nPanelButton.onClickButton 4\nwait 1\nUISetting.ButtonNoti\npause\n", r.DataPath);
        Assert.True(on.Has("Notification scheduled in 2.00:00:00"), on.Log);
    }

    // Escape in the menu closes the top popup (the restore result, then the no-coins offer) before anything else, not
    // the quit dialog.
    [Fact]
    public void Escape_in_the_menu_closes_the_top_popup_first()
    {
        var r = HostRun.Run("wait 4\nUISetting.ButtonRestore\nwait 2\nUIRestore.IsActive\nkey Escape\nwait 0.5\nUIRestore.IsActive\n" +
                            "UIEvent.EventMoveIn\nwait 1\nUIHalloween.ButtonBuy\nwait 1\nkey Escape\nwait 1\nUINoCoins._isActive\nUIExitGame.IsActive\n", Returning());
        Assert.True(r.Has("UIRestore.IsActive = True") && r.Has("UIRestore.IsActive = False"), r.Log);
        Assert.True(r.Has("UINoCoins._isActive = False") && r.Has("UIExitGame.IsActive = False"), r.Log);
    }
}
