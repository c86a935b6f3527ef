using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    // A player's save as the game writes it on the first start, then changed the way earlier play would have left it.
    static string Seeded(Action<SaveGameData> change)
    {
        var first = HostRun.Run("wait 3\n");
        var save = first.Save();
        change(save);
        Weldenex.SaveGameHelper.SaveGame(save, Path.Combine(first.DataPath, "SaveGameData"));
        return first.DataPath;
    }

    // Owns common 2 (three times) and uncommon 5 (twice), and has 50 suns (the menu's currency).
    static void Breeder(SaveGameData s) { s.ListBug[0].number = 3; s.ListBug.Add(new BugSkinModel(5, 1, 2)); s.SunCoin = 50; }

    // Tabs: skins, tree, shop and settings slide in in turn and home brings the home screen back; the top bar shows the
    // suns and the level.
    [Fact]
    public void The_tabs_open_their_panels_and_the_top_bar_shows_suns_and_level()
    {
        var r = HostRun.Run("wait 4\nPanelButton.txtSunCoin\nPanelButton.txtLevel\nPanelButton.onClickButton 1\nwait 1\nPanelShopBee._isActive\n" +
                            "PanelButton.onClickButton 2\nwait 1\nPanelTree._isActive\nPanelButton.onClickButton 3\nwait 1\nUIShopCoin._isActive\n" +
                            "PanelButton.onClickButton 4\nwait 1\nUISetting._isActive\nPanelButton.onClickButton 0\nwait 1\nPanelButton.currentBtn\n",
                            Seeded(s => s.SunCoin = 7));
        Assert.True(r.Has("PanelButton.txtSunCoin = \"7\"") && r.Has("PanelButton.txtLevel = \"1\""), r.Log);
        foreach (var panel in new[] { "PanelShopBee", "PanelTree", "UIShopCoin", "UISetting" })
            Assert.True(r.Has(panel + "._isActive = True"), r.Log);
        Assert.True(r.Has("PanelButton.currentBtn = 0"), r.Log);
        Assert.DoesNotContain("] Exception:", r.Log);
    }

    // Skin collection: an owned skin chosen in the skins tab becomes the saved skin and the next match's bug.
    [Fact]
    public void A_selected_owned_skin_is_saved_and_played_in_the_next_match()
    {
        var dir = Seeded(s => { s._isDoneTutorial = true; s.ListBug.Add(new BugSkinModel(5, 1, 1)); });
        var r = HostRun.Run("wait 4\nPanelButton.onClickButton 1\nwait 1\nPanelShopBee.MoveToTaGetBug 1 5\nwait 1\n" +
                            "PanelShopBee.ButtonSelect\nPanelShopBee.txtSelect\nStartGameManager.ButtonOffLine\nwait 5\n" +
                            "DataMenuToPlay.BugSkinType\nMainCharacterController.BugSkinId\n", dir);
        Assert.True(r.Has("PanelShopBee.txtSelect = \"Selected!\""), r.Log);
        Assert.True(r.Has("DataMenuToPlay.BugSkinType = 1") && r.Has("MainCharacterController.BugSkinId = 5"), r.Log);
        var saved = r.Save().SkinSelected;
        Assert.Equal((5, 1), (saved.skinId, saved.bugRare));
    }

    // Tree: a bud planted before the game was closed, with 10 s left, ripens on the timer; tapped and opened, its skin
    // joins the collection and the slot is empty again; back home, the new bug is shown as discovered.
    [Fact]
    public void A_planted_bud_ripens_and_opens_into_an_owned_skin()
    {
        var dir = Seeded(s => { s.ListFlower[0] = new FlowerModel(0, 0, 1, 14); s.ListFlower[0].SetTime(DateTime.Now.AddSeconds(10)); });
        var r = HostRun.Run("wait 4\nPanelButton.onClickButton 2\nwait 12\nPanelTree.clickFlower 0\nwait 2\n" +
                            "PanelTree.PanelDoneDown\nPanelTree.PanelDoneUp\nwait 3\nPanelTree.PanelDoneDown\nwait 2\n" +
                            "PanelButton.onClickButton 0\nwait 3\nUIDiscovered.txtBugHave\n", dir);
        Assert.DoesNotContain("] Exception:", r.Log);
        Assert.True(r.Has("UIDiscovered.txtBugHave = \"1\""), r.Log);
        var save = r.Save();
        Assert.Equal(1, save.FindSkin(14, 0)?.number);
        Assert.Equal(0, save.ListFlower[0].FStay);
    }

    // A bud with 1000 s left: tapped, it offers the speed-up at one sun a started 10 minutes (remote config
    // Sun_to_minutes) plus one, 2; bought, the suns are paid and the bud is ripe. Short of suns, UINoCoins opens instead.
    static Action<SaveGameData> Ripening(int suns) => s =>
    {
        s.ListFlower[0] = new FlowerModel(0, 0, 1, 14);
        s.ListFlower[0].SetTime(DateTime.Now.AddSeconds(1000));
        s.SunCoin = suns;
    };

    [Fact]
    public void Speeding_up_a_ripening_bud_charges_its_price_and_ripens_it()
    {
        var r = HostRun.Run("wait 4\nPanelButton.onClickButton 2\nwait 1\nPanelTree.clickFlower 0\nwait 1\n" +
                            "PanelSpeedUp.txtSun\nPanelSpeedUp.ButtonBuy\nwait 1\n", Seeded(Ripening(50)));
        Assert.True(r.Has("PanelSpeedUp.txtSun = \"2\""), r.Log);
        var save = r.Save();
        Assert.Equal((48, 2), (save.SunCoin, save.ListFlower[0].FStay));
    }

    [Fact]
    public void Speed_up_without_enough_suns_opens_no_coins_and_the_bud_keeps_ripening()
    {
        var dir = Seeded(Ripening(1));
        var end = ((SaveGameData)Weldenex.SaveGameHelper.LoadGame(Path.Combine(dir, "SaveGameData"))).ListFlower[0].FTime;
        var r = HostRun.Run("wait 4\nPanelButton.onClickButton 2\nwait 1\nPanelTree.clickFlower 0\nwait 1\n" +
                            "PanelSpeedUp.ButtonBuy\nwait 1\nUINoCoins._isActive\n", dir);
        Assert.True(r.Has("UINoCoins._isActive = True"), r.Log);
        var save = r.Save();
        Assert.Equal((1, 1), (save.SunCoin, save.ListFlower[0].FStay));
        Assert.Equal(end, save.ListFlower[0].FTime);  // the end time that the next start reads stays where it was
    }

    // In the background no frame runs while the clock goes on: back on the tree after 3 s away, the game measures the
    // time away and the bud's countdown has counted it.
    [Fact]
    public void A_ripening_bud_counts_the_time_spent_in_the_background()
    {
        var r = HostRun.Run("wait 4\nPanelButton.onClickButton 2\nwait 1\nPanelTree.txtCountTime\npause\nwait 3\nresume\nPanelTree.txtCountTime\n",
                            Seeded(Ripening(0)));
        var away = Regex.Match(r.Log, @"Update Flower : ([\d.]+)");
        Assert.True(away.Success && double.Parse(away.Groups[1].Value, CultureInfo.InvariantCulture) >= 3, r.Log);
        var left = Regex.Matches(r.Log, @"PanelTree.txtCountTime = ""0h: (\d+)m: (\d+)s""")
            .Select(m => int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value)).ToArray();
        Assert.True(left.Length == 2 && left[0] - left[1] >= 3, r.Log);
    }

    // With breeding off in the scene, an empty slot plants a bud of a skin not owned yet, ripening on the design's timer.
    [Fact]
    public void Without_breeding_an_empty_slot_plants_a_new_bud()
    {
        var r = HostRun.Run("GameDefineConstant.bugBreed = FEATURE_TYPE_DISABLE\nwait 4\nPanelButton.onClickButton 2\nwait 1\n" +
                            "PanelTree.clickFlower 0\nwait 1\n");
        var save = r.Save();
        var bud = save.ListFlower[0];
        Assert.Equal(1, bud.FStay);
        Assert.Null(save.FindSkin(bud.SkinId, bud.FRare));
        Assert.Equal(-1, save.FindSkinIndex(bud.SkinId, bud.FRare));
    }

    // Breeding: from an empty tree slot, main and sacrifice common 2 give a common flower (75 %, price 1); Breed charges
    // the price, uses up one sacrifice and plants the flower in that slot.
    [Fact]
    public void A_bred_pair_is_charged_and_its_flower_planted()
    {
        var dir = Seeded(Breeder);
        var r = HostRun.Run("wait 4\nPanelButton.onClickButton 2\nwait 1\nPanelTree.clickFlower 0\nwait 2\n" +
                            "PanelShiftBug.onClickShiftBug False 1\nPanelShiftBug.onClickShiftBug True 1\nwait 1\n" +
                            "PanelShiftBug.txtPersent\nPanelShiftBug.successShift\nPanelShiftBug.ButtonBread\nwait 8\nPanelShiftFlower.txtCong\n", dir);
        Assert.True(r.Has("PanelShiftBug.txtPersent = \"75 %\"") && r.Has("PanelShiftBug.successShift = True"), r.Log);
        Assert.True(r.Has("PanelShiftFlower.txtCong = \"Congratulations!\""), r.Log);
        var save = r.Save();
        Assert.Equal(49, save.SunCoin);
        Assert.True(save.FindSkin(2, 0).number < 3);
        Assert.Equal((1, 0), (save.ListFlower[0].FStay, save.ListFlower[0].FRare));
    }

    // The table the pair is looked up in: one row and one column per skin of the design tables, every pair allowed by
    // the stand-in rule, the cell naming the rarer parent's rarity; the breed price follows the result's rarity.
    [Fact]
    public void The_breed_table_gives_the_rarer_parents_rarity_and_price()
    {
        var table = new BreedItemList();
        Assert.Equal(127, table.itemList.Count);
        Assert.Equal("U", table.itemList[0].U001);   // common 1 x uncommon 1
        Assert.Equal("U", table.itemList[60].C001);  // and the other way round
        Assert.Equal("C", table.itemList[1].C002);
        Assert.Equal("L", table.itemList[126].L005);
        Assert.True(string.IsNullOrEmpty(table.itemList[0].C000)); // the unread column: no pair there
        var price = new Breed_PriceItemList().itemList[0];
        Assert.Equal((1, 2, 5), (DesignHelper.ExcelToInt(price.common), DesignHelper.ExcelToInt(price.uncommon), DesignHelper.ExcelToInt(price.legendary)));
    }

    // Too few suns: Breed opens UINoCoins with the price, charges nothing and plants nothing.
    [Fact]
    public void Breeding_without_enough_suns_opens_no_coins_and_charges_nothing()
    {
        var dir = Seeded(s => { Breeder(s); s.SunCoin = 1; });
        var r = HostRun.Run("wait 4\nPanelButton.onClickButton 2\nwait 1\nPanelTree.clickFlower 0\nwait 2\n" +
                            "PanelShiftBug.onClickShiftBug False 1\nwait 1\nPanelShiftBug.txtPrice\nPanelShiftBug.ButtonBread\nwait 1\nUINoCoins._isActive\n", dir);
        Assert.True(r.Has("PanelShiftBug.txtPrice = \"2\""), r.Log);
        Assert.True(r.Has("UINoCoins._isActive = True"), r.Log);
        var save = r.Save();
        Assert.Equal(1, save.SunCoin);
        Assert.Equal((0, 2), (save.ListFlower[0].FStay, save.FindSkin(5, 1).number));
    }
}

[Collection("InProcessGame")]
public class BreedTableInProcessTests
{
    // A pair whose cells are empty both ways can't breed: choosing it clears the result and takes the Breed button away.
    // (Every pair of the stand-in table breeds, so the two cells of common 2 x uncommon 5 are emptied here, as the
    // design's table leaves the pairs it doesn't allow.)
    [Fact]
    public void A_pair_the_table_does_not_allow_cannot_be_bred()
    {
        var save = SaveGameManager.SaveDataGame;
        save.ListBug.Clear();
        save.ListBug.Add(new BugSkinModel(2, 0, 3));
        save.ListBug.Add(new BugSkinModel(5, 1, 2));
        save.SunCoin = 50;
        save.ListFlower[0] = new FlowerModel(0);
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        InProcessGame.Wait(4);
        var table = (BreedItemList)typeof(PanelShiftBug).GetField("breedItemList", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(PanelShiftBug.Instance);
        table.itemList[1].U005 = "";  // common 2's row at uncommon 5
        table.itemList[64].C002 = ""; // uncommon 5's row at common 2
        InProcessGame.Press("PanelButton", "onClickButton", "2");
        InProcessGame.Wait(1);
        InProcessGame.Press("PanelTree", "clickFlower", "0");
        InProcessGame.Wait(2);
        Assert.Equal("U", PanelShiftBug.Instance.shiftResult); // both uncommon 5: allowed

        InProcessGame.Press("PanelShiftBug", "onClickShiftBug", "False", "1"); // main: common 2
        InProcessGame.Wait(1);
        Assert.Equal("", PanelShiftBug.Instance.shiftResult);
        Assert.False(PanelShiftBug.Instance.btnBreedActive.activeSelf);
    }
}
