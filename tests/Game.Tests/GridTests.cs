using System;
using System.Linq;
using System.Text.Json.Nodes;
using AnyThinkAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

/// <summary>The home grid: collecting energy, waves and speed-up, egg orders, surprise red packets, the guide.</summary>
public class GridTests
{
    const string Core = Home + "GatherCore/";
    const string Gather = "UIRoot/Default/GetGratherPanel(Clone)/";
    const string Surprise = "UIRoot/Default/HbNewAwardPanel(Clone)/";
    const string Mask = "UIRoot/Default/MaskPanel(Clone)";

    /// <summary>
    /// The grid has 12 cells, held in static game state.
    /// </summary>
    static GridItemEnum[] Grid => GatherCore.GameCoreDataModel.GatherDataModel.gridItemEnums;
    /// <summary>
    /// IndexOf returns the first cell of that kind, or -1 if there is none.
    /// </summary>
    static int Cell(GridItemEnum kind) => Array.IndexOf(Grid, kind);
    static void TapCell(int i) => Engine.Tap(Core + "grids/HomeGridItem" + i);
    static int Eggs(int id) => OrderControl.OrderConfigModel.HvaeItems[id];
    /// <summary>
    /// First throws if no everyday task has a "play" condition.
    /// </summary>
    static int PlayDone() => GameDataManager.Get.GameTaskModel.everydayTask.SelectMany(t => t.condition)
        .First(c => c.conditionSign == "play").nowAmount;

    /// <summary>Taps every full cell; a red packet is backed out of once its back button shows.</summary>
    static void EmptyGrid()
    {
        // Grid is read again on each pass because taps change it.
        for (int i = 0; i < 12; i++)
        {
            if (Grid == null || Grid[i] == GridItemEnum.Null) continue;
            bool red = Grid[i] == GridItemEnum.Redpacket;
            TapCell(i);
            if (red)
            {
                // The back button appears only after a delay.
                Engine.Wait(1.6f);
                Engine.Tap(Surprise + "back_button");
            }
        }
    }

    /// <summary>The stand-in server's config with some keys replaced.</summary>
    [Fact]
    public void CollectingEnergyOpensPanelCountsEggTicksPlayAndTheGridSurvivesRestart()
    {
        using var host = new GameHost();
        host.SignIn();
        int played = PlayDone();

        // Not cell 9: while the guide is unfinished every start refills it with gold.
        int gold = Enumerable.Range(0, 12).First(i => i != 9 && Grid[i] == GridItemEnum.Rolden);
        TapCell(gold);
        Assert.Equal("Rolden", Engine.Find(Gather + "icon_image").GetComponent<Image>().sprite.name);
        Assert.True(float.Parse(Text(Gather + "num_text")) > 0);
        Engine.Tap(Gather + "get_button");
        Assert.False(Shown(Gather));
        int green = Cell(GridItemEnum.Green);
        TapCell(green);
        Assert.Equal("Green", Engine.Find(Gather + "icon_image").GetComponent<Image>().sprite.name);

        Assert.Equal(GridItemEnum.Null, Grid[gold]);
        Assert.Equal(GridItemEnum.Null, Grid[green]);
        Assert.False(Engine.Find(Core + "grids/HomeGridItem" + gold + "/item_image").GetComponent<Image>().enabled);
        // Collecting one gold and one green cell counts one egg under id 1 and one under id 2.
        Assert.Equal((1, 1), (Eggs(1), Eggs(2)));
        // Each collected cell counts as one play.
        Assert.Equal(played + 2, PlayDone());

        // A new process starts without the grid's statics and knows only the server's copy.
        var saved = (GridItemEnum[])Grid.Clone();
        Engine.Reset(host.DataPath);
        host.Start();
        Assert.Equal(saved, Grid);
        Assert.False(Engine.Find(Core + "grids/HomeGridItem" + green + "/item_image").GetComponent<Image>().enabled);
        Assert.Equal("1/3", Text(Home + "OrderControl/orderParent/order(Clone)/num_text"));
    }

    [Fact]
    public void EmptiedGridCountsDownToTheNextWaveAndSpeedUpDealsAtOnce()
    {
        using var host = new GameHost();
        host.SignIn();
        EmptyGrid();

        Assert.False(Shown(Core + "grids"));
        Assert.True(Shown(Core + "interval"));
        Assert.Equal(2, GatherCore.GameCoreDataModel.CurrWavenumber);
        Engine.Wait(2);
        int left = GatherCore.GameCoreDataModel.NextHatchTime;
        // After the 2 s wait the countdown has run down a few seconds from about 900. It shows as
        // MM:SS, for example 897 gives "14:57".
        Assert.InRange(left, 895, 899);
        Assert.Equal($"{left / 60:D2}:{left % 60:D2}", Text(Core + "interval/down_load_time_text"));
        Assert.Equal("50", Text(Core + "interval/speed_up_button/speed_up_num_text"));

        Engine.Tap(Core + "interval/speed_up_button");
        Engine.Wait(2);
        Assert.True(Shown(Core + "grids"));
        Assert.Equal(0, GatherCore.GameCoreDataModel.NextHatchTime);
        Assert.Equal(1, GatherCore.GameCoreDataModel.SpeedUpNum);
        Assert.DoesNotContain(GridItemEnum.Null, Grid);
    }

    [Fact]
    public void CollectAllEmptiesEveryCellAndCountsDownToTheNextWave()
    {
        using var host = new GameHost();
        host.SignIn();
        Engine.Find(Home + "GatherCore").GetComponent<GatherCore>().GetAll();
        Assert.Equal(2, GatherCore.GameCoreDataModel.CurrWavenumber);
        Assert.True(Shown(Core + "interval"));
    }

    [Fact]
    public void FractionalWaveWaitCountsDownThenDealsAndSpeedUpStopsAtTheDailyCap()
    {
        // Both waves deal 3 + 7 + 2 = 12 items, one per cell. The second wave waits 0.1 minute.
        string wave = "{\"GatherConfig\":[{\"CreateTime\":0,\"RoldenNum\":3,\"GreenNum\":7,\"RedpacketNum\":2},"
                    + "{\"CreateTime\":0.1,\"RoldenNum\":3,\"GreenNum\":7,\"RedpacketNum\":2}]}";
        // A daily speed-up cap of 0 makes the button show "0" and refuse the tap.
        using var host = new GameHost(Config(new JsonObject { ["newGatherConfigModel"] = wave, ["oldGatherConfigModel"] = wave, ["DaySpeedUpNumMax"] = 0 }));
        host.SignIn();
        EmptyGrid();

        Assert.Equal(6, GatherCore.GameCoreDataModel.NextHatchTime); // 0.1 minute, not cut to 0
        Assert.Equal("0", Text(Core + "interval/speed_up_button/speed_up_num_text"));
        Engine.Tap(Core + "interval/speed_up_button");
        Assert.Contains("\"今日超级加速以达到上限！\"", Engine.Screen());
        Assert.Equal(0, GatherCore.GameCoreDataModel.SpeedUpNum);
        Assert.True(Shown(Core + "interval"));

        // The wait of 8 s is longer than the 6 s countdown, so the next wave is dealt.
        Engine.Wait(8);
        Assert.True(Shown(Core + "grids"));
        Assert.DoesNotContain(GridItemEnum.Null, Grid);
    }

    [Fact]
    public void WaveDealGivesEachKindItsCount()
    {
        // The deal is random, so the exact counts are checked over many rounds.
        for (int round = 0; round < 50; round++)
        {
            var exact = GatherCore.RandGridItemEnum(new GatherBatchConfigModel { RoldenNum = 3, GreenNum = 7, RedpacketNum = 2 });
            Assert.Equal((3, 7, 2), (exact.Count(k => k == GridItemEnum.Rolden), exact.Count(k => k == GridItemEnum.Green),
                                     exact.Count(k => k == GridItemEnum.Redpacket)));
            // A kind with none left is skipped, wrapping from Redpacket back to Rolden.
            var surplus = GatherCore.RandGridItemEnum(new GatherBatchConfigModel { RoldenNum = 11, GreenNum = 0, RedpacketNum = 1 });
            Assert.Equal((11, 1), (surplus.Count(k => k == GridItemEnum.Rolden), surplus.Count(k => k == GridItemEnum.Redpacket)));
        }
    }

    [Fact]
    public void FinishedOrderOffersItsTierAndTheFakeWithdrawMovesToTheNextGrade()
    {
        using var host = new GameHost();
        host.SignIn();
        ATSDKAPI.StandInEcpm = 300; // one video pays the 0.3-yuan tier
        try
        {
            while (Eggs(2) < 3) TapCell(Cell(GridItemEnum.Rolden));
            Assert.True(Shown(Home + "Withdrawbut/withdrawShow"));
            Assert.Equal("已经完成订单可提现<color=yellow>0.3</color>元", Text(Home + "OrderControl/tooltipText"));

            TapCell(Cell(GridItemEnum.Redpacket));
            Engine.Tap(Surprise + "main_image/open_button");
            Engine.Wait(2);
            Engine.Tap(Home + "Withdrawbut");
            Engine.Tap("UIRoot/Default/WithdrawPanel(Clone)/fakeextract");
            Engine.Wait(1);
        }
        finally { ATSDKAPI.StandInEcpm = 30; }

        Assert.Equal(2, OrderControl.OrderConfigModel.OrderGrade);
        Assert.False(Shown(Home + "Withdrawbut/withdrawShow"));
        Assert.StartsWith("3/", Text(Home + "OrderControl/orderParent/order(Clone)/num_text"));
        // The next grade's order target differs from 3.
        Assert.NotEqual("3/3", Text(Home + "OrderControl/orderParent/order(Clone)/num_text"));
    }

    [Fact]
    public void AtTheTopGradeAFinishedOrderDoublesInsteadOfOfferingAWithdraw()
    {
        // With MaxOrderLevel 1, grade 1 is the top grade. A finished 3/3 order therefore becomes
        // 3/6.
        using var host = new GameHost(Config(new JsonObject { ["MaxOrderLevel"] = 1 }));
        host.SignIn();
        while (Eggs(2) < 3) TapCell(Cell(GridItemEnum.Rolden));

        Assert.Equal(1, OrderControl.OrderConfigModel.OrderGrade);
        Assert.Equal("3/6", Text(Home + "OrderControl/orderParent/order(Clone)/num_text"));
        Assert.False(Shown(Home + "Withdrawbut/withdrawShow"));
    }

    [Fact]
    public void SurpriseRedPacketPaysThroughTheServerAndBackingOutEmptiesTheCell()
    {
        using var host = new GameHost();
        host.SignIn();
        var model = GameDataManager.Get.GameDataModel;
        int before = model.HBMoney;

        int first = Cell(GridItemEnum.Redpacket);
        TapCell(first);
        Assert.True(Shown(Surprise + "tooltop_go"));
        Engine.Tap(Surprise + "main_image/open_button");
        Engine.Wait(2);
        Assert.False(Shown(Surprise));
        Assert.Equal("300", Text("UIRoot/Default/AwardPanel(Clone)/kuang/awardNum_text"));
        Assert.Equal(before + 300, model.HBMoney); // synced from the server's remain_packet
        Assert.Equal(GridItemEnum.Null, Grid[first]);

        int second = Cell(GridItemEnum.Redpacket);
        TapCell(second);
        // The back button is hidden right after the packet opens.
        Assert.False(Shown(Surprise + "back_button"));
        Engine.Wait(1.6f);
        Engine.Tap(Surprise + "back_button");
        Assert.False(Shown(Surprise));
        Assert.Equal(GridItemEnum.Null, Grid[second]);
        Assert.Equal(before + 300, model.HBMoney);
    }

    [Fact]
    public void GuideObjectMovedIntoTheMaskKeepsItsPlaceOnScreen()
    {
        using var host = new GameHost();
        var parent = new GameObject("parent").transform;
        parent.position = new Vector3(100, 50, 0);
        parent.localScale = new Vector3(2, 2, 1);
        var guide = new GameObject("guide").AddComponent<GuideInfoCollect>();
        guide.transform.SetParent(parent, false);
        guide.transform.localPosition = new Vector3(10, 20, 0);
        guide.SetToMask(new GameObject("mask").transform);
        // Worked example: a parent at (100, 50) with scale 2 and a local offset of (10, 20) gives
        // (100 + 2·10, 50 + 2·20) = (120, 90). SetToMask must keep that world position.
        Assert.Equal((120f, 90f), (guide.transform.position.x, guide.transform.position.y));
    }

    [Fact]
    public void GuideAfterTheWeChatBindWalksItsSteps()
    {
        using var host = new GameHost();
        host.Start();
        const string login = "UIRoot/Default/WXLoginPlane(Clone)/";
        if (Shown(login + "go/toggle")) Engine.Tap(login + "go/toggle");
        Engine.Tap(login + "login_button");
        Engine.Wait(1);

        Assert.True(Shown(Core + "guid_two"));
        Assert.True(Shown(Mask + "/MutiRect"));
        Assert.True(Shown(Mask + "/tooltip0"));
        // The guide points at cell 9.
        TapCell(9);
        Assert.True(Shown(Mask + "/tooltip1"));
        Engine.Tap(Gather + "get_button");
        Assert.True(Shown(Mask + "/tooltip2"));
        Engine.Tap(Core + "guid_two");

        Assert.False(Shown(Mask));
        Assert.False(Shown(Core + "guid_two"));
    }
}
