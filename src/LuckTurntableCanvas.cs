using UnityEngine;
using UnityEngine.UI;

public class LuckTurntableCanvas : BaseUI
{
    public override string UIPrefabName { get; }
    public override string UIDescribe { get; }
    /// <summary>
    /// Opening the wheel asks for an interstitial with a banner after it (or instead of it) and
    /// marks the player as off the home screen.
    /// </summary>
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        AdManager.Get.ShowInterstitialAd(false, false, true);
        AdManager.Get.SetOnHome(false);
    }
    /// <summary>
    /// Stop the delayed interstitial and banner first, then let the home interstitial take over.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        AdManager.Get.StopInterstitialAdDelayedCoroutine();
        AdManager.Get.CloseBanner();
        AdManager.Get.ShowHomeInterstitialAd();
    }
}
