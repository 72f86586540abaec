using System;
using System.Linq;
using Android;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

/// <summary>
/// Bubbles and the bubble red packet, the continuous-click red packet, the timed job, the
/// ad-permission bonus and the level settlement, each driven through the game's own code.
/// </summary>
public class RewardTests2
{
    const string Award = "UIRoot/Default/AwardPanel(Clone)/kuang/";
    const string HbAward = "UIRoot/Default/HbAwardPanel(Clone)/";
    const string Work = "UIRoot/Default/GoWorkPanle(Clone)/";
    const string Settle = "UIRoot/Default/SettlementPanel(Clone)/kuang/";
    /// <summary>
    /// Built on GameHost's Home path through the static import.
    /// </summary>
    const string Click = Home + "ContinuousClick/ContinuousClickHB/ContinuousClickHBBut";

    static GoWorkModel Job => UnityDoDesSingle<GameDataManager>.Get.GoWorkModel;
    /// <summary>Shown, or not there at all (a panel not opened yet).</summary>
    static bool Shown(string path) => Engine.Find(path)?.activeInHierarchy == true;
    /// <summary>The tianjiang red packet that follows a video claim: confirm, then take it.</summary>
    static void TakeConfirmAndTianjiang()
    {
        // The tianjiang panel appears only after the confirm, so the order of the two taps
        // matters.
        Engine.Tap(Award + "getAward");
        Engine.Tap(HbAward + "get_button");
    }

    [Fact]
    public void BubbleRedPacketCoolsDownAndFloatingBubblesStopAtTheDailyMax()
    {
        using var host = new GameHost();
        host.SignIn();
        // The restart makes the game load 49 from PlayerPrefs, one short of the daily maximum of
        // 50.
        PlayerPrefs.SetInt("DayGetNum", 49); // 49 bubbles already seen today
        Engine.Reset(host.DataPath);
        host.Start();

        int before = Model.HBMoney;
        Engine.Tap(Home + "BubbleHbItem");
        Engine.Tap("UIRoot/Default/HbNewAwardPanel(Clone)/main_image/open_button");
        // Poll up to 30 frames for the video to finish, then one more frame for the panel to
        // update.
        for (int i = 0; i < 30 && BubbleHbItem.GetBubbleHbNum == 0; i++) Engine.Step(); // the video plays
        Engine.Step();
        Assert.Equal(1, BubbleHbItem.GetBubbleHbNum);
        Assert.False(Engine.Find(Home + "BubbleHbItem").GetComponent<Button>().interactable);
        Assert.Matches("^00:0[0-4]$", Text(Home + "BubbleHbItem/downtime_text")); // "0-10:5": 5 s
        TakeConfirmAndTianjiang();
        Engine.Wait(2);
        Assert.True(Model.HBMoney > before);

        // Real time, up to 10 s, for both the next bubble to spawn and the packet cooldown to end.
        RealWait(10, () => Engine.Find(Home + "New Game Object") != null && Engine.Find(Home + "BubbleHbItem").GetComponent<Button>().interactable);
        Engine.Step(); // the bubble's Start gives it its button
        Assert.NotNull(Engine.Find(Home + "New Game Object"));  // the 50th bubble, 5 s after the start
        Assert.True(Engine.Find(Home + "BubbleHbItem").GetComponent<Button>().interactable);
        // The new bubble is counted when it spawns, reaching the maximum.
        Assert.Equal(50, PlayerPrefs.GetInt("DayGetNum"));

        before = Model.HBMoney;
        Engine.Tap(Home + "New Game Object");
        Engine.Tap("UIRoot/Default/HbNewAwardPanel(Clone)/main_image/open_button");
        Engine.Wait(2);
        // A tapped bubble is removed once its packet opens.
        Assert.Null(Engine.Find(Home + "New Game Object"));
        TakeConfirmAndTianjiang();
        Engine.Wait(2);
        Assert.True(Model.HBMoney > before);

        RealWait(6);                                              // no 51st bubble
        Assert.Null(Engine.Find(Home + "New Game Object"));
        Assert.Equal(50, PlayerPrefs.GetInt("DayGetNum"));
    }

    [Fact]
    public void BubbleItemMadeDuringTheCooldownKeepsItAndLeavesTheGroupWhenDestroyed()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Home + "BubbleHbItem");
        Engine.Tap("UIRoot/Default/HbNewAwardPanel(Clone)/main_image/open_button");
        for (int i = 0; i < 30 && BubbleHbItem.GetBubbleHbNum == 0; i++) Engine.Step(); // the video plays
        GameObject item = Engine.Find(Home + "BubbleHbItem");
        Assert.False(item.GetComponent<Button>().interactable);

        // A copy made during the cooldown must pick up the running cooldown in its Start, as the
        // original does.
        GameObject again = UnityEngine.Object.Instantiate(item, item.transform.parent); // the panel built anew
        Engine.Step();
        Assert.False(item.GetComponent<Button>().interactable);
        Assert.False(again.GetComponent<Button>().interactable);

        // Destroy takes effect at the end of the frame, hence the Step before the group is
        // checked.
        UnityEngine.Object.Destroy(again);
        Engine.Step();
        Assert.Single(BubbleHbItem.BubbleHbItemGroup);
    }

    [Fact]
    public void ContinuousClickPaysEveryEightTapsTenTimesADayThenOnlyWarns()
    {
        using var host = new GameHost();
        host.SignIn();
        // Eleven rounds of eight taps: rounds one to ten each pay once, the eleventh only shows
        // the warning.
        for (int round = 1; round <= 11; round++)
        {
            int before = Model.HBMoney;
            bool warned = false;
            for (int tap = 0; tap < 8; tap++)
            {
                Engine.Tap(Click);
                // Popups are dismissed inside the tap loop so the remaining taps reach the click
                // button.
                if (Shown(HbAward)) Engine.Tap(HbAward + "get_button");      // the day's award popup
                if (Shown("UIRoot/Default/ContinuousClickPanel(Clone)"))
                {
                    warned = true;
                    Engine.Tap("UIRoot/Default/ContinuousClickPanel(Clone)/hide_button");
                }
            }
            // Half a second for the round's payment to land before the balance is compared.
            Engine.Wait(0.5f);
            if (round <= 10) Assert.True(Model.HBMoney > before, "round " + round);
            else
            {
                Assert.Equal(before, Model.HBMoney);
                Assert.True(warned);
            }
        }
    }

    [Fact]
    public void TimedJobStartsRunsOnWhileClosedAndIsCollectedWithAVideo()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Home + "gowordBut");
        Engine.Tap(Work + "goWork_but");
        Engine.Wait(2);
        Assert.True(Job.isWork);
        // The run count drops when the job starts: five a day, so one start leaves 4.
        Assert.Equal(4, Job.goWorkNum);
        // A sixty-minute run; the regex allows the countdown to have started ticking.
        Assert.Matches("^(60:00|59:\\d\\d)后可领取$", Text(Work + "DownTime_text"));
        Engine.Tap(Work + "back");
        Engine.Wait(1.5f);
        Assert.False(Shown(Home + "gowordBut/hongdian3"));

        // Moving the finish time back an hour stands for the hour without waiting it out.
        Job.Accomplish = Convert.ToDateTime(Job.Accomplish).AddHours(-1).ToString(); // the hour passes
        Engine.Wait(1.5f);
        Assert.True(Shown(Home + "gowordBut/hongdian3"));

        int before = Model.HBMoney;
        Engine.Tap(Home + "gowordBut");
        Engine.Tap(Work + "goWork_but");
        Engine.Wait(2);
        Assert.Equal("5000", Text(Award + "awardNum_text"));
        Assert.True(Model.HBMoney > before);
        Engine.Tap(Award + "getAward");
        Assert.False(Job.isWork);
        // Collecting resets the finish time to this fixed value and leaves the run count as it was
        // at the start.
        Assert.Equal("2020-11-18 11:13:36", Job.Accomplish);
        Assert.Equal(4, Job.goWorkNum);
    }

    [Fact]
    public void TimedJobRunsFiveTimesADay()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Home + "gowordBut");
        for (int run = 1; run <= 6; run++)
        {
            Engine.Tap(Work + "goWork_but");
            Engine.Wait(0.5f);
            // The sixth start is refused, so there is nothing to collect.
            if (run == 6) break;
            Assert.True(Job.isWork);
            Job.Accomplish = Convert.ToDateTime(Job.Accomplish).AddHours(-1).ToString();
            Engine.Wait(1.5f);
            Engine.Tap(Work + "goWork_but");
            Engine.Wait(2);
            Engine.Tap(Award + "getAward");
        }
        Assert.False(Job.isWork);
        Assert.Equal(0, Job.goWorkNum);
        Assert.Equal("今日打工次数以用完！", Text(Work + "DownTime_text"));
    }

    [Fact]
    public void AdPermissionBonusIsPaidOnceAfterTheSettingsVisit()
    {
        using var host = new GameHost();
        try
        {
            // Without the permission the bonus path opens; finally puts it back because
            // DeviceProfile.Current is shared by all tests.
            DeviceProfile.Current.CanInstallApps = false;
            host.SignIn();
            for (int i = 0; i < 6; i++) UnityDoDesSingle<GameDataManager>.Get.AddLevelGrade(1);
            // Pausing and resuming makes the game check the permission again, as on a return from
            // the settings.
            Engine.Pause(true);
            Engine.Pause(false);
            int visits = com.solrezo.install.Tool.SettingsVisits;
            Engine.Tap(Home + "mijiBut");
            Assert.Equal("未设置广告权限！", Text("UIRoot/Default/CheatsPanel(Clone)/tishi"));
            Engine.Tap("UIRoot/Default/CheatsPanel(Clone)/shezhi");
            // The settings button opens the system settings exactly once.
            Assert.Equal(visits + 1, com.solrezo.install.Tool.SettingsVisits);

            Engine.Pause(true);
            DeviceProfile.Current.CanInstallApps = true; // the player allows it in the settings
            Engine.Pause(false);
            Engine.Step();
            // Regaining the permission opens the bonus panel by itself and hides the entry button.
            Assert.Equal(GameManager.HBCheatsAward.ToString(), Text(Award + "awardNum_text"));
            Assert.False(Shown(Home + "mijiBut"));
            Engine.Tap(Award + "getAward");
            Assert.True(Model.IsGetSettingAward);

            DeviceProfile.Current.CanInstallApps = false;  // revoked, set again: no second bonus
            Engine.Pause(true);
            Engine.Pause(false);
            Engine.Tap(Home + "mijiBut");
            Engine.Tap("UIRoot/Default/CheatsPanel(Clone)/shezhi");
            DeviceProfile.Current.CanInstallApps = true;
            Engine.Pause(true);
            Engine.Pause(false);
            Engine.Step();
            // The bonus flag is saved, so a second grant shows only a tooltip and no award panel.
            Assert.Contains("已领取过奖励！", Tooltips());
            Assert.False(Shown("UIRoot/Default/AwardPanel(Clone)"));
        }
        finally
        {
            DeviceProfile.Current.CanInstallApps = true;
        }
    }

    [Fact]
    public void SettlementPaysTheLevelAndOpensTheNewPlayerRedPacketAtTheEndOfTheCycle()
    {
        using var host = new GameHost();
        host.SignIn();
        GameManager game = GameManager.Ins;

        // The settlement is a coroutine; one Step lets it open the panel.
        game.StartCoroutine(game.GoSettlement(100, true));
        Engine.Step();
        Assert.Equal(2, Model.LevelGrade);
        // The level grade is now 2, and the text expects the packet 4 levels later, at 6.
        Assert.Equal("还差4关可领取红包", Text(Settle + "tootipt_text"));
        int shown = int.Parse(Text(Settle + "rewardNum_text"));
        int before = Model.HBMoney;
        // On a win this button takes the multiplied reward, so the award shown must exceed the
        // panel's base.
        Engine.Tap(Settle + "three");
        Engine.Wait(2);
        Assert.True(Model.HBMoney > before);
        Assert.True(int.Parse(Text(Award + "awardNum_text")) > shown); // multiplied
        Engine.Tap(Award + "getAward");
        Assert.False(Shown("UIRoot/Default/SettlementPanel(Clone)"));

        game.StartCoroutine(game.GoSettlement(100, false)); // a loss: restart goes home
        Engine.Step();
        Engine.Tap(Settle + "three");
        Assert.False(Shown("UIRoot/Default/SettlementPanel(Clone)"));

        // Three more wins bring the grade to 6, ending the cycle that opens the new-player packet.
        for (int level = 4; level <= 6; level++)
        {
            game.StartCoroutine(game.GoSettlement(100, true));
            Engine.Step();
            Engine.Tap(Settle + "next2");
            Engine.Tap(Award + "getAward");
        }
        Assert.Equal(6, Model.LevelGrade);
        const string Open = "UIRoot/Default/OpenHbPanel(Clone)/";
        Assert.True(Shown(Open));
        // Two seconds before the open tap; the packet's button is tapped only after this wait.
        Engine.Wait(2);
        Engine.Tap(Open + "open");
        Assert.True(Shown(Open + "chaiHb"));
        Assert.True(float.Parse(Text(Open + "chaiHb/getnum")) > 0);
        // Opening the packet completes the guide.
        Assert.True(Model.IsFinishGuide);
        Engine.Tap(Open + "chaiHb/tixian");
        Assert.False(Shown(Open));
    }

    [Fact]
    public void SettlementReopenedWithoutAnEnvelopePaysItsGoldOncePerClick()
    {
        using var host = new GameHost();
        host.SignIn();
        GameManager game = GameManager.Ins;
        game.StartCoroutine(game.GoSettlement(100, true));
        Engine.Step();
        Engine.Tap(Settle + "next2");
        Engine.Tap(Award + "getAward");

        // Reopened directly with its own reward and no envelope set.
        UnityDoDesSingle<UIManager>.Get.OpenUI<SettlementPanel>(new SettlementPanelData { Iswin = true, rewarnum = 40 });
        // UIManager's private stack of open panels, read through reflection to count what one
        // click opens.
        var stack = typeof(UIManager).GetField("Stack", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        int Opened() => ((System.Collections.Generic.Stack<BaseUI>)stack.GetValue(UnityDoDesSingle<UIManager>.Get)).Count;
        int before = Opened();
        Engine.Tap(Settle + "next2"); // opens the settlement with an envelope, once
        Assert.Equal(before + 1, Opened());
    }
}
