using System.Net.Http;
using System.Text;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>The game's own HttpTool against the game server stand-in on a loopback port.</summary>
public class ServerTests
{
    static string Post(string path, string token, string body)
    {
        using var client = new HttpClient();
        var request = new HttpRequestMessage(HttpMethod.Post, GameHost.ServerUrl + path) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
        request.Headers.Add("token", token);
        return client.Send(request).Content.ReadAsStringAsync().Result;
    }

    [Fact]
    public void RegistersThenLogsInAndAddsPacketThroughHttpTool()
    {
        using var host = new GameHost();
        var http = UnityDoDesSingle<HttpTool>.Get;
        var model = GameDataManager.Get.GameDataModel;

        http.Register();
        Engine.Wait(0.3f);
        Assert.False(string.IsNullOrEmpty(model.TempToken));

        string bind = Post("/user/wxbind", model.TempToken, "{\"code\":\"c1\"}");
        model.Token = JsonMapper.ToObject(bind)["data"]["token"].ToString();
        Post("/packet/add", model.Token, "{\"packet\":120}");

        http.Sion();
        Engine.Wait(0.3f);
        Assert.Equal(120, GameDataManager.Get.HbMoney);

        http.AddPacket(300);
        Engine.Wait(0.3f);
        Assert.Equal(420, GameDataManager.Get.HbMoney);
    }

    [Fact]
    public void RefusedRequestLeavesBalanceAlone()
    {
        using var host = new GameHost();
        GameDataManager.Get.GameDataModel.Token = "stale-token";
        UnityDoDesSingle<HttpTool>.Get.AddPacket(300);
        Engine.Wait(0.3f);
        Assert.Equal(0, GameDataManager.Get.HbMoney);
    }
}
