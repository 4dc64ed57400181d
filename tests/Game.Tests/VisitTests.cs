// Jobs 6 and 7: customers and special visitors, played as the player does: wait for a visitor,
// click it, press the sell panel's buttons; values from the data (visit.json, sell.json, props.json).
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a named save, sets values, restarts on them and plays through Play.Do scripts;
/// Meet finds and opens a visitor by its head icon.
/// </summary>
public class VisitTests
{
    /// <summary>
    /// Pot_001 growing with 15 s left is put in slot 0 on every restart; the loss test checks
    /// whether the police take it.
    /// </summary>
    const string PotGrowing = "{\"pId\":\"Pot_001\",\"sId\":\"Seed_001\",\"fId\":\"None\",\"leftWater\":50,\"leftGrowTime\":15,\"f\":0}";

    // a player with these saved values, the game restarted on them
    static void StartWith(string save, params (string key, int value)[] values)
    {
        // The first start makes the save; the values are then written and the game is started
        // again on them.
        Play.Start(save);
        Restart(save, values);
    }

    static void Restart(string save, params (string key, int value)[] values)
    {
        foreach ((string key, int value) in values)
        {
            WJData.SetInt(key, value);
        }
        WJData.SetString("PotItem_0", PotGrowing);
        WJData.SaveData();
        // Seeds UnityEngine.Random before the restart so the restarted game's random draws repeat
        // from run to run.
        UnityEngine.Random.InitState(7);
        Play.Start(save, true);
    }

    // waits until the visitor with that id's head is in the room, clicks it and waits for the sell panel
    static void Meet(string id)
    {
        // Gives up after 300 rounds, each with one wait of 1 s, so about 300 s of game time.
        for (int i = 0; i < 300; i++)
        {
            // Captures the id before _N in each visitor's head icon; the match index n names that
            // visitor as VisitItem(Clone)#n.
            MatchCollection heads = Regex.Matches(Play.Do("show VisitItem(Clone)"), "icon_Head \\[(\\w+)_N\\]");
            for (int n = 0; n < heads.Count; n++)
            {
                // The click is sent only for the wanted id, and it counts only if the sell panel
                // shows after 1.1 s; otherwise the search goes on.
                if (heads[n].Groups[1].Value == id && Play.Do("send VisitItem(Clone)#" + n + " Click\nwait 1.1\nshow SellPanel") != "")
                {
                    return;
                }
            }
            Play.Do("wait 1");
        }
        throw new Exception(id + " never came");
    }

    static string Text(string label)
    {
        // Null when no object of that name is found.
        return Engine.Find(label)?.GetComponent<UILabel>().text;
    }

    static bool Shown(string name)
    {
        return Engine.Find(name) != null;
    }

    [Fact]
    public void ACustomerSmokesThenBuys()
    {
        StartWith("visit-sell", ("totalMoney", 50), ("totalWeed1", 2));
        // the bong bought from its visitor: Smoke Two from the next visitor on
        Meet("Rw_07");
        // Smoke Two is absent until the bong, obj_Wupin_01, is bought from the first visitor.
        Assert.False(Shown("button_Sell_Smoke_Two"));
        Play.Do("send SellPanel Button_BuyProp\nwait 1.1");
        Assert.True(Shown("obj_Wupin_01"));
        Meet("Rw_01");
        Assert.True(Shown("button_Sell_Smoke_Two"));
        // The offer is one or two weed at 10 each.
        Assert.Matches("^Take \\[59D9CC\\][12] weed\\[-\\] for \\[41B72E\\](10|20) cash\\[-\\]$", Text("label_SellInfo"));

        Play.Do("send SellPanel Button_Sell_Smoke_One");
        Assert.False(Shown("button_Sell_Smoke_One"));
        Assert.Equal("+2 xp", Text("label_Exp"));
        Play.Do("wait 2\nsend SellPanel Button_Sell_Smoke_Two");
        Assert.False(Shown("button_Sell_Smoke_Two"));
        // Each smoke takes one weed, 2 down to 0, and exp ends at 6.
        Assert.Equal((0, 6), (WJData.GetInt("totalWeed1"), WJData.GetInt("curExp")));

        // the offer is for 1 or 2 and none is left
        Play.Do("wait 2\nsend SellPanel Button_Sell");
        Assert.Equal("Not enough drugs!\nGo grow some.looser!", Text("label_Exp"));
        // The bong took the starting 50.
        Assert.Equal("0", Text("label_TotalMoney"));

        WJData.SetInt("totalWeed1", 5);
        Match offer = Regex.Match(Text("label_SellInfo"), "(\\d) weed.*\\](\\d+) cash");
        Play.Do("wait 2\nsend SellPanel Button_Sell");
        Assert.Equal(offer.Groups[2].Value, Text("label_TotalMoney"));
        // The sale takes the offered count from 5 and adds 3 exp, 6 to 9.
        Assert.Equal((5 - int.Parse(offer.Groups[1].Value), 9), (WJData.GetInt("totalWeed1"), WJData.GetInt("curExp")));
        Assert.False(Shown("button_Sell"));
        Play.Do("wait 3");
        Assert.False(Shown("SellPanel"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void ABoughtPropAppearsInTheRoom()
    {
        StartWith("visit-prop", ("totalMoney", 100), ("totalWeed1", 1));
        Assert.False(Shown("obj_Wupin_02"));
        Meet("Rw_01");
        // The prop offered is Wupin_02 at 40; after one smoke it drops to 25, so buying it leaves
        // 100 - 25 = 75.
        Assert.Equal(("[Wupin_02]", "40"), (Regex.Match(Play.Do("show icon_Prop"), "\\[.*\\]").Value, Text("label_Prop")));
        // after a smoke the prop is cheaper
        Play.Do("send SellPanel Button_Sell_Smoke_One");
        Assert.Equal("25", Text("label_Prop"));
        Play.Do("send SellPanel Button_BuyProp\nwait 1.1");
        Assert.False(Shown("SellPanel"));
        Assert.True(Shown("obj_Wupin_02"));
        Assert.Equal((75, 1), (WJData.GetInt("totalMoney"), WJData.GetInt("Wupin_02")));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void AVisitorWhosePropIsOwnedSmokes()
    {
        StartWith("visit-owned", ("Wupin_02", 1), ("totalWeed1", 2), ("curExp", 10));
        Meet("Rw_01");
        Play.Do("send SellPanel Button_Sell_Smoke_One");
        // With the prop owned the smoke goes ahead: one weed is used and exp goes from 10 to 12.
        Assert.Equal((1, 12), (WJData.GetInt("totalWeed1"), WJData.GetInt("curExp")));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void TheDancerTakesTenTips()
    {
        StartWith("visit-dance", ("totalMoney", 500));
        Meet("Rw_02");
        Assert.Equal("舞娘", Text("label_Prop"));
        Play.Do("send SellPanel Button_BuyProp");
        Assert.True(Shown("panel_Dance"));
        Assert.Equal("480", Text("label_TotalMoney"));
        Assert.Equal("Tap\nto tip\n5 cash", Text("label_Pay_Dance"));
        int tips = 0;
        // Capped at 20 presses so a button that never hides still ends the loop; ten presses are
        // expected before it goes.
        for (; tips < 20 && Shown("button_PayMoney"); tips++)
        {
            Play.Do("send SellPanel Button_PayMoney");
        }
        Assert.Equal(10, tips);
        Assert.Contains("[Wuniang_01_Body_10]", Play.Do("show icon_Body"));

        Play.Do("send SellPanel Button_Back");
        Assert.False(Shown("panel_Dance"));
        Assert.True(Shown("SellPanel"));
        Play.Do("send SellPanel Button_Sell_GetOut\nwait 1.6");
        Assert.False(Shown("SellPanel"));
        // The dancer is not kept: Wupin_04 stays 0.
        Assert.Equal((325, 0), (WJData.GetInt("totalMoney"), WJData.GetInt("Wupin_04")));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void SpecialVisitorsArePaidShotOrSentHome()
    {
        // the gun bought from its visitor at level 3
        StartWith("visit-special", ("curPlayerLevel", 3), ("totalMoney", 80));
        Meet("Rw_09");
        Play.Do("send SellPanel Button_BuyProp\nwait 1.1");
        // Restart rather than StartWith: the same save, now at level 4 with Wupin_09 owned.
        Restart("visit-special", ("curPlayerLevel", 4), ("Wupin_09", 1), ("totalMoney", 1000), ("totalWeed1", 4), ("safeWeed2", 2), ("curExp", 10));
        Assert.False(Shown("obj_Warning"));
        Meet("Rw_04");
        Assert.True(Shown("obj_Warning"));
        Assert.Equal(("劫匪", "50 "), (Text("label_VisitName"), Text("label_Pay_Robber")));
        Assert.True(Shown("button_Shoot"));
        Assert.False(Shown("button_Sell"));
        // robberState is 1 while the robber's visit is open.
        Assert.Equal(1, WJData.GetInt("robberState"));
        Play.Do("send SellPanel Button_Shoot\nwait 4");
        // Shooting the robber pays 90 to 180 on top of the 1000.
        Assert.InRange(WJData.GetInt("totalMoney"), 1090, 1180);
        Assert.Equal(0, WJData.GetInt("robberState"));
        Assert.False(Shown("SellPanel"));
        // This is the base for the police's 80 and the robber's 50 taken below.
        int money = WJData.GetInt("totalMoney");

        // the alien takes every weed, desk and safe, for a third as much xp
        Meet("Rw_06");
        // 4 desk weed and 2 safe ice, 6 in all, give 2 xp.
        Assert.Equal("Takes [59D9CC]4 weed,2 ice[-] for 2 xp", Text("label_SellInfo"));
        Play.Do("send SellPanel Button_ShowAlien");
        Assert.Equal(("Level 4", "10 / 70"), (Text("label_CurLevel"), Text("label_CurExp")));
        Play.Do("send SellPanel Button_Back_Alien");
        Assert.False(Shown("alienWindow"));
        Play.Do("send SellPanel Button_Pay_Alien\nwait 3");
        Assert.False(Shown("SellPanel"));
        // Exp is 10 + 2 = 12, with the desk and the safe emptied.
        Assert.Equal((0, 0, 12), (WJData.GetInt("totalWeed1"), WJData.GetInt("safeWeed2"), WJData.GetInt("curExp")));

        Meet("Rw_05");
        Assert.Equal("80 ", Text("label_Pay_Police"));
        Play.Do("send SellPanel Button_Pay_Police\nwait 1.1");
        Assert.Equal((money - 80, 0), (WJData.GetInt("totalMoney"), WJData.GetInt("policeState")));

        Meet("Rw_04");
        Play.Do("send SellPanel Button_Pay_Robber\nwait 1.1");
        // Both payments come off the base: 80 + 50 = 130.
        Assert.Equal(money - 130, WJData.GetInt("totalMoney"));

        // closing the alien's talk sends it home for nothing
        Meet("Rw_06");
        Play.Do("send SellPanel Button_ShowAlien\nsend SellPanel Button_Hide_Alien\nwait 1.1");
        Assert.False(Shown("SellPanel"));
        // Exp stays at 12 and alienState is back to 0.
        Assert.Equal((12, 0), (WJData.GetInt("curExp"), WJData.GetInt("alienState")));
        Assert.Empty(Debug.errors);
    }

    // the first group whose limitLevel is above the level: 1-2 up to level 2, 2-3 from level 3 ... (sell.json);
    // the weeds offered open with the level (sellType rows)
    [Theory]
    [InlineData(2, 1, new[] { 10, 20 })]
    [InlineData(3, 2, new[] { 12, 24, 40 })]
    [InlineData(20, 4, new[] { 18, 32, 50, 80 })]
    public void TheOfferFollowsTheLevelGroup(int level, int count, int[] prices)
    {
        StartWith("visit-offer", ("curPlayerLevel", level));
        // The offer is read from whichever visitor is in after 6 s.
        Play.Do("wait 6\nsend VisitItem(Clone) Click\nwait 1.1");
        Match offer = Regex.Match(Text("label_SellInfo"), "^Take \\[59D9CC\\](\\d) (\\w+)\\[-\\] for \\[41B72E\\](\\d+) cash\\[-\\]$");
        int n = int.Parse(offer.Groups[1].Value);
        // An unknown name gives -1 and fails the range check below.
        int weed = Array.IndexOf(new[] { "weed", "ice", "opium", "ecstasy" }, offer.Groups[2].Value);
        Assert.InRange(n, count, count + 1);
        Assert.InRange(weed, 0, prices.Length - 1);
        // The price is the count times the weed's unit price: at level 3, 2 ice is 2 * 24 = 48.
        Assert.Equal(n * prices[weed], int.Parse(offer.Groups[3].Value));
    }

    // sent away: the robber takes the desk's cash and weed (not the safe's), the police the pots with weed, the alien the exp
    [Theory]
    [InlineData("Rw_04", 2, "Robber", 0, 0, true, 10)]
    [InlineData("Rw_05", 3, "Police", 100, 5, false, 10)]
    [InlineData("Rw_06", 4, "Alien", 100, 5, true, 0)]
    public void ASpecialVisitorSentAwayTakesItsLoss(string id, int level, string comic, int money, int weed, bool pot, int exp)
    {
        // The desk holds 100 money and 5 weed, the safe 50 money and 2 weed, with 10 exp and
        // Wupin_09 owned.
        StartWith("visit-loss", ("curPlayerLevel", level), ("Wupin_09", 1), ("totalMoney", 100), ("safeMoney", 50), ("totalWeed1", 5), ("safeWeed1", 2), ("curExp", 10));
        Meet(id);
        Play.Do("send SellPanel Button_Sell_GetOut");
        Assert.Contains("[Comics_" + comic + "]", Play.Do("show ComicsPanel"));
        Assert.False(Shown("obj_Warning"));
        Play.Do("wait 2");
        Assert.False(Shown("SellPanel"));
        // Robber: desk cash and weed go to 0 and the pot is kept; police: the pot is gone and all
        // else kept; alien: exp goes to 0.
        Assert.Equal((money, 50, weed, 2, exp), (WJData.GetInt("totalMoney"), WJData.GetInt("safeMoney"), WJData.GetInt("totalWeed1"), WJData.GetInt("safeWeed1"), WJData.GetInt("curExp")));
        Assert.Equal(pot, Play.Do("show PotItem_0").Contains("[Pot_001]"));
        // The label is desk plus safe money, 0 + 50 after the robber.
        Assert.Equal(money + 50 + "", Text("label_TotalMoney"));
        Play.Do("send ComicsPanel Button_TapHere");
        Assert.False(Shown("ComicsPanel"));
        Assert.Empty(Debug.errors);
    }

    // a special visitor left to go takes its sign with it and is not pending; one clicked and not answered is
    [Fact]
    public void AClickedSpecialVisitorIsPendingAfterARestart()
    {
        StartWith("visit-pending", ("curPlayerLevel", 2), ("totalMoney", 100));
        // Waits up to 200 half-second steps, 100 s in all, for the warning sign.
        for (int i = 0; i < 200 && !Shown("obj_Warning"); i++)
        {
            Play.Do("wait 0.5");
        }
        // it stays 60 s after walking in
        Play.Do("wait 61.2\npause");
        Assert.False(Shown("obj_Warning"));
        // Once the visitor has left, the sign is gone and robberState is back to 0.
        Assert.Equal(0, WJData.GetInt("robberState"));

        Meet("Rw_04");
        Play.Do("pause");
        // A restart after the click reopens the robber's panel from the saved state.
        Play.Start("visit-pending", true);
        Assert.Equal("劫匪", Text("label_VisitName"));
        Assert.True(Shown("panel_Robber"));
        Play.Do("send SellPanel Button_Pay_Robber\nwait 1.1\npause");
        Play.Start("visit-pending", true);
        Assert.False(Shown("SellPanel"));
        // Paying the robber at level 2 left 70 of the 100.
        Assert.Equal(70, WJData.GetInt("totalMoney"));
    }
}
