using System;
using System.Linq;
using AnyThinkAds.Api;
using com.solrezo.x1;
using com.test.ad.demo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

/// <summary>The rewarded-video path and AwardPanel, the lucky wheel, daily sign-in and the online rewards.</summary>
public class RewardTests
{
    /// <summary>
    /// The sign-in canvas path is also the base of the online-reward panel below.
    /// </summary>
    const string Sign = "UIRoot/Default/SinginCanvas(Clone)/";
    const string Award = "UIRoot/Default/AwardPanel(Clone)/kuang/";
    const string Wheel = "UIRoot/Default/LuckTurntableCanvas(Clone)/";
    const string Online = Sign + "OnLineBGImage/";

    /// <summary>
    /// The highest progress of any daily-task condition with this sign. Max throws
    /// InvalidOperationException if no condition carries the sign, so a renamed sign fails loudly
    /// instead of reading zero.
    /// </summary>
    static int TaskProgress(string sign) =>
        UnityDoDesSingle<GameDataManager>.Get.GameTaskModel.everydayTask.SelectMany(t => t.condition).Where(c => c.conditionSign == sign).Max(c => c.nowAmount);

    /// <summary>A player who has been online this many seconds today (carried over from earlier sessions).</summary>
    static void OnlineToday(int seconds)
    {
        // The 1.5 s wait gives the game's timers time to fold the carried-over seconds into
        // CurrentOnLineTime, which the callers check with a range.
        WEBTimeManagerScript.LastUpLineTimerOnLine = seconds;
        Engine.Wait(1.5f);
    }

    [Fact]
    public void VideoClaimPaysTheServersRewardSyncsHomeTicksAdvAndReportsTheAd()
    {
        using var host = new GameHost();
        // Reset before sign-in so the count holds only this host's splash.
        SplashAdShowTool.Shows = 0;
        host.SignIn();
        Assert.Equal(1, SplashAdShowTool.Shows); // the splash for a returning (token) player
        // The event and report logs are static; clearing them keeps earlier tests' entries out of
        // the Contains checks below.
        TalkingDataGA.Events.Clear();
        x1Tool.Reports.Clear();
        // With an ecpm of 50 the server pays 50 x 10 = 500, which every balance assertion below
        // expects.
        ATSDKAPI.StandInEcpm = 50;
        try
        {
            Engine.Tap(Home + "signBut");
            Engine.Wait(2);
            Engine.Tap(Sign + "SinginBGImage/GetSingINAwardBUT");
            // Before the claim the panel shows the ceiling text; after it the same field shows the
            // actual 500.
            Assert.Equal("最高可获得3000红包币", Text(Award + "awardNum_text"));
            Engine.Tap(Award + "getAward");
            Engine.Wait(2);
        }
        finally
        {
            // Restored in finally because the value is static and a failed tap must not leave
            // other tests at 50.
            ATSDKAPI.StandInEcpm = 30;
        }

        // The server pays ecpm x 10 on each balance; the Confirm panel shows it.
        Assert.Equal(500, Model.HBMoney);
        Assert.Equal(500f, Model.gold);
        Assert.Equal("500", Text(Home + "hbMoney_text"));
        Assert.Equal("500", Text(Home + "glod_text"));
        Assert.Equal("500", Text(Award + "awardNum_text"));
        Assert.Equal("500", Text(Award + "hbIcon/hbNum_text"));
        // The video claim counts as one ad watched today and one tick of the "adv" task.
        Assert.Equal(1, Model.DayLookAdSumNum);
        Assert.Equal(1, TaskProgress("adv"));
        Assert.Contains(TalkingDataGA.Events, e => e.StartsWith("OnEvent report_rewardad_show"));
        Assert.Contains(x1Tool.Reports, r => r.StartsWith("SNCCShow ") && r.EndsWith(",REWARD_VIDEO"));
        // Around the panels: the interstitial on opening, then the banner (sign-in) and the feed (award).
        Assert.Contains(x1Tool.Reports, r => r.EndsWith(",INTERSTITIAL"));
        Assert.Contains(x1Tool.Reports, r => r.EndsWith(",BANNER"));
        Assert.Contains(x1Tool.Reports, r => r.EndsWith(",FEED"));
        // Paying through the video also marks the day as signed in.
        Assert.Equal(1, SingManagerScript.SingInNumber);
    }

    [Fact]
    public void SignInSmallClaimLocksTheTileUntilTheNextDay()
    {
        using var host = new GameHost();
        host.SignIn();
        Assert.True(Shown(Home + "signBut/tanhao"));
        Engine.Tap(Home + "signBut");
        // One frame for the grid to build its tiles before the day label is read.
        Engine.Step();
        Assert.Equal("第一天", Text(Sign + "SinginBGImage/SingInGrid/SingIn(Clone)/showDayNum"));
        Engine.Tap(Sign + "SinginBGImage/GetSingINAwardBUT");
        // The small claim plays no video; the whole balance is read as the payment, so the player
        // must start from zero.
        Engine.Tap(Award + "minGetAward");
        Engine.Wait(1);

        int paid = Model.HBMoney;
        Assert.InRange(paid, 10, 20); // the small claim, credited through AddPacket
        Assert.Equal(paid.ToString(), Text(Award + "awardNum_text"));
        Assert.Equal(1, SingManagerScript.SingInNumber);
        Assert.True(Shown(Sign + "SinginBGImage/GetSingINAwardBUT/Image"));
        Assert.False(Engine.Find(Sign + "SinginBGImage/GetSingINAwardBUT").GetComponent<Button>().enabled);
        Assert.True(Shown(Sign + "SinginBGImage/SingInGrid/SingIn(Clone)/RedBackground/AccomplishSinginImage"));
        Assert.False(Shown(Home + "signBut/tanhao"));

        // Same day after a restart: still locked.
        Engine.Reset(host.DataPath);
        host.Start();
        Engine.Tap(Home + "signBut");
        // The claim button is disabled, and the test expects Tap to refuse it with
        // InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => Engine.Tap(Sign + "SinginBGImage/GetSingINAwardBUT"));

        // The next day: day two is open and highlighted.
        SingManagerScript.LastSingInTime = DateTime.Now.AddDays(-1).ToString();
        Engine.Reset(host.DataPath);
        host.Start();
        Assert.True(Shown(Home + "signBut/tanhao"));
        Engine.Tap(Home + "signBut");
        Engine.Step();
        var tiles = Engine.Find(Sign + "SinginBGImage/SingInGrid").GetComponentsInChildren<SIngIDSetScript>();
        // The day-two tile is the highlighted one; the sprite name is the only marker checked.
        Assert.Equal("greenBG", tiles.Single(t => t.ID == 2).GetComponent<Image>().sprite.name);
        Engine.Tap(Sign + "SinginBGImage/GetSingINAwardBUT");
        Assert.True(Shown("UIRoot/Default/AwardPanel(Clone)"));
    }

    [Fact]
    public void StreakPastFifteenDaysKeepsTheLastDaysCash()
    {
        // Sixteen is one past the fifteen-day table; the amount must stay at the last day's 50
        // rather than fall off the end.
        ContinuousSignIn.SignDay = 16; // the server's signed_count after sixteen days
        Assert.Equal(50, ContinuousSignIn.DayHaveNum());
    }

    [Fact]
    public void WheelSpinPaysThePrizeTicksTheTaskAndHoldsCloseAndCooldown()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Home + "lotteryBut");
        // Twenty spins a day for a fresh player.
        Assert.Equal("剩余次数:20", Text(Wheel + "Truntable/TruntableNumText"));
        Engine.Tap(Wheel + "Truntable/StarBagTruntableButton");
        Engine.Wait(1.5f);

        // Both the count and the task tick when the spin starts, not when it settles.
        Assert.Equal("剩余次数:19", Text(Wheel + "Truntable/TruntableNumText"));
        Assert.Equal(1, TaskProgress("turntable"));
        // Closing mid-spin is refused with a tooltip and the wheel stays open.
        Engine.Tap(Wheel + "CloseLuckyTruntableBUT"); // still spinning
        Assert.Contains("请等待结算完毕。", Tooltips());
        Assert.True(Shown(Wheel));

        // Three more seconds let the spin settle and the award panel open with the prize.
        Engine.Wait(3);
        Assert.Equal("300", Text(Award + "awardNum_text"));
        Assert.Equal(300, Model.HBMoney);
        Engine.Tap(Award + "getAward");
        Engine.Tap(Wheel + "Truntable/StarBagTruntableButton");
        // A cooldown follows each spin; the regex allows 0 to 6 seconds left, depending on how
        // long the taps took.
        Assert.Matches("^请[0-6]秒后再来 ！$", Text("UIRoot/Default/TooltipPanel(Clone)/tooltipText"));
        // "LuckyDrow" holds the spins left, so one spin leaves 19 saved.
        Assert.Equal(19, PlayerPrefs.GetInt("LuckyDrow"));
    }

    [Fact]
    public void WheelStopsAtTheDailyLimitAndTheNextDayResetsWheelAndOnlineTime()
    {
        using var host = new GameHost();
        host.SignIn();
        // One spin left, so a single spin reaches the limit.
        PlayerPrefs.SetInt("LuckyDrow", 1);
        Engine.Tap(Home + "lotteryBut");
        Engine.Tap(Wheel + "Truntable/StarBagTruntableButton");
        Engine.Wait(5);
        Assert.Equal("剩余次数:0", Text(Wheel + "Truntable/TruntableNumText"));
        Assert.False(Shown(Home + "lotteryBut/hongdian1"));
        Engine.Tap(Award + "getAward");
        Engine.Tap(Wheel + "Truntable/StarBagTruntableButton");
        Assert.Contains("今日次数已用完", Tooltips());
        Engine.Tap(Wheel + "CloseLuckyTruntableBUT");

        // This session began just before midnight; now the server's clock says a new day.
        OnLineTimeManagerScript.OnLineGetAwardCount = 2;
        UnityDoDesSingle<OnLineAward>.Get.OnLineNumModel = new OnLineNumModel { residueDegree = 0 };
        UnityEngine.Object.FindObjectOfType<WEBTimeManagerScript>().startTimer_BeiJing = DateTime.Today.AddSeconds(-10).ToString();
        WEBTimeManagerScript.LastOnLineTime = DateTime.Today.AddSeconds(-10).ToString();
        Engine.Wait(1.5f);

        // The day reset refills the wheel to 20, clears the claimed online tiers and gives the
        // home packet 8 uses.
        Assert.Equal(20, PlayerPrefs.GetInt("LuckyDrow"));
        Assert.Equal(0, OnLineTimeManagerScript.OnLineGetAwardCount);
        // About 1.5 s have run since the reset; up to 5 s is allowed for frame timing.
        Assert.InRange(WEBTimeManagerScript.CurrentOnLineTime, 0, 5); // counted from the new day
        Assert.Equal(8, UnityDoDesSingle<OnLineAward>.Get.GetresidueDegree());
        Assert.Equal("今日剩余次数:8次", Text(Home + "onelineAward/residueNum_text"));
        Engine.Tap(Home + "lotteryBut");
        Assert.Equal("剩余次数:20", Text(Wheel + "Truntable/TruntableNumText"));
    }

    [Fact]
    public void OnlineTierOpensAtTwoMinutesAndIsClaimedOnce()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Home + "signBut");
        // Under the first two-minute tier the claim button is disabled.
        Assert.False(Engine.Find(Online + "GetAwardOnLineBUT").GetComponent<Button>().enabled);

        // 125 s is five past the 120 s tier; the range allows the timer to keep counting during
        // the wait.
        OnlineToday(125);
        Assert.InRange(WEBTimeManagerScript.CurrentOnLineTime, 125, 135);
        Assert.True(Engine.Find(Online + "OnLineTimeProgresssBGImage/Progress").GetComponent<Image>().fillAmount > 0.06f);
        // The BG overlay marks an unreachable tier, so it must be hidden while the claim is open.
        Assert.False(Shown(Online + "GetAwardOnLineBUT/BG"));
        Engine.Tap(Online + "GetAwardOnLineBUT");
        Engine.Tap(Award + "minGetAward");
        Engine.Wait(1);

        Assert.Equal(1, OnLineTimeManagerScript.OnLineGetAwardCount);
        Assert.InRange(Model.HBMoney, 10, 20);
        var rows = Engine.Find(Online + "OnLineAwardList").GetComponentsInChildren<IDOnLineAwardScript>();
        // Four tiers in the list; only the first is claimed.
        Assert.Equal(4, rows.Length);
        Assert.True(rows.Single(r => r.ID == 1).transform.Find("AccomplishGetImage").gameObject.activeSelf);
        Assert.False(rows.Single(r => r.ID == 2).transform.Find("AccomplishGetImage").gameObject.activeSelf);
        Assert.False(Engine.Find(Online + "GetAwardOnLineBUT").GetComponent<Button>().enabled); // ten minutes not reached
        Assert.True(Shown(Online + "GetAwardOnLineBUT/BG"));
    }

    [Fact]
    public void BadgeShowsWhileSignInOrAReachedTierIsUnclaimed()
    {
        using var host = new GameHost();
        host.SignIn();
        OnlineToday(125);
        // Tier one is already claimed, so only the open sign-in keeps the badge on.
        OnLineTimeManagerScript.OnLineGetAwardCount = 1; // tier 1 claimed, sign-in still open
        Engine.Step();
        Assert.True(Shown(Home + "signBut/tanhao"));

        SingManagerScript.SingInNumber = 1;
        // Signing in at the server's current time closes the sign-in side; with no unclaimed tier
        // the badge must go.
        SingManagerScript.LastSingInTime = WEBTimeManagerScript.CurrentTime;
        Engine.Step();
        Assert.False(Shown(Home + "signBut/tanhao"));

        OnlineToday(605); // tier 2 reached
        // A reached, unclaimed tier brings the badge back, with sign-in done.
        Assert.True(Shown(Home + "signBut/tanhao"));
    }

    [Fact]
    public void HomeOnlinePacketPaysDirectlyThenWaitsAMinute()
    {
        using var host = new GameHost();
        host.SignIn();
        // A fresh player can take the home packet at once.
        Assert.Equal("可领取", Text(Home + "onelineAward/countDownTime_text"));
        Engine.Tap(Home + "onelineAward");
        Engine.Wait(2);
        Assert.Equal("300", Text(Award + "awardNum_text"));
        Assert.Equal(300, Model.HBMoney);
        Engine.Tap(Award + "getAward");

        // Eight uses a day, one spent.
        Assert.Equal(7, UnityDoDesSingle<OnLineAward>.Get.GetresidueDegree());
        Assert.False(Engine.Find(Home + "onelineAward").GetComponent<Button>().interactable);
        // A one-minute cooldown; the regex allows 1:00 or 0:50 to 0:59 depending on the frames
        // already run.
        Assert.Matches("^(1:00|0:5[0-9])$", Text(Home + "onelineAward/countDownTime_text"));
        Assert.False(Shown(Home + "hongdian4"));
        // 61 s runs one second past the cooldown.
        Engine.Wait(61);
        Assert.Equal("可领取", Text(Home + "onelineAward/countDownTime_text"));
        Assert.True(Engine.Find(Home + "onelineAward").GetComponent<Button>().interactable);
        Assert.True(Shown(Home + "hongdian4"));
    }

    [Fact]
    public void MultiplierLadderStepsDownByTheDaysMultipliedClaims()
    {
        using var host = new GameHost();
        var data = UnityDoDesSingle<GameDataManager>.Get;
        // Each step is {multiplied claims so far, expected multiplier, claims left at it}: 0 gives
        // x10 with 1 left, 1 to 3 give x8, 4 to 13 give x6 (10 left at 4), 14 to 33 give x5, 34 to
        // 63 give x3 (1 left at 63).
        int[][] ladder = { new[] { 0, 10, 1 }, new[] { 1, 8, 3 }, new[] { 3, 8, 1 }, new[] { 4, 6, 10 }, new[] { 14, 5, 20 }, new[] { 34, 3, 30 }, new[] { 63, 3, 1 } };
        foreach (int[] step in ladder)
        {
            data.GameDataModel.DayLookMultiplicityAdSumNum = step[0];
            Assert.Equal(step[1], data.GetAwardMultiplicity(out int left));
            Assert.Equal(step[2], left);
        }
        // Past the ladder the multiplier stays 3 and the remainder comes from the daily ad cap:
        // EveryDayMaxAdNum minus the 100 ads watched.
        data.GameDataModel.DayLookMultiplicityAdSumNum = 64;
        data.GameDataModel.DayLookAdSumNum = 100;
        Assert.Equal(3, data.GetAwardMultiplicity(out int rest));
        Assert.Equal(GameManager.EveryDayMaxAdNum - 100, rest);
    }
}
