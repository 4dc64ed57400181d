// Jobs 3, 4, 5, 8 and 9: scroll, shop, grow, desk to safe, vinyl; then the rules they rest on.
// Screen pixels: x = 480 + worldX / 1.5, y = 320 + worldY / 1.5; at the start the desk is at (640,120), the safe at (840,120), the computer at (440,120).
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its own save and drives the room with touches in screen pixels, sent buttons
/// and waits. It then checks saved values and what show prints.
/// </summary>
public class RoomTests
{
    /// <summary>
    /// Values written straight to WJData do not reach the labels until RefreshData is called, so
    /// Set does both.
    /// </summary>
    private static void Set(string key, int value)
    {
        WJData.SetInt(key, value);
        Managers.Self.RefreshData();
    }

    /// <summary>
    /// show prints an object with its labels and sprites, for example label_Price "5 CASH" or
    /// mPotSprite [Pot_001]. The tests search that text.
    /// </summary>
    private static string Show(string name)
    {
        return Play.Do("show " + name);
    }

    [Fact]
    public void DragFlickAndButtonsScrollTheRoomWithinItsBounds()
    {
        Play.Start("scroll");
        Transform front = Managers.Self.panel_Front;
        Transform bg = Managers.Self.panel_BG;
        // At the start the front is at its left bound of 1240 and the background at 275.
        Assert.Equal(1240f, front.localPosition.x);
        Assert.Equal(275f, bg.localPosition.x);

        // a slow drag of 500 px: the front follows the finger, the background moves less
        Play.Do("touch began 800 500\ntouch moved 300 500\nwait 0.5\ntouch ended 300 500\nwait 1");
        // A 500 px drag is 750 world units at 1.5 per pixel: 1240 − 750 = 490.
        Assert.Equal(490f, front.localPosition.x, 2);
        // 108.67 equals 275 − 750 × 275 / 1240. The background moves through the same share of its
        // ±275 range as the front does of its ±1240.
        Assert.Equal(108.67f, bg.localPosition.x, 1);

        // a quick flick of 200 px moves on by itself
        Play.Do("touch began 600 500\ntouch moved 500 500\ntouch moved 450 500\ntouch moved 400 500\ntouch ended 400 500\nwait 1.5");
        // The flick's 200 px is 300 units, and the front then coasts 320 further.
        Assert.Equal(490f - 300f - 320f, front.localPosition.x, 2);

        Play.Do("send Managers Button_ToRightPos\nwait 2.2");
        // The right button scrolls to the opposite bounds, −1240 and −275.
        Assert.Equal(-1240f, front.localPosition.x, 2);
        Assert.Equal(-275f, bg.localPosition.x, 2);
        // A 700 px drag further left leaves the front at −1240, so the bound holds.
        Play.Do("touch began 800 500\ntouch moved 100 500\ntouch ended 100 500");
        Assert.Equal(-1240f, front.localPosition.x, 2);

        Play.Do("send Managers Button_ToLeftPos\nwait 2.2");
        Assert.Equal(1240f, front.localPosition.x, 2);
        Assert.Equal(275f, bg.localPosition.x, 2);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void ShopTabsLockAndBuy()
    {
        Play.Start("shop");
        // The shop's tab panels are not built until the shop opens.
        Assert.Null(Engine.Find("panel_One"));
        Play.Do("send Managers Button_Shop\nwait 1");
        Assert.Contains("label_Price \"5 CASH\"", Show("Watering_001"));
        Assert.DoesNotContain("lockObj", Show("Watering_001"));
        // Watering_002 needs level 2, so at level 1 it shows the requirement and the lock.
        Assert.Contains("label_Required \"LEVEL 2 REQUIRED\"", Show("Watering_002"));
        Assert.Contains("lockObj", Show("Watering_002"));

        // Tab six shows the vinyl lock panel instead of building Vinly_001.
        Play.Do("send Managers Button_Six");
        Assert.NotNull(Engine.Find("panel_lock_Vinly"));
        Assert.Null(Engine.Find("Vinly_001"));

        // no money: the buy-cash panel
        Play.Do("send Managers Button_Two\nsend Seed_001 Click");
        // Switching to tab two removes the vinyl lock panel. With no cash, the seed click opens
        // the buy-cash panel.
        Assert.Null(Engine.Find("panel_lock_Vinly"));
        Assert.NotNull(Engine.Find("panel_BuyMoney"));
        Play.Do("send Managers Button_Back");

        // a seed (the free one kept) and a pot in the next slot
        Set("totalMoney", 30);
        // 30 cash buys one seed (10) and one pot (20), leaving 0. The seed count goes from the
        // free 1 to 2, and the pot fills slot 1.
        Play.Do("send Seed_001 Click\nsend Managers Button_Three\nsend Pot_001 Click");
        Assert.Equal(2, WJData.GetInt("Seed_001"));
        Assert.Contains("mPotSprite [Pot_001]", Show("PotItem_1"));
        Assert.Equal(2, WJData.GetInt("totalPotCount"));
        Assert.Contains("label_TotalMoney \"0\"", Show("label_TotalMoney"));

        // Leaving the shop removes its tab panel after the one-second wait.
        Play.Do("send Managers Button_Shop_Back\nwait 1");
        Assert.Null(Engine.Find("panel_Three"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void SeedWaterFertiliserAndHarvest()
    {
        Play.Start("grow");
        // One fertiliser is given so that the fertiliser step later in the test can run.
        WJData.SetInt("Ferts_001", 1);
        // Click_Bottom on the starting pot offers to remove it; Button_Close dismisses the offer
        // and keeps the pot.
        Play.Do("send PotItem_0 Click_Bottom");
        Assert.NotNull(Engine.Find("Effect_Remove(Clone)"));
        Play.Do("send Effect_Remove(Clone) Button_Close");
        Assert.Null(Engine.Find("Effect_Remove(Clone)"));

        Play.Do("send PotItem_0 Click_Top");
        Assert.Contains("mSprite [Seed_001]", Show("Effect_Seed_Info(Clone)"));
        // Planting uses the only Seed_001 and shows the sprout sprite _5.
        Play.Do("send Effect_Seed_Info(Clone) Button_Use");
        Assert.Contains("mSeedSprite [Seed_001_5]", Show("PotItem_0"));
        Assert.Equal(0, WJData.GetInt("Seed_001"));

        // two cans of 50: full, 20 s to grow
        Play.Do("send Effect_UI_Water(Clone) SetWater\nsend PotItem_0 Click_Top\nsend PotItem_0 Click_Top");
        // Two cans of 50 fill the pot to 100%, and the seed needs 20 s.
        Assert.Contains("label_Water \"100%\"", Show("PotItem_0"));
        Assert.Contains("label_Time \"20s\"", Show("PotItem_0"));
        Assert.Contains("label \"13\"", Show("Effect_UI_Water(Clone)"));

        // fertiliser halves it
        Play.Do("send PotItem_0 Click_Top\nsend Effect_Ferts_Info(Clone) Button_Use\nwait 1");
        // 20 s halved is 10, and after the one-second wait 9 s is left.
        Assert.Contains("label_Time \"9s\"", Show("PotItem_0"));
        Assert.Equal(0, WJData.GetInt("Ferts_001"));
        // 9.2 s finishes the growth and shows the grown sprite _100.
        Play.Do("wait 9.2");
        Assert.Contains("label_Time \"0s\"", Show("PotItem_0"));
        Assert.Contains("mSeedSprite [Seed_001_100]", Show("PotItem_0"));

        // Harvesting gives 5 weed and 5 exp of level 1's 20, and empties the pot of its plant.
        Play.Do("send PotItem_0 Click_Top\nwait 1.2");
        Assert.Contains("label_SellCount \"+5 weed\"", Show("Effect_Seed_Collect(Clone)"));
        Assert.Contains("label_TotalWeed1 \"5\"", Show("label_TotalWeed1"));
        Assert.Contains("label_CurExp \"5 / 20\"", Show("label_CurExp"));
        Assert.DoesNotContain("mSeedSprite", Show("PotItem_0"));

        // the pot removed: an empty slot offers the shop's pots
        Play.Do("send PotItem_0 Click_Bottom\nsend Effect_Remove(Clone) Button_Remove\nsend PotItem_0 Click_Bottom");
        Assert.DoesNotContain("mPotSprite", Show("PotItem_0"));
        Assert.Contains("label \"No pot here. Buy one?\"", Show("Effect_Seed_Buy(Clone)"));
        // The prompt's button opens the shop on the pot tab.
        Play.Do("send Effect_Seed_Buy(Clone) Button_Show\nwait 1");
        Assert.NotNull(Engine.Find("Pot_001"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void DeskDraggedOntoTheSafe()
    {
        Play.Start("desk");
        Set("totalMoney", 50);
        Set("totalWeed1", 5);
        Set("safeMoney", 7);
        // The desk rests at local x −1000, at screen 640,120.
        Transform desk = Managers.Self.deskTrans;

        // no safe yet: the desk goes back, nothing moves
        Play.Do("touch began 640 120\ntouch moved 840 120\ntouch ended 840 120");
        // Without a safe, a drop on the safe's position sends the desk back and moves no money.
        Assert.Equal(-1000f, desk.localPosition.x);
        Assert.Equal(50, WJData.GetInt("totalMoney"));

        WJData.SetInt("Wupin_02", 1);
        Managers.Self.CheckoutPropIsBuy("Wupin_02");
        // A 200 px drag is 300 units, so the held desk is at −1000 + 300 = −700.
        Play.Do("touch began 640 120\ntouch moved 740 130\ntouch moved 840 120");
        Assert.Equal(-700f, desk.localPosition.x);
        Play.Do("touch ended 840 120");
        Assert.Equal(-1000f, desk.localPosition.x);
        // The desk's 50 cash goes into the safe (7 + 50 = 57), and its 5 weed into safeWeed1.
        Assert.Equal(0, WJData.GetInt("totalMoney"));
        Assert.Equal(57, WJData.GetInt("safeMoney"));
        Assert.Equal(0, WJData.GetInt("totalWeed1"));
        Assert.Equal(5, WJData.GetInt("safeWeed1"));
        // The total label shows the safe's 57 even though the desk itself holds 0.
        Assert.Contains("label_TotalMoney \"57\"", Show("label_TotalMoney"));

        // dropped beside it: back, nothing moves
        Set("totalMoney", 10);
        // Dropped 280 px above the safe's spot: the desk goes back and its 10 cash stays on it.
        Play.Do("touch began 640 120\ntouch moved 640 400\ntouch ended 640 400");
        Assert.Equal(-1000f, desk.localPosition.x);
        Assert.Equal(10, WJData.GetInt("totalMoney"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void VinylDroppedOnTheComputerPlays()
    {
        Play.Start("vinyl");
        // The record player is given and marked as bought, so its button works.
        WJData.SetInt("Wupin_05", 1);
        Managers.Self.CheckoutPropIsBuy("Wupin_05");

        // no record: the prompt to buy one, the tab open
        Play.Do("send Managers Button_Wupin_05");
        Assert.Contains("label \"No records. Buy some?\"", Show("Effect_Seed_Buy(Clone)"));
        // A second press with the prompt open closes it.
        Play.Do("send Managers Button_Wupin_05");
        Assert.Null(Engine.Find("Effect_Seed_Buy(Clone)"));
        // the prompt's own button opens the tab; the next press asks again, the pool holding the prompt once
        Play.Do("send Managers Button_Wupin_05\nsend Effect_Seed_Buy(Clone) Button_Show\nwait 1");
        Assert.Contains("label_Price \"30 CASH\"", Show("Vinly_001"));
        Play.Do("send Managers Button_Shop_Back\nwait 1\nsend Managers Button_Wupin_05");
        Assert.Contains("label \"No records. Buy some?\"", Show("Effect_Seed_Buy(Clone)"));
        // The prompt is back on screen and the pool list for Effect_Seed_Buy is empty.
        Assert.Empty(ObjectManagers.allEffectDic["Effect_Seed_Buy"]);
        Play.Do("send Managers Button_Wupin_05");

        WJData.SetInt("Vinly_001", 2);
        Play.Do("send Managers Button_Wupin_05");
        Assert.Contains("label \"2\"", Show("Effect_Vinly_Info(Clone)"));
        // dropped past the room's top edge, where the ray hits nothing: the record is put back
        Play.Do("send Effect_Vinly_Info(Clone) Button_Use\ntouch moved 450 700\ntouch ended 450 700");
        Assert.Null(Engine.Find("Effect_Vinly_Drag(Clone)"));
        // The failed drop puts the record back, so the count is still 2.
        Assert.Equal(2, WJData.GetInt("Vinly_001"));
        Play.Do("send Managers Button_Wupin_05");
        // The drag is built and follows the touch before it ends.
        Play.Do("send Effect_Vinly_Info(Clone) Button_Use\ntouch moved 450 130");
        Assert.Contains("mSprite [Vinly_001_Drag]", Show("Effect_Vinly_Drag(Clone)"));
        // Dropped on the computer at 440,120: the drag and selection effects are removed and one
        // record is used.
        Play.Do("touch ended 440 120");
        Assert.Null(Engine.Find("Effect_Vinly_Drag(Clone)"));
        Assert.Null(Engine.Find("Effect_Vinly_Select(Clone)"));
        Assert.Equal(1, WJData.GetInt("Vinly_001"));
        // While the record plays, its animation shows, record_1 is the main music clip, and
        // collect exp is 10.
        Assert.NotNull(Engine.Find("anim_Wupin_03"));
        Assert.Equal("record_1", WJMusics.Self.mainSource.clip.name);
        Assert.Equal(10, Managers.Self.GetItemExp(ExpType.Collect));

        Play.Do("wait 20");
        Assert.Null(Engine.Find("anim_Wupin_03"));
        // After 20 s the animation is gone and collect exp is back to 5.
        Assert.Equal(5, Managers.Self.GetItemExp(ExpType.Collect));
        Assert.Empty(Debug.errors);
    }

    // ---- the rules ----

    [Fact]
    public void PriceComesFromDeskCashThenTheSafe()
    {
        Play.Start("price");
        Set("totalMoney", 15);
        Set("safeMoney", 20);
        Play.Do("send Managers Button_Shop\nwait 1\nsend Managers Button_Two\nsend Seed_001 Click");
        // The 10-cash seed is paid from the desk first: 15 − 10 = 5, and the safe keeps 20.
        Assert.Equal(new[] { 5, 20 }, new[] { WJData.GetInt("totalMoney"), WJData.GetInt("safeMoney") });
        Play.Do("wait 1.1\nsend Seed_001 Click");
        // The desk's 5 is used up and the safe pays the other 5: 20 − 5 = 15. The note shows the
        // full −10.
        Assert.Equal(new[] { 0, 15 }, new[] { WJData.GetInt("totalMoney"), WJData.GetInt("safeMoney") });
        Assert.Contains("label \"-10 Cash\"", Show("Effect_Note_0(Clone)"));

        // short of both: nothing taken, nothing bought
        Set("safeMoney", 9);
        Play.Do("send Seed_001 Click");
        Assert.Equal(new[] { 0, 9 }, new[] { WJData.GetInt("totalMoney"), WJData.GetInt("safeMoney") });
        // 0 + 9 is less than 10, so nothing is taken and the seed count stays at 3: the free one
        // plus two bought.
        Assert.Equal(3, WJData.GetInt("Seed_001"));
        Assert.NotNull(Engine.Find("panel_BuyMoney"));

        // at most 999
        Set("Seed_001", 999);
        Set("safeMoney", 1000);
        Play.Do("send Managers Button_Back\nsend Seed_001 Click");
        Assert.Contains("999 property at most", Show("label_Middle_Note"));
        // At 999 seeds the buy is refused before any money is taken, so the safe keeps 1000.
        Assert.Equal(1000, WJData.GetInt("safeMoney"));

        // pots fill the 11 empty slots, then no room is left
        Play.Do("send Managers Button_Hide_Middle_Note\nsend Managers Button_Three");
        // Slot 0 starts with a pot, so 11 buys fill slots 1 to 11.
        for (int i = 0; i < 11; i++)
        {
            Play.Do("send Pot_001 Click");
        }
        Assert.Contains("mPotSprite [Pot_001]", Show("PotItem_11"));
        Assert.Equal(12, WJData.GetInt("totalPotCount"));
        Play.Do("send Pot_001 Click");
        Assert.Contains("Not enough space in the room.", Show("label_Middle_Note"));
        // The twelfth buy is refused: only the 11 pots at 20 each are taken from the safe.
        Assert.Equal(1000 - 11 * 20, WJData.GetInt("safeMoney"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void SeedsOfferedFollowThePotType()
    {
        Play.Start("seeds");
        // Level 3 and 100 cash let the test buy Pot_003, which goes into slot 1 and shows the
        // container bottom.
        Set("curPlayerLevel", 3);
        Set("totalMoney", 100);
        Set("Seed_002", 2);
        Set("Seed_003", 1);
        Set("Seed_004", 1);
        Play.Do("send Managers Button_Shop\nwait 1\nsend Managers Button_Three\nsend Pot_003 Click\nsend Managers Button_Shop_Back\nwait 1");
        Assert.Contains("mSprite_Bottom [Bottom_Container]", Show("PotItem_1"));

        Play.Do("send PotItem_0 Click_Top");
        string pot = Show("PotItem_0");
        Assert.Contains("[Seed_001]", pot);
        Assert.Contains("[Seed_002]", pot);
        // A pot offers Seed_001 and Seed_002 but not the container seeds. A container offers
        // Seed_003 and Seed_004 only.
        Assert.DoesNotContain("[Seed_003]", pot);
        Play.Do("send Effect_Seed_Select(Clone) Button_Close\nsend PotItem_1 Click_Top");
        string container = Show("PotItem_1");
        Assert.Contains("[Seed_003]", container);
        Assert.Contains("[Seed_004]", container);
        Assert.DoesNotContain("[Seed_001]", container);

        // a container grows without water
        Play.Do("send Effect_Seed_Info(Clone) Button_Use\nwait 1");
        // One second after planting, 29 s is left, and the container shows no water gauge.
        Assert.Contains("label_Time \"29s\"", Show("PotItem_1"));
        Assert.DoesNotContain("waterObj", Show("PotItem_1"));

        // no seed left for the pot: the prompt to buy one
        Set("Seed_001", 0);
        Set("Seed_002", 0);
        // With both pot seeds at 0, the pot's top click shows the buy prompt instead of a seed
        // list.
        Play.Do("send PotItem_0 Click_Top");
        Assert.Contains("label \"No seed for this pot. Buy some?\"", Show("PotItem_0"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void GrowthStopsWhenTheWaterRunsOut()
    {
        Play.Start("water");
        Play.Do("send PotItem_0 Click_Top\nsend Effect_Seed_Info(Clone) Button_Use\nsend PotItem_0 Click_Top");
        // One can gives 50%, and the seed needs 20 s.
        Assert.Contains("label_Water \"50%\"", Show("PotItem_0"));
        Assert.Contains("label_Time \"20s\"", Show("PotItem_0"));

        // 60 water grows it in 20 s: 50 lasts 17 s
        Play.Do("wait 17.2");
        Assert.Contains("label_Water \"0%\"", Show("PotItem_0"));
        // After 17.2 s the water is gone and 3 s of growth is left.
        Assert.Contains("label_Time \"3s\"", Show("PotItem_0"));
        Play.Do("wait 3");
        // Three more seconds without water leave the time at 3 s.
        Assert.Contains("label_Time \"3s\"", Show("PotItem_0"));

        Play.Do("send PotItem_0 Click_Top\nwait 1");
        // Watering again starts the growth again: 2 s left one second later.
        Assert.Contains("label_Time \"2s\"", Show("PotItem_0"));

        // no can left: the prompt to buy water
        Set("Watering_001", 0);
        // With no cans left, the top click shows the buy-water prompt.
        Play.Do("wait 0.5\nsend PotItem_0 Click_Top");
        Assert.Contains("label \"No water left. Buy some?\"", Show("PotItem_0"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void HarvestGivesTheSeedsWeedAndExp()
    {
        Play.Start("harvest");
        WJData.SetInt("Wupin_07", 1);
        WJData.SetInt("totalPotCount", 2);
        // Both pots are saved with no time left, and slot 1 holds a Pot_003 container.
        WJData.SetString("PotItem_0", "{\"pId\":\"Pot_001\",\"sId\":\"Seed_002\",\"fId\":\"None\",\"leftWater\":0,\"leftGrowTime\":0,\"f\":1}");
        WJData.SetString("PotItem_1", "{\"pId\":\"Pot_003\",\"sId\":\"Seed_003\",\"fId\":\"None\",\"leftWater\":0,\"leftGrowTime\":0,\"f\":1}");
        WJData.SaveData();
        // The restart with keepSave loads the saved pots as fully grown.
        Play.Start("harvest", true);
        Assert.Contains("mSeedSprite [Seed_002_100]", Show("PotItem_0"));

        // Seed_002: 5 of Weed2; exp 5, +1 with Wupin_07
        Play.Do("send PotItem_0 Click_Top\nwait 1.2");
        Assert.Equal(5, WJData.GetInt("totalWeed2"));
        // Seed_002 gives 5 exp, plus 1 for Wupin_07, so 6.
        Assert.Equal(6, WJData.GetInt("curExp"));
        Assert.Contains("label_Exp \"+6\"", Show("Effect_Seed_Collect(Clone)"));

        // Seed_003 in a container: 6 of Weed3
        Play.Do("send PotItem_1 Click_Top\nwait 1.2");
        Assert.Equal(6, WJData.GetInt("totalWeed3"));
        // The container harvest gives 6 weed, and 6 more exp brings curExp from 6 to 12.
        Assert.Equal(12, WJData.GetInt("curExp"));
        Assert.Contains("label_TotalWeed3 \"6\"", Show("label_TotalWeed3"));
        Assert.Empty(Debug.errors);
    }
}
