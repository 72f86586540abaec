using System.Linq;
using AnyThinkAds.Api;
using com.solrezo.x1;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

/// <summary>Tasks, cash-out and friends, driven through the game's own panels by a signed-in player.</summary>
public class AccountMoneyTests
{
    const string Menu = "UIRoot/Middle/MenuPanel(Clone)/";
    const string Tasks = "UIRoot/Default/TaskPanel(Clone)/";
    const string AwardButton = "UIRoot/Default/AwardPanel(Clone)/kuang/getAward";
    const string Withdraw = "UIRoot/Default/WithdrawPanel(Clone)/";
    const string Look = "UIRoot/Default/RewardLookPanel(Clone)/";
    const string Friends = "UIRoot/Default/FriendListPanel(Clone)/content/";
    const string Grid = "UIRoot/Default/FriendGridsPanel(Clone)/";

    static GameDataManager Data => UnityDoDesSingle<GameDataManager>.Get;

    /// <summary>
    /// Single fails the test when no row, or more than one, has this text. Inactive rows count too.
    /// </summary>
    static TaskGo Row(string describe) => Object.FindObjectsOfType<TaskGo>(true).Single(t => t.describe.text == describe);

    /// <summary>Clicks a button found by object: the task rows share one name, so a path cannot pick one.</summary>
    static void Press(Button button)
    {
        // Invoke runs the handlers whatever the button's state, so a hidden or greyed button has
        // to fail here.
        Assert.True(button.gameObject.activeInHierarchy && button.interactable);
        button.onClick.Invoke();
        Engine.Step();
    }

    /// <summary>One rewarded video from the task list's "看视频" go button, back on the home screen.</summary>
    static void WatchVideoFromTasks()
    {
        Engine.Tap(Menu + "task");
        Press(Row("今日看视频5次").getAward);
        Engine.Wait(1.5f);
        Engine.Tap(Tasks + "back");
    }

    [Fact]
    public void VideoTaskAdvancesThenClaimThroughAwardPanelIsSavedAndClearsTheBadge()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Menu + "task");
        Assert.True(Engine.Find(Tasks).activeInHierarchy);
        Assert.Equal("1", Text(Menu + "task/taskNumTotip/Text")); // the ten-video row is ready

        TaskGo once = Row("今日看视频1次");
        Press(once.getAward); // go: plays a video
        Engine.Wait(1.5f);
        // One video counts toward both the one-video and the five-video rows.
        Assert.Equal("1/1", once.toState.text);
        Assert.Equal("1/5", Row("今日看视频5次").toState.text);
        // The one-video row is now ready too, so the badge goes from 1 to 2.
        Assert.Equal("2", Text(Menu + "task/taskNumTotip/Text"));

        Press(once.getAward); // claim: AwardPanel in Common mode
        Assert.Equal("最高可获得3000红包币", Text("UIRoot/Default/AwardPanel(Clone)/kuang/awardNum_text"));
        // Read after the panel opens, so only the award video's pay counts.
        int before = Data.HbMoney;
        Engine.Tap(AwardButton); // its video pays, then the confirm panel
        Engine.Wait(1.5f);
        Assert.True(Data.HbMoney > before);
        Engine.Tap(AwardButton);
        // The claimed row leaves the badge count: back to 1.
        Assert.Equal("1", Text(Menu + "task/taskNumTotip/Text"));
        // The claim has to reach the saved task list, not only the row.
        Assert.True(Data.GameTaskModel.everydayTask.Single(t => t.id == 107).IsGet);

        // Restarting from DataPath checks what was saved rather than the objects in memory.
        Engine.Reset(host.DataPath);
        host.Start();
        // Looked up again, since the earlier row belonged to the game before the restart.
        once = Row("今日看视频1次");
        Assert.Equal("1/1", once.toState.text);
        Assert.False(once.getAward.interactable); // claimed rows stay greyed
    }

    [Fact]
    public void TenVideoTaskLocksTwoMinutesAfterEachVideoAndVideoTasksStopAtTarget()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Menu + "task");
        TaskGo ten = Row("观看10个视频");
        Press(ten.getAward);
        Engine.Wait(1.5f);
        Engine.Tap(AwardButton); // confirm starts the cooldown
        Assert.Equal("1/10", ten.toState.text);
        Assert.True(ten.downTimeText.enabled);
        Assert.Equal("1", Text(Menu + "task/taskNumTotip/Text")); // only the finished "看视频1次"

        Press(ten.getAward); // locked: no video
        Engine.Wait(1.5f);
        // The count stays at 1/10, so the locked press played nothing.
        Assert.Equal("1/10", ten.toState.text);

        // Two minutes. After them the countdown hides and the ten-video row counts toward the
        // badge again.
        Engine.Wait(120);
        Assert.False(ten.downTimeText.enabled);
        Assert.Equal("2", Text(Menu + "task/taskNumTotip/Text"));
        Press(ten.getAward);
        Engine.Wait(1.5f);
        // The one-video row stops at its target of 1/1, while the five-video row goes on to 2/5.
        Assert.Equal("2/10", ten.toState.text);
        Assert.Equal("1/1", Row("今日看视频1次").toState.text);
        Assert.Equal("2/5", Row("今日看视频5次").toState.text);
    }

    [Fact]
    public void RealTierRefusedForTooFewVideosOpensRewardLookThenPaysOutSyncsAndIsRecorded()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Home + "Withdrawbut");
        Engine.Tap(Withdraw + "extract"); // 0.3元 is selected, the balance is 0: refused here, no request
        Assert.Contains("余额不足", Tooltips());
        // The panel may never have been made, and Find then gives null.
        Assert.False(Engine.Find(Look)?.activeInHierarchy ?? false);
        Engine.Tap(Withdraw + "play");

        ATSDKAPI.StandInEcpm = 300; // one video pays 3000 = 0.3元
        // The ecpm is static, so finally puts it back to 30 and later tests are paid at the usual
        // rate.
        try
        {
            WatchVideoFromTasks();
            Engine.Tap(Home + "Withdrawbut");
            Assert.Equal("3000<size=30>=0.3元</size>", Text(Withdraw + "Hb_text"));
            Engine.Tap(Withdraw + "extract"); // the server wants two videos in all: 200019
            // One video watched, two wanted: one more.
            Assert.Equal("再观看1次视频即可提现", Text(Look + "des"));

            Engine.Tap(Look + "look");
            Engine.Wait(1.5f);
            Assert.False(Engine.Find(Look).activeInHierarchy);
            Assert.Equal("3000", Text("UIRoot/Default/AwardPanel(Clone)/kuang/awardNum_text"));
            Engine.Tap(AwardButton);
            // The extra video pays another 3000: 6000 in all.
            Assert.Equal(6000, Data.HbMoney);
        }
        finally { ATSDKAPI.StandInEcpm = 30; }

        // Two videos watched now, so the 0.3元 tier pays: 6000 - 3000 leaves 3000.
        Engine.Tap(Withdraw + "extract");
        Assert.Contains("提现成功", Tooltips());
        Assert.Equal(3000, Data.HbMoney);
        Assert.Equal("3000<size=30>=0.3元</size>", Text(Withdraw + "Hb_text"));
        // Exactly one withdraw report for this token; its second comma field is the amount in
        // yuan.
        string report = x1Tool.Reports.Single(r => r.StartsWith("SNCCWithdraw " + Data.GameDataModel.Token + ","));
        // Invariant culture, so a locale that writes a decimal comma cannot break the parse.
        Assert.Equal(0.3, double.Parse(report.Split(',')[1], System.Globalization.CultureInfo.InvariantCulture), 5);

        Engine.Tap(Withdraw + "record");
        Transform rows = Engine.Find("UIRoot/Default/RecordPanel(Clone)/parent").transform;
        // Only the paid withdrawal is recorded; the refused try adds no row.
        Assert.Equal(1, rows.childCount);
        Assert.Equal("0.3", rows.GetChild(0).Find("jine").GetComponent<Text>().text);
        Assert.Equal("微信提现0.3元", rows.GetChild(0).Find("des").GetComponent<Text>().text);
    }

    [Fact]
    public void OrderTierPaysOnlyOnceItsEggOrderIsDoneThenTheNextTierIsCurrent()
    {
        using var host = new GameHost();
        host.SignIn();
        ATSDKAPI.StandInEcpm = 300;
        try { WatchVideoFromTasks(); }
        finally { ATSDKAPI.StandInEcpm = 30; }
        Assert.Equal(3000f, Data.Gold);

        Engine.Tap(Home + "Withdrawbut");
        // Tier 0 is refused while its order is undone, and tier 1 while tier 0 is unpaid.
        Engine.Tap(Withdraw + "fakeextract");
        Assert.Contains("订单未完成！", Tooltips());
        Engine.Tap(Withdraw + "fakeHbToggles/Toggle1");
        Engine.Tap(Withdraw + "fakeextract");
        Assert.Contains("请先完成上一档提现！", Tooltips());
        Engine.Tap(Withdraw + "play");

        // ToArray takes the matching cells first, because collecting changes the grid during the
        // loop.
        foreach (HomeGridItem cell in Object.FindObjectsOfType<HomeGridItem>().Where(c => c.item_image.enabled && c.item_image.sprite.name.EndsWith("Rolden")).ToArray())
        {
            // Stops as soon as the order is met, so no further eggs are taken.
            if (OrderControl.CheckOrderIsFinsh()) break;
            Press(cell.GetComponent<Button>()); // a gold egg for the order
            Engine.Tap("UIRoot/Default/GetGratherPanel(Clone)/get_button");
        }
        Assert.True(OrderControl.CheckOrderIsFinsh());

        Engine.Tap(Home + "Withdrawbut");
        Engine.Tap(Withdraw + "fakeextract");
        Assert.Contains("提现成功", Tooltips());
        Assert.Equal(0f, Data.Gold);
        // Paying moves the order to grade 2: tier 0 locks and tier 1 is selected.
        Assert.Equal(2, OrderControl.OrderConfigModel.OrderGrade);
        Assert.False(Engine.Find(Withdraw + "fakeHbToggles/Toggle0").GetComponent<Toggle>().interactable);
        Assert.True(Engine.Find(Withdraw + "fakeHbToggles/Toggle1").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void FriendRowOpensTheFriendsGridAndAStealCollectsTheCellAfterItsDelay()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Menu + "TpButton");
        friendListItem[] rows = Engine.Find(Friends).GetComponentsInChildren<friendListItem>();
        Assert.Equal(2, rows.Length);
        Assert.All(rows, r => Assert.False(string.IsNullOrEmpty(r.name_text.text)));

        Press(rows[0].go_button);
        Assert.Equal(rows[0].name_text.text, Text(Grid + "name_text"));
        FriendGridItem[] cells = Engine.Find(Grid + "grids").GetComponentsInChildren<FriendGridItem>();
        Assert.Equal(12, cells.Count(c => c.item_image.enabled));

        Engine.Tap(Grid + "steal_button");
        Assert.Equal(12, cells.Count(c => c.item_image.enabled)); // shown until the collect ends
        // Waits up to 5 s of real time; the Assert after it reports the count if it never drops.
        RealWait(5, () => cells.Count(c => c.item_image.enabled) == 11); // the collect's 1.4 s
        Assert.Equal(11, cells.Count(c => c.item_image.enabled));
        Assert.True(Engine.Find("UIRoot/Default/GetGratherPanel(Clone)").activeInHierarchy);
        // A steal counts toward the five-egg task.
        Assert.Equal("1/5", Row("今日获取鸭蛋5个").toState.text);
    }

    [Fact]
    public void ThreeStealsCoolAFriendDownForEightHoursAndTheCooldownOutlivesARestart()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Tap(Menu + "TpButton");
        friendListItem first = Engine.Find(Friends).GetComponentsInChildren<friendListItem>()[0];
        string name = first.name_text.text;
        Press(first.go_button);
        // The cooldown starts after the third steal.
        for (int i = 0; i < 3; i++) Engine.Tap(Grid + "steal_button");
        RealWait(5, () => Engine.Find("UIRoot/Default/GetGratherPanel(Clone)")?.activeInHierarchy == true);
        Engine.Tap("UIRoot/Default/GetGratherPanel(Clone)/get_button");
        Engine.Tap(Grid + "steal_button");
        Assert.Contains("冷却中或没有可偷的能量了", Tooltips());

        // friendModel is private, so reflection reads it to prove that next moves to another
        // friend.
        object cooled = typeof(FriendGridsPanel).GetField("friendModel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Engine.Find(Grid).GetComponent<FriendGridsPanel>());
        Engine.Tap(Grid + "next_button");
        Assert.NotSame(cooled, typeof(FriendGridsPanel).GetField("friendModel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Engine.Find(Grid).GetComponent<FriendGridsPanel>()));
        Engine.Tap(Grid + "back");
        Engine.Step();
        Assert.False(first.go_button.interactable);
        Assert.EndsWith("后冷却\n", first.downTiem_text.text);

        // The cooldown has to be saved to survive the restart.
        Engine.Reset(host.DataPath);
        host.Start();
        Engine.Tap(Menu + "TpButton");
        Engine.Step();
        friendListItem[] again = Engine.Find(Friends).GetComponentsInChildren<friendListItem>();
        Assert.Single(again, r => !r.go_button.interactable); // the cooled friend still cools
        Assert.Contains(again, r => !r.go_button.interactable && r.name_text.text == name);
    }

    [Fact]
    public void NextFromAFriendNoLongerListedEndsWhenAllCoolAndFindsTheFreeOne()
    {
        using var host = new GameHost();
        host.SignIn();
        var friends = UnityDoDesSingle<FriendDataConfigModel>.Get;
        var models = friends.GetFriendModels();
        FriendModel gone = models[0];
        friends.RemoveFriend(gone); // as a temporary friend's row does when its time runs out
        models[0].coolingFinishTime = System.DateTime.Now.AddHours(8).ToString();
        // Run on another thread with a 5 s bound, so a search that never ends fails the test
        // instead of hanging it.
        var next = System.Threading.Tasks.Task.Run(() => friends.ToNextFriend(gone));
        Assert.True(next.Wait(5000));
        // null: every friend is cooling, so there is none to go to.
        Assert.Null(next.Result);

        models[0].coolingFinishTime = "";
        // Once that friend is free, next finds it even from a friend no longer listed.
        Assert.Same(models[0], friends.ToNextFriend(gone));
    }
}
