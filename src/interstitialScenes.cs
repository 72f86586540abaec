using AnyThinkAds.Api;
using AnyThinkAds.ThirdParty.MiniJSON;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads and shows the interstitial ad under the id from GetInterstitialId.
/// </summary>
public class interstitialScenes : IAdLoad
{
    private static string mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";

    public interstitialScenes()
    {
        mPlacementId_interstitial_all = (string)ATSDKManager._getAdId.GetInterstitialId();
    }

    public void loadAd()
    {
        loadInterstitialAd();
    }

    public void loadInterstitialAd()
    {
        Dictionary<string, object> extra = new Dictionary<string, object>();
        extra.Add("UseRewardedVideoAsInterstitial", "0");
        mPlacementId_interstitial_all = (string)ATSDKManager._getAdId.GetInterstitialId();
        ATSDKManager._adEvent.InterstitialRequestEvent(mPlacementId_interstitial_all);
        ATInterstitialAd.Instance.loadInterstitialAd(mPlacementId_interstitial_all, extra);
    }

    /// <summary>
    /// A false result also starts a new load.
    /// </summary>
    public bool isReady()
    {
        var r = ATInterstitialAd.Instance.hasInterstitialAdReady(mPlacementId_interstitial_all);
        Debug.Log("Developer isReady interstitial...." + r);
        if (!r)
        {
            loadInterstitialAd();
        }
        return r;
    }

    public bool showInterstitialAd()
    {
        if (isReady())
        {
            // The SDK keeps one interstitial listener, so it is set again before every show.
            ATInterstitialAd.Instance.setListener(new InterstitialCallback());
            ATInterstitialAd.Instance.showInterstitialAd(mPlacementId_interstitial_all);
            return true;
        }
        Debug.Log("Developer 插屏没有加载完成 ....");
        return false;
    }

    private class InterstitialCallback : ATInterstitialAdListener
    {
        public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdClick :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            ATSDKManager._adEvent.InterstitialClickEvent(placementId, callbackInfo);
        }

        public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdClose :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            UnityDoDesSingle<ATSDKManager>.Get.interstitial.loadInterstitialAd();
            ATSDKManager._adEvent.InterstitialCloseEvent(placementId, callbackInfo);
        }

        public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdEndPlayingVideo :" + placementId);
        }

        public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
        {
            Debug.Log("Developer callback onInterstitialAdFailedToPlayVideo :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdLoad(string placementId)
        {
            Debug.Log("Developer callback onInterstitialAdLoad :" + placementId);
            ATSDKManager._adEvent.InterstitialLoadEvent(placementId);
        }

        public void onInterstitialAdLoadFail(string placementId, string code, string message)
        {
            Debug.Log("Developer callback onInterstitialAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdShow :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            ATSDKManager._adEvent.InterstitialShowEvent(placementId, callbackInfo);
        }

        public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onInterstitialAdStartPlayingVideo :" + placementId);
        }

        public void onInterstitialAdFailedToShow(string placementId)
        {
            Debug.Log("Developer callback onInterstitialAdFailedToShow :" + placementId);
        }
    }
}
