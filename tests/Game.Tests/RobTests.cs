// Rob mode (job 12): targets, tries with cooldown, win/lose comics, rewards, new day, restart.
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test writes its targets straight into AttackItem_ keys before opening the rob panel. State
/// 0 means not robbed yet, and state 1 means done.
/// </summary>
public class RobTests
{
    // a target as Managers.CheckoutAttackInfo writes it
    static void Target(int i, int hard, int get0, int count0, int get1, int count1)
    {
        // The JSON is built by hand. The number fields are written without quotes and state always
        // starts at 0.
        WJData.SetString("AttackItem_" + i, "{\"icon\":\"Icon_Rw_01\",\"hard\":" + hard + ",\"get0\":" + get0 + ",\"get1\":" + get1
            + ",\"count0\":" + count0 + ",\"count1\":" + count1 + ",\"state\":0}");
    }

    [Fact]
    public void RobWinsRewardsAndTryComesBackAfterCooldown()
    {
        Play.Start("rob");
        // Difficulty 0 (easy, which the next test shows always wins). count0 comes back as 15 cash
        // and count1 as 20 weed.
        Target(0, 0, 4, 15, 0, 20);
        string shown = Play.Do("send Managers Button_ShowAttack\nwait 1\nsend AttackItem_0 Click\nshow ComicsPanel\nshow AttackItem_0\nshow label_Count_Attack\nshow label_Time_Attack");
        Assert.Contains("[Comics_Attack_Win]", shown);
        Assert.Contains("label_Note \"+ 15 cash\\n+ 20 weed\"", shown);
        Assert.Contains("doneObj", shown);
        // A win uses one of the 3 tries and starts a 15-minute timer.
        Assert.Contains("label_Count_Attack \"2/3\"", shown);
        Assert.Contains("label_Time_Attack \"15分钟\"", shown);
        Assert.Equal(15, WJData.GetInt("totalMoney"));
        Assert.Equal(20, WJData.GetInt("totalWeed1"));
        // The robbed target is saved with state 1, which shows as doneObj.
        Assert.Contains("\"state\":1", WJData.GetString("AttackItem_0"));

        // 5 s after the comic closes, the timer shows 14 min 55 s.
        Assert.Contains("\"14分钟55秒\"", Play.Do("send ComicsPanel Button_TapHere\nwait 5\nshow label_Time_Attack"));
        // 5 + 894 = 899 s, so 1 s is left and the try is not back yet.
        shown = Play.Do("wait 894\nshow label_Time_Attack\nshow label_Count_Attack");
        Assert.Contains("\"1秒\"", shown);
        Assert.Contains("\"2/3\"", shown);
        // At 900 s the try returns (3/3) and the timer label is gone. Back then closes the rob
        // panel.
        shown = Play.Do("wait 1\nshow label_Time_Attack\nshow label_Count_Attack\nsend Managers Button_Back_Attack\nwait 1");
        Assert.Contains("label_Count_Attack \"3/3\"", shown);
        Assert.DoesNotContain("label_Time_Attack \"", shown);
        Assert.Null(Engine.Find("clipPanel_Attack"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void SuccessChanceFollowsDifficultyThenTriesRunOut()
    {
        Play.Start("robchance");
        // Difficulties 1, 2 and 0 (normal, hard, easy), each worth 10 cash.
        Target(0, 1, 4, 10, 0, 10);
        Target(1, 2, 4, 10, 0, 10);
        Target(2, 0, 4, 10, 0, 10);
        Play.Do("send Managers Button_ShowAttack\nwait 1");
        // the first draw of seed 21 is 69 (< 70: normal wins), of 28 is 35 (not < 35: hard loses), of 12 is 99 (easy always wins)
        Random.InitState(21);
        Assert.Contains("[Comics_Attack_Win]", Play.Do("send AttackItem_0 Click\nshow icon_Comics"));
        Random.InitState(28);
        Assert.Contains("[Comics_Attack_Loser]", Play.Do("send ComicsPanel Button_TapHere\nsend AttackItem_1 Click\nshow icon_Comics"));
        Random.InitState(12);
        Assert.Contains("[Comics_Attack_Win]", Play.Do("send ComicsPanel Button_TapHere\nsend AttackItem_2 Click\nshow icon_Comics"));
        // Two wins of 10 cash each. The lost target keeps state 0.
        Assert.Equal(20, WJData.GetInt("totalMoney"));
        Assert.Contains("\"state\":0", WJData.GetString("AttackItem_1"));

        // All three tries are used (0/3), so a fourth click only shows the recovering note and no
        // comic.
        string shown = Play.Do("send ComicsPanel Button_TapHere\nsend AttackItem_1 Click\nshow label_Count_Attack\nshow effectParent_BuyMoney\nshow ComicsPanel");
        Assert.Contains("\"0/3\"", shown);
        Assert.Contains("rob times are recovering", shown);
        Assert.DoesNotContain("icon_Comics", shown);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void TriesSurviveRestartAndNewDayBringsNewTargets()
    {
        Play.Start("robday");
        Target(0, 0, 4, 15, 0, 20);
        // quit ends the run with the try used and the timer running.
        Play.Do("send Managers Button_ShowAttack\nwait 1\nsend AttackItem_0 Click\nsend ComicsPanel Button_TapHere\nquit");
        // More than a second of wall-clock time passes before the restart, so the restored timer
        // has gone below 15 minutes.
        Thread.Sleep(1100);
        Play.Start("robday", true);
        string shown = Play.Do("send Managers Button_ShowAttack\nwait 1\nshow AttackItem_0\nshow label_Count_Attack\nshow label_Time_Attack");
        Assert.Contains("doneObj", shown);
        Assert.Contains("\"2/3\"", shown);
        // After the restart the try count and the done mark are the same, and the timer is still
        // in its 14th minute.
        Assert.Contains("label_Time_Attack \"14分钟", shown);

        // A saved record year one year back makes the next resume count as a new day.
        WJData.SetInt("recordYear", System.DateTime.Now.Year - 1);
        // The new day restores all 3 tries and resets the target to state 0.
        shown = Play.Do("resume\nshow AttackItem_0\nshow label_Count_Attack");
        Assert.DoesNotContain("doneObj", shown);
        Assert.Contains("\"3/3\"", shown);
        Assert.Contains("\"state\":0", WJData.GetString("AttackItem_0"));
        Assert.Empty(Debug.errors);
    }
}
