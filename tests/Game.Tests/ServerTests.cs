using UnityEngine;
using Xunit;

/// <summary>The game's own HttpTool against the game server stand-in on a loopback port.</summary>
public class ServerTests
{
    [Fact]
    public void RefusedRequestLeavesBalanceAlone()
    {
        using var host = new GameHost();
        host.SignIn();
        var http = UnityDoDesSingle<HttpTool>.Get;
        http.AddPacket(300);
        Engine.Wait(0.3f);
        float balance = GameDataManager.Get.HbMoney;
        Assert.True(balance >= 300);

        GameDataManager.Get.GameDataModel.Token = "stale-token";
        http.AddPacket(300);
        Engine.Wait(0.3f);
        Assert.Equal(balance, GameDataManager.Get.HbMoney);
    }
}
