// Buy cash, iOS receipt, Facebook reward and ads (jobs 13-16): unpaid / not signed in, then paid / signed in by the test's own call.
using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its own save with Play.Start. It switches a static payment or session flag on
/// only inside try and back off in finally, so the next test starts unpaid or signed out even if an
/// assertion fails.
/// </summary>
public class BuyTests
{
    [Fact]
    public void BuyCashCreditsOnlyWhenBillingPays()
    {
        Play.Start("buy");
        // The warp presses Button_Test4, buys the alien from the sell panel and shows the level.
        // It raises the level only after a purchase has been paid.
        string warp = "send Managers Button_Test4\nwait 1\nsend SellPanel Button_ShowAlien\nsend SellPanel Button_Buy_Alien\nshow label_CurLevel";
        string shown = Play.Do("send Managers Button_BuyMoney\nshow panel_BuyMoney\nsend MoneyItem(Clone)#1 Click\nshow label_TotalMoney\n" + warp);
        // Unpaid, the panel still offers 500 cash for item #1, but the total stays 0 and the warp
        // leaves the player at Level 1.
        Assert.Contains("label_Gets \"500 CASH\"", shown);
        Assert.Contains("label_TotalMoney \"0\"", shown);
        Assert.Contains("\"Level 1\"", shown);

        GoogleIAB.debugSetPaid(true);
        try
        {
            // The same click now credits the 500, and the same warp gives Level 2, which is also
            // saved as curPlayerLevel.
            Assert.Contains("label_TotalMoney \"500\"", Play.Do("send MoneyItem(Clone)#1 Click\nshow label_TotalMoney"));
            Assert.Contains("\"Level 2\"", Play.Do(warp));
            Assert.Equal(2, WJData.GetInt("curPlayerLevel"));
        }
        finally
        {
            GoogleIAB.debugSetPaid(false);
        }
        // The 500 is still saved after the paid warp and after the flag is reset.
        Assert.Equal(500, WJData.GetInt("totalMoney"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void IosReceiptCreditsOnlyWhenServerSaysPaid()
    {
        Play.Start("ios");
        // Item #2 with receipt1 is checked while the server flag is false, so the total is still 0
        // after the one-second wait.
        Assert.Contains("\"0\"", Play.Do("send Managers Button_BuyMoney\nsend MoneyItem(Clone)#2 Click\nsend WJManagers BuySuccess_IOS receipt1\nwait 1\nshow label_TotalMoney"));

        ReceiptServer.isPaid = true;
        try
        {
            // A new receipt, checked while the flag is true, credits item #2's 1500.
            Assert.Contains("\"1500\"", Play.Do("send WJManagers BuySuccess_IOS receipt2\nwait 1\nshow label_TotalMoney"));
        }
        finally
        {
            ReceiptServer.isPaid = false;
        }
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void FacebookRewardNeedsSessionAndIsGivenOnce()
    {
        Play.Start("facebook");
        // Not signed in, the Facebook item gives no cash and leaves buy_01 at 0.
        Play.Do("send Managers Button_BuyMoney\nsend MoneyItem(Clone)#0 Click");
        Assert.Equal(0, WJData.GetInt("totalMoney"));
        Assert.Equal(0, WJData.GetInt("buy_01"));

        FacebookAndroid.debugSetSessionValid(true);
        try
        {
            // Signed in, two clicks and the Facebook button still pay out only once; after that
            // the item shows lockObj.
            string shown = Play.Do("send MoneyItem(Clone)#0 Click\nsend MoneyItem(Clone)#0 Click\nsend Managers Button_Facebook\nshow MoneyItem(Clone)");
            Assert.Contains("lockObj", shown);
        }
        finally
        {
            FacebookAndroid.debugSetSessionValid(false);
        }
        // 100 cash and buy_01 set to 1, with no second credit from the repeated clicks.
        Assert.Equal(100, WJData.GetInt("totalMoney"));
        Assert.Equal(1, WJData.GetInt("buy_01"));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void AdIsRequestedAtStartAndOnResume()
    {
        // Console output is redirected into a StringWriter so the ad requests can be counted, and
        // restored in finally even if an assertion fails.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Play.Start("ads");
            // Split returns one more piece than there are matches, so 2 means one interstitial
            // request at start and 3 means one more after pause and resume.
            Assert.Equal(2, log.ToString().Split("Chartboost: interstitial").Length);
            Play.Do("pause\nresume");
            Assert.Equal(3, log.ToString().Split("Chartboost: interstitial").Length);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Empty(Debug.errors);
    }
}
