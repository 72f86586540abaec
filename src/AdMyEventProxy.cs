/*
 * Forwards ad lifecycle callbacks to two reporting channels by overriding AdGMEventProxy hooks for
 * rewarded, interstitial, banner, full-screen and feed ads. Request and load-success hooks only
 * pass the format's TDEventAdEnum value to TDAdEventManager. Show and click hooks first read the
 * ATCallbackInfo from infos[0] and send a view or click record through the HttpTool singleton,
 * then call TDAdEventManager. Close hooks run the base implementation before reporting completion.
 * The ad classes reach these hooks through ATSDKManager._adEvent, mostly from their SDK listeners,
 * so the reports follow the order in which the SDK fires its callbacks.
 */
using LitJson;
using UnityEngine;

public class AdMyEventProxy:AdGMEventProxy
{

    /// <summary>
    /// Builds the extra-data string for a rewarded load as one JSON object holding the transaction
    /// id from infos[0], the app version and four UserAdData fields. infos[0] is cast to string, so
    /// a first argument of another type throws InvalidCastException, and an empty infos throws
    /// IndexOutOfRangeException.
    /// </summary>
    public override string RewardLoadGetEXTRA_DATAEvent(params object[] infos)
    {
        string customStr =new JsonData
        {
            ["trans_uuid"] = (string)infos[0],
            ["appver"] = Application.version,
            ["aid"] = UserAdData.aid,
            ["group"] = UserAdData.group,
            ["promotion"] = UserAdData.promotion,
            ["wechat_binded"] = UserAdData.wechat_binded
        }.ToJson();
        return customStr;
    }
    public override void RewardRequestEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用激励视频请求事件。
        TDAdEventManager.Request(TDEventAdEnum.report_rewardad);
    }

    public override void RewardLoadSucceedEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用激励视频加载成功事件。
        TDAdEventManager.LoadSucceed(TDEventAdEnum.report_rewardad);
    }

    /// <summary>
    /// Rewarded load failure is the only load-error hook this class overrides, and it passes true
    /// as the second argument to LoadError.
    /// </summary>
    public override void RewardLoadErrorEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用激励视频加载失败事件。
        TDAdEventManager.LoadError(TDEventAdEnum.report_rewardad, true);
    }

    public override void RewardShowEvent(string placementId, params object[] infos)
    {
        // Show and click hooks expect infos[0] to be the ATCallbackInfo that the SDK listener
        // passed on. The as cast gives null for anything else, and the field reads on the next
        // line then throw NullReferenceException.
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),展示事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(placementId, "view", 1, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用激励视频展示事件。
        TDAdEventManager.Show(TDEventAdEnum.report_rewardad, true);
    }

    public override void RewardClickEvent(string placementId, params object[] infos)
    {
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),点击事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(placementId, "click", 1, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用激励视频点击事件。
        TDAdEventManager.Click(TDEventAdEnum.report_rewardad, false);
    }


    public override void RewardClosedEvent(bool IsGet, string placementId, params object[] infos)
    {
        // The base close handling runs before the completion report. IsGet goes only to the base,
        // so Complete is called whether or not the reward was granted.
        base.RewardClosedEvent(IsGet, placementId, infos);
        //超全tokinId 调用激励视频完成事件。
        TDAdEventManager.Complete(TDEventAdEnum.report_rewardad, true);
    }

    public override void InterstitialRequestEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用插屏请求事件。
        TDAdEventManager.Request(TDEventAdEnum.report_interstitial);
    }
    public override void InterstitialLoadEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用插屏加载成功事件。
        TDAdEventManager.LoadSucceed(TDEventAdEnum.report_interstitial);
    }
    public override void InterstitialShowEvent(string placementId, params object[] infos)
    {
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),展示事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(cInfo.id, "view", 4, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用插屏展示事件。
        TDAdEventManager.Show(TDEventAdEnum.report_interstitial, true);
    }
    public override void InterstitialClickEvent(string placementId, params object[] infos)
    {
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),点击事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(cInfo.id, "click", 4, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用插屏点击事件。
        TDAdEventManager.Click(TDEventAdEnum.report_interstitial, true);
    }
    public override void InterstitialCloseEvent(string placementId, params object[] infos)
    {
        // The base close handling runs first and completion second, the same order as the rewarded
        // close.
        base.InterstitialCloseEvent(placementId, infos);
        //超全tokinId 调用插屏完成事件。
        TDAdEventManager.Complete(TDEventAdEnum.report_interstitial, true);
    }


    public override void BannerRequestEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用Banner请求事件。
        TDAdEventManager.Request(TDEventAdEnum.report_bannerad);
    }
    public override void BannerLoadEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用Banner加载成功事件。 
        TDAdEventManager.LoadSucceed(TDEventAdEnum.report_bannerad);
    }
    public override void BannerShowEvent(string placementId, params object[] infos)
    {
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),展示事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(cInfo.id, "view", 2, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用Banner展示事件。
        TDAdEventManager.Show(TDEventAdEnum.report_bannerad, false);
    }
    public override void BannerClickEvent(string placementId, params object[] infos)
    {
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),点击事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(cInfo.id, "click", 2, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用Banner点击事件。
        TDAdEventManager.Click(TDEventAdEnum.report_bannerad, false);
    }
    

    public override void FullRequestEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用全屏视频请求事件。
        TDAdEventManager.Request(TDEventAdEnum.full_report_rewardad);
    }
    public override void FullLoadEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用全屏视频加载成功事件。
        TDAdEventManager.LoadSucceed(TDEventAdEnum.full_report_rewardad);
    }
    public override void FullShowEvent(string placementId, params object[] infos)
    {
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),展示事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(cInfo.id, "view", 5, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用全屏视频展示事件。
        TDAdEventManager.Show(TDEventAdEnum.full_report_rewardad, true);
    }
    public override void FullClickEvent(string placementId, params object[] infos)
    {
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),点击事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(cInfo.id, "click", 5, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用全屏视频点击事件。
        TDAdEventManager.Click(TDEventAdEnum.full_report_rewardad,false);
    }
    public override void FullCloseEvent(string placementId,params object[] infos)
    {
        // fullScene's listener starts the next load before it calls this hook, so the new request
        // report comes before this completion report.
        base.FullCloseEvent(placementId, infos);
        //超全tokinId 调用全屏视频完成事件。
        TDAdEventManager.Complete(TDEventAdEnum.full_report_rewardad, true);
    }


    public override void FeeRequestEvent(string placementId,params object[] infos)
    {
        //超全tokinId 调用信息流片请求事件。
        TDAdEventManager.Request(TDEventAdEnum.report_flowad);
    }
    public override void FeeLoadEvent(string placementId, params object[] infos)
    {
        //超全tokinId 调用信息流片加载成功事件。
        TDAdEventManager.LoadSucceed(TDEventAdEnum.report_flowad);
    }
    public override void FeeShowEvent(string placementId, params object[] infos)
    {
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),展示事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(cInfo.id, "view", 6, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用信息流片展示事件。
        TDAdEventManager.Show(TDEventAdEnum.report_flowad, false);
    }
    public override void FeeClickEvent(string placementId,params object[] infos)
    {
        AnyThinkAds.Api.ATCallbackInfo cInfo = infos[0] as AnyThinkAds.Api.ATCallbackInfo;
        //自研tokenId上报(新增),点击事件上报
        UnityDoDesSingle<HttpTool>.Get.AdEvent(cInfo.id, "click", 6, cInfo.network_firm_id.ToString(), cInfo.network_placement_id.ToString(), float.Parse(cInfo.adsource_price.ToString()));
        //超全tokinId 调用信息流片点击事件。
        TDAdEventManager.Click(TDEventAdEnum.report_flowad, false);
    }

 
}
