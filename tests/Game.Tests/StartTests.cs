// Jobs 1 and 2: the loader gives way to the room; a pause saves, and a resume or a new run goes on from there, time away included.
using System;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheLoaderGivesWayToTheRoom()
    {
        Play.Start("start");
        string room = Play.Do("show");

        Assert.Null(Engine.Find("First"));
        Assert.Null(Engine.Find("dontTouch"));
        // There are twelve pot items, but only the first one holds a pot.
        Assert.Equal(12, Engine.objects.FindAll(o => o.name.StartsWith("PotItem_")).Count);
        Assert.Contains("mPotSprite [Pot_001]", Play.Do("show PotItem_0"));
        Assert.Null(Engine.Find("PotItem_1"));
        foreach (string label in new string[] { "label_TotalMoney \"0\"", "label_TotalWeed1 \"0\"", "label_TotalWeed4 \"0\"", "label_CurLevel \"Level 1\"", "label_CurExp \"0 / 20\"" })
        {
            Assert.Contains(label, room);
        }
        Assert.Contains("label \"", Play.Do("show mWJUnderLine_Top_Main"));
        Assert.Contains("label \"", Play.Do("show mWJUnderLine_Bottom_Main"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void PauseSavesAndTimeAwayGrowsThePot()
    {
        Play.Start("resume");
        WJData.SetInt("totalMoney", 100);
        WJData.SetInt("curPlayerLevel", 2);
        // These are set after the start, so the room is refreshed to show them.
        Managers.Self.RefreshData();
        // a second pot bought, the first planted and watered full: 20 s to grow
        Play.Do("send Managers Button_Shop\nwait 1\nsend Managers Button_Three\nsend Pot_001 Click\nsend Managers Button_Shop_Back\nwait 1");
        Play.Do("send PotItem_0 Click_Top\nsend Effect_Seed_Info(Clone) Button_Use\nsend PotItem_0 Click_Top\nsend PotItem_0 Click_Top\nwait 2");
        string tasks = Play.Do("show mWJUnderLine_Top_Main\nshow mWJUnderLine_Bottom_Main");
        // 20 s to grow, less the 2 s waited.
        Assert.Equal(18, LeftGrowTime());

        // back after 3 s: the pot is re-checked and an ad asked for
        Away(3);
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        // The ad request is written to the console, so the console is caught around the resume
        // only.
        Console.SetOut(log);
        Play.Do("resume");
        Console.SetOut(stdout);
        Assert.Contains("Chartboost: interstitial ad requested", log.ToString());
        // 18 less the 3 s away. The lower bound leaves room for the resume's own time.
        Assert.InRange(LeftGrowTime(), 14, 15);

        // a new run 5 s later: the same room, the pot 5 s on (and the loader's frames)
        int left = LeftGrowTime();
        Play.Do("quit");
        Away(5);
        Play.Start("resume", true);
        Assert.InRange(LeftGrowTime(), left - 8, left - 6);
        Assert.Contains("mPotSprite [Pot_001]", Play.Do("show PotItem_1"));
        string room = Play.Do("show");
        // The 100 set above, less the pot bought.
        Assert.Contains("label_TotalMoney \"80\"", room);
        Assert.Contains("label_CurLevel \"Level 2\"", room);
        Assert.Contains("label \"13\"", Play.Do("show Effect_UI_Water(Clone)"));
        // The tasks shown before the restart come back unchanged.
        Assert.Equal(tasks, Play.Do("show mWJUnderLine_Top_Main\nshow mWJUnderLine_Bottom_Main"));
        Assert.Empty(Debug.errors);
    }

    // the saved pot after a pause
    private static int LeftGrowTime()
    {
        // Each call pauses, which saves, and the saved value is the one read.
        Play.Do("pause");
        return (int)JsonMapper.ToObject<JsonData>(WJData.GetString("PotItem_0"))["leftGrowTime"];
    }

    // the saved time of the pause moved back
    private static void Away(int seconds)
    {
        // Moving the pause time back by n makes the game count n more seconds away. SaveData keeps
        // it for a new run.
        WJData.SetString("offDateTime", (long.Parse(WJData.GetString("offDateTime")) - seconds).ToString());
        WJData.SaveData();
    }
}
