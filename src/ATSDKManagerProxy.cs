/*
 * Implements IAdManager by forwarding each call to the scene objects held by the ATSDKManager
 * singleton. LoadAllAd requests the splash before the other formats, and the other methods expect
 * that call to have created the scene objects already. Of the methods shown, only CloseBanner
 * tolerates a missing scene object.
 */
using AnyThinkAds.Api;
using UnityEngine;
public class ATSDKManagerProxy : IAdManager
{
    public void LoadAllAd()
    {
        //先加载闪屏
        splashAdScenes.LoadSplash(Tool.GetActivity());
        UnityDoDesSingle<ATSDKManager>.Get.LoadAllAd();
    }
    public AdPlatform GetFeePlatform()
    {
        return UnityDoDesSingle<ATSDKManager>.Get.nativeScenes.get();
    }
    public void ShowSplash()
    {
        splashAdScenes.ShowSplash(Tool.GetActivity());
    }

    public void ShowReward()
    {
        // Only a false result from showVideo shows the prompt asking the user to tap again.
        if (!UnityDoDesSingle<ATSDKManager>.Get.vidoeScenes.showVideo())  //激励视频
        {
            Tooltip.ShowTooltip("广告未加载完成,请再次点击");
        }
    }

    public bool IsReadyInterstitial()
    {
        return UnityDoDesSingle<ATSDKManager>.Get.interstitial.isReady();
    }
    public void ShowInterstitialAd()
    {
        UnityDoDesSingle<ATSDKManager>.Get.interstitial.showInterstitialAd();
    }
    /// <summary>
    /// When the banner is not ready, this shows nothing and returns false. showenum picks the
    /// position, as traced in BannerScenes.showBannerAd.
    /// </summary>
    public bool ShowBanner(int showenum = 0)
    {
        if (UnityDoDesSingle<ATSDKManager>.Get.BannerScenes.adReady())
        {
            UnityDoDesSingle<ATSDKManager>.Get.BannerScenes.showBannerAd(showenum);
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool ShowFee(int showEnum = 0)
    {
        return UnityDoDesSingle<ATSDKManager>.Get.nativeScenes.showNative(showEnum);
    }
    public void CloseFeed()
    {
        UnityDoDesSingle<ATSDKManager>.Get.nativeScenes.cleanView();
    }
    public void CloseBanner()
    {
        UnityDoDesSingle<ATSDKManager>.Get.BannerScenes?.removeBannerAd();
    }

    public double GetRewardEcpm()
    {
        return UnityDoDesSingle<ATSDKManager>.Get.GetEcpm(); ;
    }
}
