/*
 * Reports ad show and click events to the X1Tool bridge. The caller passes an ATCallbackInfo as
 * infos[0], and the network placement id, network firm id, ad unit id and price are read from it.
 * A show sends two reports, AdShow and then TopOnAdShow with the ad source price. A click sends
 * only AdClick. Each ad format uses its own fixed type string. Full-screen show and click reuse
 * the interstitial handlers, and events not overridden here fall through to AdGMEventProxy.
 */
using AnyThinkAds.Api;
using UnityEngine;

public class ATSDKAdX1EventProxy : AdGMEventProxy
{
    /// <summary>
    /// Contributes no extra data. The composite proxy never consults this handler for that value.
    /// </summary>
    public override string RewardLoadGetEXTRA_DATAEvent(params object[] infos)
    {
        return "";
    }

    public override void RewardShowEvent(string placementId, params object[] infos)
    {
        // Precondition: infos[0] must be an ATCallbackInfo. An empty infos throws
        // IndexOutOfRangeException, and any other type makes the as-cast null, so the field reads
        // below throw NullReferenceException.
        var info = infos[0] as ATCallbackInfo;
        X1Tool.AdShow(info.network_placement_id, info.network_firm_id, "REWARD_VIDEO");
        // TopOnAdShow takes the firm id first. adunit_id goes into its placementId parameter and
        // network_placement_id into its mAdId parameter.
        X1Tool.TopOnAdShow(info.network_firm_id, "REWARD_VIDEO", info.adunit_id, info.network_placement_id, info.adsource_price);
        Debug.Log("发送了 新的平台的展示消息"+info.network_placement_id);
        
    }

    public override void RewardClickEvent(string placementId, params object[] infos)
    {
        var info = infos[0] as ATCallbackInfo;
        X1Tool.AdClick(info.network_placement_id, info.network_firm_id, "REWARD_VIDEO");
        Debug.Log("发送了 新的平台的点击消息"+info.network_placement_id);
    }

    /// <summary>
    /// Empty body, so closing a rewarded video sends nothing to X1Tool.
    /// </summary>
    public override void RewardClosedEvent(bool IsGet, string placementId, params object[] infos)
    {
    }

    /// <summary>
    /// Same show pattern as the rewarded video, differing only in the INTERSTITIAL type string.
    /// </summary>
    public override void InterstitialShowEvent(string placementId, params object[] infos)
    {
        var info = infos[0] as ATCallbackInfo;
        X1Tool.AdShow(info.network_placement_id, info.network_firm_id, "INTERSTITIAL");
        X1Tool.TopOnAdShow(info.network_firm_id, "INTERSTITIAL", info.adunit_id, info.network_placement_id, info.adsource_price);
        Debug.Log("发送了 新的平台的展示消息"+info.network_placement_id);
    }

    public override void InterstitialClickEvent(string placementId, params object[] infos)
    {
        var info = infos[0] as ATCallbackInfo;
        X1Tool.AdClick(info.network_placement_id, info.network_firm_id, "INTERSTITIAL");
        Debug.Log("发送了 新的平台的点击消息"+info.network_placement_id);
    }

    public override void BannerShowEvent(string placementId, params object[] infos)
    {
        var info = infos[0] as ATCallbackInfo;
        X1Tool.AdShow(info.network_placement_id, info.network_firm_id, "BANNER");
        X1Tool.TopOnAdShow(info.network_firm_id, "BANNER", info.adunit_id, info.network_placement_id, info.adsource_price);
        Debug.Log("发送了 新的平台的展示消息"+info.network_placement_id);
    }

    public override void BannerClickEvent(string placementId, params object[] infos)
    {
        var info = infos[0] as ATCallbackInfo;
        X1Tool.AdClick(info.network_placement_id, info.network_firm_id, "BANNER");
        Debug.Log("发送了 新的平台的点击消息"+info.network_placement_id);
    }

    public override void FullShowEvent(string placementId, params object[] infos)
    {
        // Full-screen ads are reported through the interstitial path, so X1Tool sees them as
        // INTERSTITIAL with no type of their own.
        InterstitialShowEvent(placementId, infos);
    }

    public override void FullClickEvent(string placementId, params object[] infos)
    {
        InterstitialClickEvent(placementId, infos);
    }

    public override void FeeShowEvent(string placementId, params object[] infos)
    {
        var info = infos[0] as ATCallbackInfo;
        // Feed ads use the FEED type in both the AdShow and TopOnAdShow reports.
        X1Tool.AdShow(info.network_placement_id, info.network_firm_id, "FEED");
       
        Debug.Log("adunit_id -------"+info.adunit_id);
        X1Tool.TopOnAdShow(info.network_firm_id, "FEED", info.adunit_id, info.network_placement_id, info.adsource_price);
        Debug.Log("发送了 新的平台的展示消息"+info.network_placement_id);
    }

    public override void FeeClickEvent(string placementId, params object[] infos)
    {
        var info = infos[0] as ATCallbackInfo;
        X1Tool.AdClick(info.network_placement_id, info.network_firm_id, "FEED");
        Debug.Log("发送了 新的平台的点击消息"+info.network_placement_id);
    }
}
