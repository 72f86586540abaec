using System;
using System.IO;
using System.Linq;
using com.example.game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameHost;

public class AccountTests
{
    const string Login = "UIRoot/Default/WXLoginPlane(Clone)/";
    const string Check = "UIRoot/Default/AddictionPreventionPanel(Clone)/";
    const string Cell = Home + "GatherCore/grids/HomeGridItem9";

    [Fact]
    public void CancelledWeChatLoginKeepsThePanelThenLoginStoresTokenAndHidesIt()
    {
        using var host = new GameHost();
        host.Start();
        // The toggle is tapped only when it is shown, so a start without it still reaches the
        // login button.
        if (Engine.Find(Login + "go/toggle").activeInHierarchy) Engine.Tap(Login + "go/toggle");
        // The flag is static and tests run one after another, so it is cleared in finally; a
        // failing tap must not leave every later login cancelled.
        Ashake.UserCancels = true;
        try { Engine.Tap(Login + "login_button"); }
        finally { Ashake.UserCancels = false; }
        Assert.Contains("登入已取消", Tooltips());
        Assert.True(Engine.Find(Login).activeInHierarchy);
        Assert.True(string.IsNullOrEmpty(Model.Token));

        Engine.Tap(Login + "login_button");
        Engine.Wait(1);
        Assert.False(string.IsNullOrEmpty(Model.Token));
        Assert.False(Engine.Find(Login).activeInHierarchy);
        Assert.NotNull(UnityDoDesSingle<GameDataManager>.Get.WxIcon);
        Assert.True(Engine.Find("UIRoot/Default/HomeMainPlane(Clone)/GatherCore/guid").activeInHierarchy);
    }

    [Fact]
    public void RealNameCheckPassesAdultHoldsMismatchAndMinorAndQuitLeaves()
    {
        using var host = new GameHost();
        host.SignIn();
        Assert.Equal("4", AddictionPreventionSystem.CertStatus);
        // Reset and Start on the same data path act as a relaunch on the same save. A player who
        // passed the check must not see the panel again.
        Engine.Reset(host.DataPath);
        host.Start();
        Assert.Null(Engine.Find(Check));

        using var other = new GameHost();
        other.Start();
        if (Engine.Find(Login + "go/toggle").activeInHierarchy) Engine.Tap(Login + "go/toggle");
        Engine.Tap(Login + "login_button");
        Engine.Wait(1);
        // The check panel shows only on the start after the first login, hence the relaunch.
        Engine.Reset(other.DataPath);
        other.Start();
        Engine.Type(Check + "main/name", "李四");
        Engine.Type(Check + "main/code", "110105194912310021"); // check digit wrong: the ID check says no
        Engine.Tap(Check + "main/gou");
        Engine.Tap(Check + "main/queren");
        Assert.Contains("输入的身份证号和姓名不匹配！", Tooltips());
        Assert.True(Engine.Find(Check + "main").activeInHierarchy);
        Assert.Equal("2", AddictionPreventionSystem.CertStatus);

        // The ID check cannot be reached at all: the form stays for another try.
        string served = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        // FreePort returns a port nothing listens on, so the request fails to connect. The address
        // is restored in finally so later steps reach the server again.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + FreePort());
        try { Engine.Tap(Check + "main/queren"); }
        finally { Environment.SetEnvironmentVariable("GAME_SERVER_URL", served); }
        Assert.True(Engine.Find(Check + "main").activeInHierarchy);
        Assert.Equal("2", AddictionPreventionSystem.CertStatus);

        // This person is still 17, so the check passes the ID but marks the player a minor (status
        // "3").
        string minor = Minor();
        Engine.Type(Check + "main/code", minor);
        Engine.Tap(Check + "main/queren");
        Assert.Equal("3", AddictionPreventionSystem.CertStatus);
        Assert.True(Engine.Find(Check + "lose").activeInHierarchy);
        Assert.False(Engine.Find(Check + "win").activeInHierarchy);
        Engine.Type(Check + "main/code", "11010519491231002X"); // the form beneath the lose view cannot be reached
        Assert.Equal("Covered by " + Check + "lose", Assert.Throws<InvalidOperationException>(() => Engine.Tap(Check + "main/queren")).Message);
        Assert.Equal("3", AddictionPreventionSystem.CertStatus);

        Engine.Reset(other.DataPath);
        other.Start();
        Assert.True(Engine.Find(Check + "lose").activeInHierarchy);
        Assert.False(Engine.Find(Check + "main").activeInHierarchy);
        Assert.Equal("Covered by " + Check + "lose", Assert.Throws<InvalidOperationException>(() => Engine.Tap(Cell)).Message);
        Engine.Tap(Check + "lose/Quit");
        Assert.True(Engine.HasQuit);
    }

    /// <summary>A valid ID number of someone who turns 18 tomorrow.</summary>
    static string Minor()
    {
        // There are 17 digits: 6 for the region, 8 for the birth date and 3 for the sequence. Each
        // digit pairs with one of the 17 weights below.
        string body = "110105" + DateTime.Today.AddYears(-18).AddDays(1).ToString("yyyyMMdd") + "001";
        int[] w = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
        int sum = body.Select((c, i) => (c - '0') * w[i]).Sum();
        // The check character is picked by the sum mod 11. For example, a remainder of 0 gives '1'
        // and a remainder of 2 gives 'X'.
        return body + "10X98765432"[sum % 11];
    }

    [Fact]
    public void ForcedUpdateDownloadsAndInstallsTheApk()
    {
        // The panel shows this value with a "V" prefix. The 15 s wait gives the update check time
        // to open the panel.
        using var host = new GameHost(Config(new System.Text.Json.Nodes.JsonObject { ["needVersions"] = "0.9.0_1.0.0" }));
        host.Start();
        Engine.Wait(15);
        const string panel = "UIRoot/Default/UpdatePanel(Clone)/";
        Assert.True(Engine.Find(panel).activeInHierarchy);
        Assert.Equal("V0.9.0_1.0.0", Engine.Find(panel + "version").GetComponent<Text>().text);
        // The panel's name in the message has no trailing slash.
        Assert.Equal("Covered by " + panel.TrimEnd('/'), Assert.Throws<InvalidOperationException>(() => Engine.Tap(Cell)).Message);
        // The installed list is static and other tests add to it, so only the growth is checked.
        int before = com.solrezo.install.Tool.InstalledApks.Count;
        Engine.Tap(panel + "jindu");
        Engine.Wait(0.5f);
        Assert.Equal(before + 1, com.solrezo.install.Tool.InstalledApks.Count);
        string apk = com.solrezo.install.Tool.InstalledApks.Last();
        Assert.StartsWith(host.DataPath, apk);
        Assert.True(new FileInfo(apk).Length > 0);
        Assert.True(Engine.Find(panel + "jindu").activeInHierarchy);
    }

    [Fact]
    public void ForcedUpdateWhoseDownloadFailsInstallsNothing()
    {
        // The download points at a port nothing listens on. The test then expects no install and
        // no file left in DownLoadApk.
        using var host = new GameHost(Config(new System.Text.Json.Nodes.JsonObject { ["needVersions"] = "1.0.0", ["DownLoadUrl"] = "http://127.0.0.1:" + FreePort() + "/6666.apk" }));
        host.Start();
        Engine.Wait(15);
        int before = com.solrezo.install.Tool.InstalledApks.Count;
        Engine.Tap("UIRoot/Default/UpdatePanel(Clone)/jindu");
        Engine.Wait(0.5f);
        Assert.Equal(before, com.solrezo.install.Tool.InstalledApks.Count);
        Assert.Empty(Directory.GetFiles(Path.Combine(host.DataPath, "DownLoadApk")));
    }
}
