using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewDeviceReachesHomeWithDealtGridAndLoginPanel()
    {
        using var host = new GameHost();
        host.Start();

        // A new device gets a temporary token before any login.
        Assert.False(string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.TempToken));
        var cells = Object.FindObjectOfType<GatherCore>().transform.Find("grids").GetComponentsInChildren<HomeGridItem>();
        // The home grid is dealt with twelve cells.
        Assert.Equal(12, cells.Length);
        Assert.NotNull(Engine.Find("UIRoot/Default/HomeMainPlane(Clone)"));
        // No account yet, so the login panel is shown over home.
        Assert.True(Engine.Find("UIRoot/Default/WXLoginPlane(Clone)").activeInHierarchy);
        Assert.True(Engine.Find("UIRoot/Middle/MenuPanel(Clone)").activeInHierarchy);
    }
}
