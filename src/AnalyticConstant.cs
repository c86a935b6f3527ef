/// <summary>
/// Holds the names and the default value for analytics events as static readonly strings, which are
/// read at run time instead of being copied into callers at compile time the way const values are.
/// The values fall into sets: those starting with "a_" name a group, those ending in "_Chart" name
/// a chart, and the rest name single events. The start-game steps carry the prefixes "1." to "7.",
/// so sorting them as text keeps them in step order.
/// </summary>
public static class AnalyticConstant
{
    public static readonly string EVENT_DEFAULT_VALUE = "1";
    public static readonly string EVENT_GROUP_START_GAME = "a_Start_Game";
    public static readonly string EVENT_CHART_START_GAME = "Start_Game_Chart";
    public static readonly string EVENT_START_GAME = "1.Start_Game";
    public static readonly string EVENT_TUTORIAL_01 = "2.Tutorial_01";
    public static readonly string EVENT_TUTORIAL_02 = "3.Tutorial_02";
    public static readonly string EVENT_PLAY_GAME = "4.Play_Game_60s";
    public static readonly string EVENT_REWARD_SCREEN = "5.Reward_Screen";
    public static readonly string EVENT_MAIN_MENU = "6.Main_Menu";
    public static readonly string EVENT_PLAY_BUTTON = "7.Play_Button";
    public static readonly string EVENT_GROUP_FREE_COIN = "a_Free_Coin";
    public static readonly string EVENT_CHART_FREE_COIN = "Free_Coin_Chart";
    public static readonly string EVENT_INIT_CHEST = "Init_Chest";
    public static readonly string EVENT_CLICK_CHEST = "Click_Chest";
    public static readonly string EVENT_GROUP_SCREEN_PERFORMANCE = "a_Screen_Performance";
    public static readonly string EVENT_CHART_SCREEN_PERFORMANCE = "Screen_Performance_Chart";
    public static readonly string EVENT_INIT_SCREEN = "Init_Screen";
    public static readonly string EVENT_ADS_SHOW = "Ads_Show";
    public static readonly string EVENT_GROUP_FIND_MATCH = "a_Find_Match";
    public static readonly string EVENT_CHART_PLAY_1 = "PLay_1_Chart";
    public static readonly string EVENT_CHART_PLAY_2 = "PLay_2_Chart";
    public static readonly string EVENT_CHART_PLAY_3 = "PLay_3_Chart";
    public static readonly string EVENT_CHART_PLAY_4 = "PLay_4_Chart";
    public static readonly string EVENT_CHART_PLAY_5 = "PLay_5_Chart";
    /// <summary>
    /// The offline, online and fake-online events have no group or chart name of their own in this
    /// class.
    /// </summary>
    public static readonly string EVENT_OFFLINE = "Event_Offline";
    public static readonly string EVENT_ONLINE = "Event_Online";
    public static readonly string EVENT_FAKE_ONLINE = "Event_Fake_Online";
}
