// Jobs 10, 11, 17, 18: level up, tasks, settings and the story, language; and the rules they rest on.
using UnityEngine;
using Xunit;

public class ProgressTests
{
    static GameObject Find(string name) { return Engine.Find(name); }
    /// <summary>
    /// Text expects the object to exist: if Find returns null, the GetComponent call throws a
    /// NullReferenceException.
    /// </summary>
    static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }
    /// <summary>
    /// Top shows the task0 chain (R tasks) and Bottom the task1 chain (T tasks), as the chains test
    /// below checks.
    /// </summary>
    static string Top { get { return Managers.Self.mWJUnderLine_Top.label.text; } }
    static string Bottom { get { return Managers.Self.mWJUnderLine_Bottom.label.text; } }

    // a new player with these save values
    static void StartWith(string save, System.Action set)
    {
        // Starts a new player first, so the values are set on an empty save.
        Play.Start(save);
        set();
        // Both WJData and PlayerPrefs are saved before the restart with keepSave. Without that,
        // the restart would read a file without these values.
        WJData.SaveData();
        PlayerPrefs.Save();
        Play.Start(save, true);
    }

    [Fact]
    public void HarvestFinishesTheFirstTaskAndOkGivesItsExpAndTheNext()
    {
        Play.Start("progress-tasks");
        // Plants the free seed, waters it twice with a one-second gap, then waits 25 s so it is
        // fully grown. No task is finished yet.
        Play.Do("send PotItem_0 Click_Top\nsend Effect_Seed_Info(Clone) Button_Use\nsend PotItem_0 Click_Top\nwait 1\nsend PotItem_0 Click_Top\nwait 25");
        Assert.Null(Find("taskPanel"));
        // The harvest finishes R1001 (own 5 weed), and its panel is up after the 3-second wait.
        Play.Do("send PotItem_0 Click_Top\nwait 3");

        Assert.Equal("拥有5份大麻 5/5 +5XP", Top);
        Assert.NotNull(Find("taskPanel"));
        Play.Do("send Managers Button_Ok_Task");
        Assert.Null(Find("taskPanel"));
        Assert.Equal("卖给客人一份大麻 +10XP", Top);
        Assert.Equal("买一个水壶 +5XP", Bottom);
        // 5 exp from the harvest plus the task's 5 gives 10 of the 20 needed for level 2.
        Assert.Equal("10 / 20", Text("label_CurExp"));
        Assert.Equal("R1002", WJData.GetString("task0"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void TaskExpRaisesTheLevelWithItsTipUntilTapped()
    {
        // 18 exp and 10 cash, so the 5-cash watering can both finishes the bottom task T1001 and
        // its 5 exp passes 20: 18 + 5 = 23.
        StartWith("progress-level", () => { WJData.SetInt("curExp", 18); WJData.SetInt("totalMoney", 10); });
        Play.Do("send Managers Button_Shop\nsend Watering_001 Click\nsend Managers Button_Ok_Task");

        Assert.NotNull(Find("UpgradePanel"));
        Assert.Equal("Level 2", Text("label_CurLevel"));
        // After the level-up the bar shows 0 of level 2's 35, and the fill sprite is empty.
        Assert.Equal("0 / 35", Text("label_CurExp"));
        Assert.Equal(0f, Managers.Self.levelSprite.fillAmount);
        Assert.Null(Find("label_Upgrade"));
        // The upgrade tip text and icon only appear after 6 s. Until then only the panel is up.
        Play.Do("wait 6");
        Assert.Equal("2级: 冰种子, 大花盆, 新客人; 劫匪会来.", Text("label_Upgrade"));
        Assert.Equal("Upgrade_Up_02", Find("icon_Upgrade").GetComponent<UISprite>().spriteName);
        Assert.NotNull(Find("obj_TapHere"));
        Play.Do("send UpgradePanel Button_TapHere");
        Assert.Null(Find("UpgradePanel"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void SettingsToggleTheSoundAndTheStoryPlaysToItsEnd()
    {
        // PlayStory 1 makes the story play at start, and the flag is cleared to 0 as soon as it
        // shows.
        StartWith("progress-story", () => PlayerPrefs.SetInt("PlayStory", 1));
        Assert.NotNull(Find("StoryPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayStory"));
        // the player presses the button that shows, until OK shows
        for (int i = 0; i < 30 && Find("button_Ok") == null; i++)
        {
            // Each round presses Next or SpeedUp, whichever is shown (or nothing), then waits half
            // a second. It stops after 30 rounds at most.
            Play.Do((Find("button_Next") != null ? "send StoryPanel Button_Next" : Find("button_SpeedUp") != null ? "send StoryPanel Button_SpeedUp" : "") + "\nwait 0.5");
        }
        Play.Do("send StoryPanel Button_Ok");
        Assert.Null(Find("StoryPanel"));

        Play.Do("send Managers Button_Set");
        Assert.Equal("设置", Text("label_Title"));
        Play.Do("send Managers Button_Sound");
        // The first press mutes: the icon becomes sound and the main music source's volume is 0.
        // The second press restores sound2 and volume 1.
        Assert.Equal("sound", Managers.Self.icon_Sound.spriteName);
        Assert.Equal(0f, WJMusics.Self.mainSource.volume);
        Play.Do("send Managers Button_Sound\nsend Managers Button_Rate\nsend Managers Button_Close_Set");
        Assert.Equal("sound2", Managers.Self.icon_Sound.spriteName);
        Assert.Equal(1f, WJMusics.Self.mainSource.volume);
        Assert.Null(Find("setPanel"));

        // The story button replays the story from part 1. Each Next moves on one part, and the
        // older parts' labels are removed.
        Play.Do("send Managers Button_Anim_Story\nwait 3");
        Assert.NotNull(Find("label_Part1"));
        Assert.NotNull(Find("button_Next"));
        Assert.Null(Find("label_Part2"));
        Play.Do("send StoryPanel Button_Next\nwait 3\nsend StoryPanel Button_Next\nwait 3");
        Assert.Null(Find("label_Part1"));
        Assert.NotNull(Find("label_Part3"));
        Play.Do("send StoryPanel Button_Next\nwait 5");
        Assert.NotNull(Find("BG_1"));
        // Part 4 sets the story camera's orthographic size to 1.5; after OK the tween camera's
        // size is 1.
        Assert.Equal(1.5f, Find("storyCamera").GetComponent<Camera>().orthographicSize);
        Assert.NotNull(Find("button_Ok"));
        Play.Do("send StoryPanel Button_Ok");
        Assert.Null(Find("StoryPanel"));
        Assert.Equal(1f, Managers.Self.mStoryPanel.mWJTweenCameraOrthographicSize_Part4.mCamera.orthographicSize);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void TextsFollowTheChosenLanguage()
    {
        StartWith("progress-language", () => WJSystem.SetSystemLanuage(WJSystem.Language.English));
        Assert.Equal("Shop", Text("label_Title_Shop"));
        Assert.Equal("Have 5 weed +5XP", Top);
        Play.Do("send Managers Button_Shop");
        Assert.Equal("Watering can", Find("Watering_001").GetComponent<ShopItem>().label_Name.text);
        // 3725 s is 1 h 2 min 5 s. The English format drops the seconds and keeps a trailing
        // space.
        Assert.Equal("1h 2m ", WJMath.FormatTime(3725));

        WJSystem.SetSystemLanuage(WJSystem.Language.Chinese);
        // ChangeLanguage takes a half-second wait before the shop and task titles show in Chinese.
        Play.Do("send WJLanguage ChangeLanguage\nwait 0.5\nsend Managers Button_Task");
        Assert.Equal("商店", Text("label_Title_Shop"));
        Assert.Equal("任务", Text("label_Title"));
        Assert.Equal("1小时2分钟", WJMath.FormatTime(3725));

        // auto: the device's language, simplified or traditional Chinese
        WJSystem.SetSystemLanuage(WJSystem.Language.English);
        (WJSystem.IsAutoGetLanuage, Application.systemLanguage) = (true, SystemLanguage.ChineseSimplified);
        // With auto on, the device language (simplified Chinese here) wins over the English
        // setting. The finally block resets both statics so later tests are not affected.
        try
        {
            Assert.Equal("1小时2分钟", WJMath.FormatTime(3725));
        }
        finally
        {
            (WJSystem.IsAutoGetLanuage, Application.systemLanguage) = (false, SystemLanguage.English);
        }
        Assert.Empty(Debug.errors);
    }

    // each task of both chains, completed by the trace its caller sends (the joined names), until both chains end
    [Fact]
    public void EachTaskTypeCompletesFromItsTraceAndTheChainsEnd()
    {
        // A saved record player and one record let R1011 be finished by a real drag instead of a
        // direct trace.
        StartWith("progress-chains", () => { WJData.SetInt("Wupin_05", 1); WJData.SetInt("Vinly_001", 1); });
        Managers m = Managers.Self;
        // done runs the trace and checks that the task panel opened, then presses OK and checks
        // that it closed. The task id is passed as the assertion message.
        System.Action<string, System.Action> done = (line, trace) =>
        {
            trace();
            Assert.True(m.taskPanel.activeSelf, line);
            Play.Do("send Managers Button_Ok_Task");
            Assert.False(m.taskPanel.activeSelf, line);
        };
        // Planting Seed_002 matches no current task, so no panel opens.
        m.TaskTrace(TastType.Plant, "Seed_002");
        Assert.False(m.taskPanel.activeSelf);
        done("R1001", () => m.TaskTrace(TastType.Count, "Weed1", 5));
        done("R1002", () => m.TaskTrace(TastType.SellItem, "Weed1"));
        // After R1002 the next top task counts cash from 0 toward 50.
        Assert.Equal("拥有50现金 0/50 +10XP", Top);
        done("R1003", () => m.TaskTrace(TastType.Count, "Money", 50));
        done("R1004", () => m.TaskTrace(TastType.Buy, "Ferts_001"));
        done("R1005", () => m.TaskTrace(TastType.Plant, "Seed_001"));
        done("R1006", () => m.TaskTrace(TastType.Plant, "Watering_001"));
        done("R1007", () => m.TaskTrace(TastType.Plant, "Ferts_001"));
        done("R1008", () => m.TaskTrace(TastType.BuyProp, "Wupin_02"));
        done("R1009", () => m.TaskTrace(TastType.Buy, "Customize_001"));
        done("R1010", () => m.TaskTrace(TastType.Buy, "Vinly_001"));
        // a record dragged onto the computer (Managers.Update's trace)
        done("R1011", () => Play.Do("send Managers Button_Wupin_05\nsend Effect_Vinly_Info(Clone) Button_Use\ntouch began 440 120\ntouch ended 440 120"));
        done("R1012", () => m.TaskTrace(TastType.Count, "Money", 300));
        Assert.Equal("End", WJData.GetString("task0"));
        // Once task0 reads End, the top line is empty.
        Assert.Equal("", Top);

        done("T1001", () => m.TaskTrace(TastType.Buy, "Watering_001"));
        done("T1002", () => m.TaskTrace(TastType.Smoke_One, "Rw_01"));
        // every visitor once: done at the third (attackHumanTotalCount 3), a visitor twice counts once
        done("T1003", () => { foreach (string id in new[] { "Rw_01", "Rw_01", "Rw_02" }) m.TaskTrace(TastType.SellPerson, id); Assert.Equal("卖给每位客人 2/3 +20XP", Bottom); m.TaskTrace(TastType.SellPerson, "Rw_03"); });
        done("T1004", () => m.TaskTrace(TastType.Smoke_Two, "Rw_01"));
        done("T1005", () => m.TaskTrace(TastType.Dance, "None"));
        done("T1006", () => m.TaskTrace(TastType.DanceDone, "None"));
        done("T1007", () => m.TaskTrace(TastType.PayRobber, "None"));
        done("T1008", () => m.TaskTrace(TastType.Shot, "None"));
        done("T1009", () => m.TaskTrace(TastType.PayPolice, "None"));
        done("T1010", () => { foreach (string id in new[] { "Rw_01", "Rw_02", "Rw_03" }) m.TaskTrace(TastType.Smoke_One, id); });
        done("T1011", () => m.TaskTrace(TastType.PayTax, "None"));
        done("T1012", () => m.TaskTrace(TastType.Warp, "None"));
        done("T1013", () => { foreach (string id in new[] { "Rw_01", "Rw_02", "Rw_03" }) m.TaskTrace(TastType.Smoke_Two, id); });
        Assert.Equal("End", WJData.GetString("task1"));
        Assert.Equal("", Bottom);
        // A trace of a type the chain used before no longer opens a panel once both chains have
        // ended.
        m.TaskTrace(TastType.Shot, "None");
        Assert.False(m.taskPanel.activeSelf);
        Assert.Empty(Debug.errors);
    }

    // the level rises when exp reaches upgradeExp, not before, also after exp was taken away or a warp; no tip past maxTipsPlayerLevel
    [Fact]
    public void LevelRisesAtUpgradeExpOnly()
    {
        Play.Start("progress-threshold");
        Managers m = Managers.Self;
        // 19 exp is one short of level 1's 20, so the level stays 1 and no upgrade panel appears.
        m.AddExp(19);
        Assert.Equal("Level 1", Text("label_CurLevel"));
        Assert.Null(Find("UpgradePanel"));
        m.AddExp(1);
        Assert.Equal("Level 2", Text("label_CurLevel"));
        Play.Do("wait 6\nsend UpgradePanel Button_TapHere");

        // The asserted 30 / 35 shows that the 10 added before ReduceCurExp no longer counts.
        m.AddExp(10);
        m.ReduceCurExp();
        m.AddExp(30);
        Assert.Equal("30 / 35", Text("label_CurExp"));
        // After Button_Test1 and a buy_00 purchase, the level is 3.
        Play.Do("send Managers Button_Test1");
        m.BuyMoneySuccess("buy_00");
        Assert.Equal("Level 3", Text("label_CurLevel"));
        Play.Do("wait 6\nsend UpgradePanel Button_TapHere");
        // 49 of level 3's 50: still level 3.
        m.AddExp(49);
        Assert.Equal("49 / 50", Text("label_CurExp"));

        // curPlayerLevel is set straight to 5. One more exp (49 + 1 = 50) raises it to 6.
        WJData.SetInt("curPlayerLevel", 5);
        m.AddExp(1);
        Assert.Equal("Level 6", Text("label_CurLevel"));
        Play.Do("wait 6");
        // At level 6 the tap-here mark still shows, but no tip label is created.
        Assert.NotNull(Find("obj_TapHere"));
        Assert.Null(Find("label_Upgrade"));
        Assert.Empty(Debug.errors);
    }

    // AfterAnimItem: its tween starts once the AnimItem's has run for its duration, sooner when sped up
    [Fact]
    public void AfterAnimItemFollowsItsAnimItem()
    {
        // Engine.Reset gives an empty scene, so only this object's components run.
        Engine.Reset();
        AnimItem item = new GameObject("item").AddComponent<AnimItem>();
        item.gameObject.AddComponent<WJTweenScale>().toValue = Vector3.one;
        AfterAnimItem after = item.gameObject.AddComponent<AfterAnimItem>();
        after.mWJTweener = item.gameObject.AddComponent<WJTweenPosition>();
        after.mWJTweener.toValue = new Vector3(100f, 0, 0);
        item.mAnimActionType = AnimActionType.Scale;
        item.duration = 1f;

        item.Play();
        // After 0.9 s of the 1 s scale tween, the position tween has not started.
        Engine.Run(0.9f);
        Assert.Equal(0f, item.transform.localPosition.x);
        Engine.Run(1.2f);
        // 0.9 + 1.2 = 2.1 s in total, long enough for the scale tween and then the position tween
        // to finish at 100.
        Assert.Equal(100f, item.transform.localPosition.x);

        item.transform.localPosition = Vector3.zero;
        // Played with 0.2, the position tween reaches 100 within 0.5 s, sooner than the 1 s
        // duration.
        item.Play(0.2f);
        Engine.Run(0.5f);
        Assert.Equal(100f, item.transform.localPosition.x);
    }
}
