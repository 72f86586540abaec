/*
 * Drives the AnyThink rewarded-video placement. It fetches the placement id through
 * ATSDKManager._getAdId, loads an ad with user-id and extra-data local info, and shows the ad when
 * it is ready, reporting each stage through ATSDKManager._adEvent. The constructor loads at once,
 * and every close starts a new load through the vidoeScenes held by the ATSDKManager singleton.
 * The placement id and a PlayerPrefs-backed UUID are static and shared by all instances. The UUID
 * is regenerated on each load and sent as the placement argument of show, click and close events.
 * GetEcpm and GetAdPlatform parse checkAdStatus JSON to read the ready ad's price and network.
 */
using System;
using System.Collections.Generic;
using AnyThinkAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class vidoeScenes
{
    private AnyThinkAds.Api.ATRewardedVideo rewardedVideo;
    private static ATCallbackListener callbackListener;
    /// <summary>
    /// Static, so every instance and the nested listener read whichever id any instance fetched
    /// last.
    /// </summary>
    private static string mPlacementId_rewardvideo_all;
    public vidoeScenes()
    {
        // Set here and again inside loadVideo, which queries the id on every load.
        mPlacementId_rewardvideo_all = (string)ATSDKManager._getAdId.GetRewardId();
        loadVideo();
    }
    
    /// <summary>
    /// Returns 0 when checkAdStatus gives blank JSON, JSON without adInfo, or adInfo that
    /// ATCallbackInfo fails to read. Otherwise it returns the cached ad's adsource_price.
    /// </summary>
    public static double GetEcpm()
    {
        double ecpm = 0;
        String json = AnyThinkAds.Api.ATRewardedVideo.Instance.checkAdStatus(mPlacementId_rewardvideo_all);

        UnityEngine.Debug.Log("Ecpm---获取到的cpm string---" + json);

        if (string.IsNullOrWhiteSpace(json))
        {
            return ecpm;
        }

        // The parse sits outside the try, so malformed JSON throws to the caller instead of
        // yielding 0.
        AnyThinkAds.ThirdParty.LitJson.JsonData jsonData = AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToObject(json);
        if (!jsonData.ContainsKey("adInfo"))
        {
            return ecpm;
        }
        
        try
        {
            ATCallbackInfo callbackInfo = new ATCallbackInfo(jsonData["adInfo"].ToString());
            UnityEngine.Debug.Log("Ecpm---adsource_id--------" + callbackInfo.adsource_price.ToString());
            ecpm = callbackInfo.adsource_price;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("GetEcpmError-----------" + e);
        }
        
        return ecpm;  
    }

    private long ConvertDateTimeToLong(DateTime time)
    {
        // The epoch is converted to local time so that subtracting a local DateTime.Now gives Unix
        // seconds. The long cast drops any fraction.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970 , 1 , 1));

        long timeLong = (long)(time - startTime).TotalSeconds; // 相除后为秒
        return timeLong;
    }

    string CreateUUID()
    {
        // Concatenates device id, seconds and a random number from 0 to 999 with no separator,
        // since Random.Range with ints excludes the upper bound. Example: device abc, 100 seconds
        // and 42 give abc10042.
        return Tool.GetAppDevice_id() + ConvertDateTimeToLong(DateTime.Now) + UnityEngine.Random.Range(0 , 1000);
    }

    /// <summary>
    /// Persisted in PlayerPrefs, so the last generated id outlives restarts. The listener sends it
    /// with show, click and close events.
    /// </summary>
    static string uuid
    {
        get
        {
            return PlayerPrefs.GetString("UUID" , "");
        }
        set
        {
            PlayerPrefs.SetString("UUID" , value);
        }
    }
    public void loadVideo()
    {
        mPlacementId_rewardvideo_all = (string)ATSDKManager._getAdId.GetRewardId();
        Debug.Log("Developer init video....placementId:" + mPlacementId_rewardvideo_all);
        // Each load registers a fresh listener, and a new listener starts with isGetRew false.
        AnyThinkAds.Api.ATRewardedVideo.Instance.setListener(new ATCallbackListener());
        // The UUID must be written before the extra-data call, because that call receives it as
        // its argument.
        uuid = CreateUUID();
        Debug.Log("获取到的UUID" + uuid);
       
        string extra_data = ATSDKManager._adEvent.RewardLoadGetEXTRA_DATAEvent(uuid);
        Dictionary<string, string> localInfo = new Dictionary<string, string>();
        UnityEngine.Debug.Log("USER_EXTRA_DATA---"+extra_data);
        if (!string.IsNullOrEmpty(extra_data))
        {
            localInfo.Add("UserExtraData",extra_data);   
        }
        
        // Prefers Token and falls back to TempToken. UserId is added even when both are null or
        // empty.
        string userid = !string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token) ? UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token : UnityDoDesSingle<GameDataManager>.Get.GameDataModel.TempToken;
        // Logs only whether a user id exists, never the id itself.
        Debug.Log("SetUserId----"+ (string.IsNullOrEmpty(userid) ? "" : "***"));
        localInfo.Add("UserId" , userid);
        // The request event is reported before loadVideoAd is called.
        ATSDKManager._adEvent.RewardRequestEvent(mPlacementId_rewardvideo_all);
        AnyThinkAds.Api.ATRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardvideo_all, localInfo);
    }

    private static string showingScenario = "f5e71c46d1a28f";
    /// <summary>
    /// One-shot hook. The next load success or failure runs it and then clears it.
    /// </summary>
    public static Action initAction = null;
    public static DateTime kaiTime = DateTime.MinValue;
    /// <summary>
    /// 展示激励视频窗口
    /// </summary>
    public bool showVideo()
    {
        Debug.Log("Developer show video....");

        // When no ad is ready, a new load starts and false is returned at once. The caller must
        // try again later; this method does not wait for the load.
        if (!this.isReady())
        {
            loadVideo();
            return false;
        }
        AnyThinkAds.Api.ATRewardedVideo.Instance.showAd(mPlacementId_rewardvideo_all);
        return true;
    }

    /// <summary>
    /// 该广告条位或广告位是否已经预加载，且还在有效期内，即在报告 load 成功且未过期或未展示就判断为 ready
    /// </summary>
    /// <returns></returns>
    public bool isReady()
    {
        // Readiness comes only from hasAdReady. The checkAdStatus result is just logged.
        bool bl = AnyThinkAds.Api.ATRewardedVideo.Instance.hasAdReady(mPlacementId_rewardvideo_all);
        UnityEngine.Debug.Log("Developer isReady video...."+ bl.ToString());
        string json = AnyThinkAds.Api.ATRewardedVideo.Instance.checkAdStatus(mPlacementId_rewardvideo_all);
        UnityEngine.Debug.Log("Developer checkAdStatus video...." + json);
        return bl;
    }

    /// <summary>
    /// Checks an arbitrary id without the status logging. GetAdPlatform uses it.
    /// </summary>
    public bool isReady(string id)
    {
        bool bl = AnyThinkAds.Api.ATRewardedVideo.Instance.hasAdReady(id);
        UnityEngine.Debug.Log("Developer isReady video...."+ bl.ToString());
        return bl;
    }

    private class ATCallbackListener : AnyThinkAds.Api.ATRewardedVideoListener
    {
        /// <summary>
        /// Set by either the play end or onReward, read when the ad closes, then reset. Finishing
        /// playback alone therefore counts as rewarded.
        /// </summary>
        private bool isGetRew = false;
        public void onRewardedVideoAdLoaded(string placementId)
        {
            UnityEngine.Debug.Log("Developer onRewardedVideoAdLoaded------");
            string json = AnyThinkAds.Api.ATRewardedVideo.Instance.checkAdStatus(mPlacementId_rewardvideo_all);
            UnityEngine.Debug.Log("checkAdStatus--------------" + json);
            UnityEngine.Debug.Log("checkAdStatus----------TopOnId----" + placementId);
            ATSDKManager._adEvent.RewardLoadSucceedEvent(placementId);
            // The reward eCPM is cast to int, which truncates: 12.9 becomes 12.
            UserAdData.SetFirst_ecpm((int)(UnityDoDesSingle<AdManager>.Get.GetRewardEcpm()));
            // Success and failure both run and clear initAction, so it fires at most once per
            // assignment.
            initAction?.Invoke();
            initAction = null;
        }

        public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
        {
            UnityEngine.Debug.Log("Developer onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
            ATSDKManager._adEvent.RewardLoadErrorEvent(placementId);
            initAction?.Invoke();
            initAction = null;
        }


        public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
        {
            UnityEngine.Debug.Log("Developer onRewardedVideoAdPlayStart------->" + AnyThinkAds.ThirdParty.MiniJSON.Json.Serialize(callbackInfo.toDictionary()));
            // Passes the uuid rather than placementId, with callbackInfo as infos[0], which the X1
            // handler requires.
            ATSDKManager._adEvent.RewardShowEvent(uuid, callbackInfo);
        }

        public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
        {
            UnityEngine.Debug.Log("Developer onRewardedVideoAdPlayEnd------->" + AnyThinkAds.ThirdParty.MiniJSON.Json.Serialize(callbackInfo.toDictionary()));
            isGetRew = true;
        }

        /// <summary>
        /// A play failure is only logged. Nothing reloads here, so isGetRew keeps its value until
        /// the close.
        /// </summary>
        public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
        {
            UnityEngine.Debug.Log("Developer onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);
        }

        public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
        {
            UnityEngine.Debug.Log("Developer onRewardedVideoAdPlayClosed------isReward:" + isReward.ToString() + "->" + AnyThinkAds.ThirdParty.MiniJSON.Json.Serialize(callbackInfo.toDictionary()));
            // The tooltip depends on the local flag. The SDK's isReward argument is only logged.
            if (!isGetRew)
            {
                Tooltip.ShowTooltip("跳过视频广告，无法获取奖励！");
            }
            ATSDKManager._adEvent.RewardClosedEvent(isGetRew, uuid, callbackInfo);
            // Reloads through the ATSDKManager singleton's vidoeScenes, whatever instance
            // registered this listener.
            UnityDoDesSingle<ATSDKManager>.Get.vidoeScenes.loadVideo();
            isGetRew = false;
        }

        public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            UnityEngine.Debug.Log("Developer onRewardVideoAdPlayClicked------->" + AnyThinkAds.ThirdParty.MiniJSON.Json.Serialize(callbackInfo.toDictionary()));
            ATSDKManager._adEvent.RewardClickEvent(uuid, callbackInfo);
        }

        public void onReward(string placementId, ATCallbackInfo callbackInfo)
        {
            UnityEngine.Debug.Log("Developer onReward------->" + AnyThinkAds.ThirdParty.MiniJSON.Json.Serialize(callbackInfo.toDictionary()));
            isGetRew = true;
        }
    }

    public AdPlatform GetRewardvideoPlatform()
    {
        return GetAdPlatform(mPlacementId_rewardvideo_all);
    }

    AdPlatform GetAdPlatform(string id)
    {
        // Returns AdPlatform.Null when no ad is ready or the status has no adInfo. Otherwise
        // ATSDKManager.GetAdType maps network_firm_id to a platform.
        if (!isReady(id))
        {
            return AdPlatform.Null;
        }
        String json = AnyThinkAds.Api.ATRewardedVideo.Instance.checkAdStatus(id);
        UnityEngine.Debug.Log("间隔--- checkAdStatus...." + json);
        // Unlike in GetEcpm, nothing catches errors here, so a failure while parsing or reading
        // adInfo throws to the caller.
        var jsonData = AnyThinkAds.ThirdParty.LitJson.JsonMapper.ToObject(json);
        if (!jsonData.ContainsKey("adInfo"))
        {
            return AdPlatform.Null;
        }
        ATCallbackInfo callbackInfo = new ATCallbackInfo(jsonData["adInfo"].ToString());
        UnityEngine.Debug.Log("间隔--- ....network_firm_id------" + callbackInfo.network_firm_id.ToString());
        return ATSDKManager.GetAdType(callbackInfo.network_firm_id);
    }
}
