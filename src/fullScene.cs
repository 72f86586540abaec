/*
 * Loads and shows full-screen ads through the AnyThink interstitial API, using the placement id
 * from ATSDKManager._getAdId.GetFullId. Each request, load, show, click and close is reported
 * through ATSDKManager._adEvent. The placement id is a static field, so all instances share the
 * latest value read. Checking readiness also starts a load, and the nested listener restarts
 * loading as soon as an ad closes.
 */
using AnyThinkAds.Api;
using AnyThinkAds.ThirdParty.MiniJSON;
using AnyThinkAds.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AnyThinkAds.Demo;
using System.Collections.Generic;

public class fullScene : IAdLoad
{
    private static string mPlacementId_fullScene_all = "YOUR_FULLSCREEN_PLACEMENT_ID";//vungle 全屏2
    private static string uuid;

    public fullScene()
    {
        mPlacementId_fullScene_all = (string)ATSDKManager._getAdId.GetFullId();
    }
    public void loadAd()
    {
        loadFullSceneAd();
    }

    public void loadFullSceneAd()
    {
        Dictionary<string, object> extra = new Dictionary<string, object>();
        extra.Add("UseRewardedVideoAsInterstitial", "0");
        // The id is read again on every load, so a change in GetFullId takes effect from the next
        // request. The request report is sent before the SDK load call.
        mPlacementId_fullScene_all = (string)ATSDKManager._getAdId.GetFullId();
        ATSDKManager._adEvent.FullRequestEvent(mPlacementId_fullScene_all);//超级2.0联运打点
        ATInterstitialAd.Instance.loadInterstitialAd(mPlacementId_fullScene_all, extra);
    }
    public bool isReady()
    {
        // Checking readiness has a side effect: when no ad is ready it starts a load and still
        // returns false, so callers that poll this keep a load in flight.
        var r = ATInterstitialAd.Instance.hasInterstitialAdReady(mPlacementId_fullScene_all);
        Debug.Log("Developer isReady fullScene...." + r);
        if (!r)
        {
            loadFullSceneAd();
        }
        return r;
    }

    #region 全屏视频回调
    public bool showFullSceneAd()
    {
        if (isReady())
        {
            // A new FullSceneCallback replaces the SDK listener before every show. The callback
            // class has no fields, so its reports do not depend on which instance receives them.
            ATInterstitialAd.Instance.setListener(new FullSceneCallback());
            ATInterstitialAd.Instance.showInterstitialAd(mPlacementId_fullScene_all);
            return true;
        }
        else
        {
            loadFullSceneAd();
            Debug.Log("Developer 全屏没有加载完成 ....");
            return false;
            
        }
    }
    #endregion

    private class FullSceneCallback : ATInterstitialAdListener
    {
        public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onFullSceneAdClick :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            //超全tokinId 调用全屏视频点击事件。
            ATSDKManager._adEvent.FullClickEvent(placementId, callbackInfo);
        }

        public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onFullSceneAdClose :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            //超全tokinId 调用全屏视频完成事件。
            UnityDoDesSingle<ATSDKManager>.Get.fullScene.loadFullSceneAd();
            ATSDKManager._adEvent.FullCloseEvent(placementId, callbackInfo);
        }

        public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onFullSceneAdEndPlayingVideo :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }

        public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
        {
            Debug.Log("Developer callback onFullSceneAdFailedToPlayVideo :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdLoad(string placementId)
        {
            Debug.Log("Developer callback onFullSceneAdLoad :" + placementId);
            //超全tokinId 调用全屏视频加载成功事件。
            ATSDKManager._adEvent.FullLoadEvent(placementId);
        }

        public void onInterstitialAdLoadFail(string placementId, string code, string message)
        {
            // Load failures are only logged and reported nowhere. A new load starts on the next
            // isReady or showFullSceneAd call, or after the next close.
            Debug.Log("Developer callback onFullSceneAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onFullSceneAdShow :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            //超全tokinId 调用全屏视频展示事件。
            ATSDKManager._adEvent.FullShowEvent(placementId, callbackInfo);
        }

        public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer callback onFullSceneAdStartPlayingVideo :" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
        }
        public void onInterstitialAdFailedToShow(string placementId)
        {
            Debug.Log("Developer callback onFullSceneAdFailedToShow :" + placementId);
        }
    }
}
