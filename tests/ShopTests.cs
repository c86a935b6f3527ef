using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    const string Menu = "wait 6\n";

    // The coin shop lists the packs the start registered with the store, at the game's own prices (the store gives
    // none); buying a pack goes to the store, which answers unpaid: the purchase fails and no suns are added. The
    // store's answers can't be called from input.
    [Fact]
    public void A_pack_bought_from_the_shop_is_answered_unpaid_and_adds_nothing()
    {
        var run = HostRun.Run(Menu + "PanelButton.onClickButton 3\nwait 1\nUIShopCoin._NoAdsValue\n" +
                              "UIShopCoin.BuyIAPProduct wee_sun_2\nUIShopCoin.AutoRestore wee_noads\nPanelButton.RemoveBtnNoAds\n" +
                              "UIShopCoin.ButtonBuy 4\nwait 2\n");
        Assert.True(run.Has("OnInitialized: PASS"), run.Log);
        Assert.True(run.Has("UIShopCoin._NoAdsValue = 2.99$"), run.Log);
        Assert.Equal(3, run.Count("is the store's answer, not a button"));
        Assert.True(run.Has("OnPurchaseFailed: FAIL. Product: 'wee_sun_1', PurchaseFailureReason: PaymentDeclined"), run.Log);
        Assert.False(run.Has("ProcessPurchase"), run.Log);
        Assert.Equal((0, false), (run.Save().SunCoin, run.Save()._IsNoAds));
    }

    // Short of coins for the event pack (100), the offer names the smallest coin pack that covers it (500, the
    // second); Yes buys that pack, which the store declines.
    [Fact]
    public void Not_enough_coins_offers_the_smallest_covering_pack_and_yes_buys_it()
    {
        var run = HostRun.Run(Menu + "UIHalloween.ButtonBuy\nwait 1\nUINoCoins._isActive\nUINoCoins.indexIAP\n" +
                              "UINoCoins.ButtonYes\nwait 2\nUINoCoins._isActive\n");
        Assert.True(run.Has("UINoCoins._isActive = True"), run.Log);
        Assert.True(run.Has("UINoCoins.indexIAP = 1"), run.Log);
        Assert.True(run.Has("Purchasing product asychronously: 'wee_coin_2'"), run.Log);
        Assert.True(run.Has("OnPurchaseFailed: FAIL. Product: 'wee_coin_2'"), run.Log);
        Assert.True(run.Has("UINoCoins._isActive = False"), run.Log);
        Assert.Equal(250, run.Save().BitCoin);
    }

    // After the designed one play the free gift shows on the menu; its rewarded video gives the designed 20 suns,
    // saved, and counts one gift of the day.
    [Fact]
    public void After_a_play_the_free_gift_video_gives_its_coins()
    {
        var dir = HostRun.WithSave(d => d._isDoneTutorial = true);
        var run = HostRun.Run(Menu + "StartGameManager.ButtonOffLine\nwait 42\nDataMenuToPlay.NumGetFreeGift\n" +
                              "PanelButton.GetCurrentC\nStartGameManager.ShowRewardVideo 0\nwait 5\nPanelButton.GetCurrentC\n",
                              dir, HostRun.RemoteConfig(dir, "{\"Match_Seconds\": 20}"));
        Assert.True(run.Has("<^_^> ShowFreeGiftIcon"), run.Log);
        Assert.True(run.Has("DataMenuToPlay.NumGetFreeGift = 1"), run.Log);
        Assert.True(run.Has("AdMob: rewarded video"), run.Log);
        var coins = run.Log.Split('\n').Where(l => l.Contains("PanelButton.GetCurrentC = ")).Select(l => int.Parse(l.Split(" = ")[1])).ToArray();
        Assert.Equal(20, coins[1] - coins[0]);
        Assert.Equal((coins[1], 1), (run.Save().SunCoin, run.Save().numFreeGiftCollectADay));
    }
}

// The game run in this process (the engine is process-wide): a purchase that the test approves, the pacing of the
// popup ads and the daily gift limit. Run alone, after the parallel tests.
[CollectionDefinition("InProcessGame", DisableParallelization = true)]
public class InProcessGameCollection : ICollectionFixture<InProcessGame> { }

public sealed class InProcessGame : IDisposable
{
    readonly TextWriter console = Console.Out;
    public readonly StringWriter Log = new StringWriter();

    public InProcessGame()
    {
        // Other tests may already have fixed the save folder for this process; a new one only if none is set.
        if (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") == null)
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", HostRun.NewDataPath());
        if (Environment.GetEnvironmentVariable("FIREBASE_STORAGE_DIR") == null)
            Environment.SetEnvironmentVariable("FIREBASE_STORAGE_DIR", Path.Combine(Application.persistentDataPath, "storage"));
        Console.SetOut(Log);
        Scenes.Register();
        Engine.LoadScene("MainMenu");
        Engine.Frame();
        SaveGameManager.SaveDataGame._isDoneTutorial = true; // the menu, not the first online play
        Wait(6);
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += Time.Step) Engine.Frame();
    }

    public static void Press(string type, string method, params string[] args)
    {
        Assert.True(Engine.Press(type, method, args));
        Engine.Frame();
    }

    public static SaveGameData Saved() =>
        (SaveGameData)Weldenex.SaveGameHelper.LoadGame(Path.Combine(Application.persistentDataPath, "SaveGameData"));

    public int Count(string text) => Log.ToString().Split('\n').Count(l => l.Contains(text));

    public void Dispose() => Console.SetOut(console);
}

[Collection("InProcessGame")]
public class ShopInProcessTests
{
    readonly InProcessGame game;
    public ShopInProcessTests(InProcessGame game) { this.game = game; }

    static SaveGameData Save => SaveGameManager.SaveDataGame;

    // A purchase the store approves, back on the menu after a match (the menu loaded again): a sun pack adds its
    // suns and the no-ads pack removes ads, both saved; a popup ad is then not shown even when forced.
    [Fact]
    public void An_approved_purchase_adds_the_pack_and_saves()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        InProcessGame.Wait(3);
        InProcessGame.Press("PanelButton", "onClickButton", "3");
        InProcessGame.Wait(1);
        int suns = Save.SunCoin;
        UnityPurchasing.ApproveNextPurchaseForTest();
        InProcessGame.Press("UIShopCoin", "ButtonBuy", "5");
        InProcessGame.Wait(2);
        Assert.Equal(suns + 500, Save.SunCoin);
        Assert.Equal(suns + 500, InProcessGame.Saved().SunCoin);

        UnityPurchasing.ApproveNextPurchaseForTest();
        InProcessGame.Press("UIShopCoin", "ButtonBuy", "8");
        InProcessGame.Wait(2);
        Assert.True(InProcessGame.Saved()._IsNoAds);
        int shown = game.Count("AdMob: interstitial");
        InProcessGame.Press("StartGameManager", "CallShowAdsPopUp", "True");
        Assert.Equal(shown, game.Count("AdMob: interstitial"));
        Save._IsNoAds = false;
    }

    // A popup ad waits _TimeShowSecond of menu time after the last one (a forced one shows at once), and each shown
    // popup moves the ads type rotation on by one.
    [Fact]
    public void Popup_ads_are_paced_and_rotate_one_step_per_ad()
    {
        Save._IsNoAds = false;
        Save._TimeShowSecond = 20;
        Save.adsType = Enumerable.Repeat(FirebaseRemoteConstant.enumAdsType.ADS_TYPE_INTERSTITIAL, FirebaseRemoteConstant.ADS_DEFINE_TOTAL).ToArray();
        Save.numShowAdsPopUp = 0;
        AdsController.Instance.ReloadInterstitial();
        InProcessGame.Wait(1);
        int shown = game.Count("AdMob: interstitial");

        InProcessGame.Press("StartGameManager", "CallShowAdsPopUp", "True");
        InProcessGame.Wait(1);
        Assert.Equal((shown + 1, 1), (game.Count("AdMob: interstitial"), Save.numShowAdsPopUp));
        AdsController.Instance.ReloadInterstitial(); // the next one loads
        InProcessGame.Wait(10);
        InProcessGame.Press("StartGameManager", "CallShowAdsPopUp", "False");
        Assert.Equal(shown + 1, game.Count("AdMob: interstitial"));
        InProcessGame.Wait(11);
        InProcessGame.Press("StartGameManager", "CallShowAdsPopUp", "False");
        InProcessGame.Wait(1);
        Assert.Equal((shown + 2, 2), (game.Count("AdMob: interstitial"), Save.numShowAdsPopUp));
    }

    // No gift past the day's limit; the count of the day restarts once a day has passed since the last reset, and
    // not before.
    [Fact]
    public void The_free_gift_keeps_a_daily_limit()
    {
        InProcessGame.Wait(1);
        var data = DataMenuToPlay.Instance;
        (data.CountPlayAds, data.NumGetFreeGift) = (1, 0);
        Save.numFreeGiftCollectADay = Save.designMaxGiftADay;
        InProcessGame.Press("StartGameManager", "HasActiveFreeGift");
        Assert.Equal(0, data.NumGetFreeGift);
        Save.numFreeGiftCollectADay = Save.designMaxGiftADay - 1;
        InProcessGame.Press("StartGameManager", "HasActiveFreeGift");
        Assert.Equal(Save.designViewAdsAGift, data.NumGetFreeGift);

        void Reload(long dayCurrent)
        {
            Save.numFreeGiftCollectADay = Save.designMaxGiftADay;
            Save.dayCurrent = dayCurrent;
            SaveGameManager.SaveGame(); // the menu's start reads the save again
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
            InProcessGame.Wait(3);
        }
        Reload(DateTime.Now.Ticks - TimeSpan.TicksPerHour);
        Assert.Equal(Save.designMaxGiftADay, Save.numFreeGiftCollectADay);
        Reload(DateTime.Now.Ticks - TimeSpan.TicksPerDay - 1);
        Assert.Equal(0, Save.numFreeGiftCollectADay);
    }
}
