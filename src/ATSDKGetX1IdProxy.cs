/*
 * Supplies ad placement ids through the Java class com.sntech.ads.SNADS. For each format, the
 * matching X1Config id is passed to a static getter on that class and the string result is
 * returned. Each getter constructs a new AndroidJavaObject only to make that static call, so it
 * works only on an Android build with the class present. The app id, app key and splash id are
 * constant strings that need no Java lookup.
 */
using UnityEngine;
using System;
public class ATSDKGetX1IdProxy : IGetAdId
{
    /// <summary>
    /// Each field holds the id last fetched for its format. The getters overwrite it on every call
    /// instead of reusing it, so every call goes to Java again.
    /// </summary>
    private String mPlacementId_banner_all;
    private String mPlacementId_native_all;
    private String mPlacementId_fullScene_all;
    private String mPlacementId_interstitial_all;
    private String mPlacementId_rewardvideo_all;
    public object GetBannerId()
    {
        // A new Java object is created on each call; only the static method is used.
        AndroidJavaObject sn = new AndroidJavaObject("com.sntech.ads.SNADS");
        mPlacementId_banner_all = sn.CallStatic<String>("getBannerPlacementId", X1Config.BannerPlacementId);
        Debug.Log("SNMediation获取到的Bannerid" + mPlacementId_banner_all);
        
        return mPlacementId_banner_all;
    }

    public object GetFeeId()
    {
        AndroidJavaObject sn = new AndroidJavaObject("com.sntech.ads.SNADS");
        mPlacementId_native_all = sn.CallStatic<String>("getNativePlacementId", X1Config.NativePlacementId);
        Debug.Log("SNMediation获取到的原生信息流id"+mPlacementId_native_all);

        return mPlacementId_native_all;
    }

    public object GetFullId()
    {
        AndroidJavaObject sn = new AndroidJavaObject("com.sntech.ads.SNADS");
        // Full-screen and interstitial both go through getInterstitialPlacementId and differ only
        // in the configured id they pass.
        mPlacementId_fullScene_all = sn.CallStatic<String>("getInterstitialPlacementId", X1Config.FullScreenPlacementId);

        Debug.Log("SNMediation获取到的全屏id"+mPlacementId_fullScene_all);
        return mPlacementId_fullScene_all;
    }

    public object GetInterstitialId()
    {
        AndroidJavaObject sn = new AndroidJavaObject("com.sntech.ads.SNADS");
        mPlacementId_interstitial_all = sn.CallStatic<String>("getInterstitialPlacementId", X1Config.InterstitialPlacementId);

        Debug.Log("SNMediation获取到的插屏id"+mPlacementId_interstitial_all);
        return mPlacementId_interstitial_all;
    }
    public object GetAppId()
    {
        return "YOUR_AT_APP_ID";
    }

    public object GetAppKey()
    {
        return "YOUR_AT_APP_KEY";
    }

    public object GetRewardId()
    {
        AndroidJavaObject sn = new AndroidJavaObject("com.sntech.ads.SNADS");
        mPlacementId_rewardvideo_all = sn.CallStatic<String>("getRewardVideoPlacementId", X1Config.RewardVideoPlacementId);

        Debug.Log("SNMediation获取到的激励id"+mPlacementId_rewardvideo_all);
        return mPlacementId_rewardvideo_all;
    }

    /// <summary>
    /// Splash has no Java lookup and returns an empty string.
    /// </summary>
    public object GetSplashId()
    {
        return "";
    }

   
}
