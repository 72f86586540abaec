using AnyThinkAds.Api;
using UnityEngine;

/// <summary>
/// Banner 回调, 转为 Banner*Event 打点
/// </summary>
public class BannerCallback : ATBannerAdListener
{
    public void onAdLoad(string placementId)
    {
        Debug.Log("Developer callback banner onAdLoad :" + placementId);
        ATSDKManager._adEvent.BannerLoadEvent(placementId);
    }

    public void onAdLoadFail(string placementId, string code, string message)
    {
        Debug.Log("Developer callback banner onAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onAdImpress(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback banner onAdImpress :" + placementId);
        ATSDKManager._adEvent.BannerShowEvent(placementId, callbackInfo);
    }

    public void onAdClick(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback banner onAdClick :" + placementId);
        ATSDKManager._adEvent.BannerClickEvent(placementId, callbackInfo);
    }

    public void onAdAutoRefresh(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback banner onAdAutoRefresh :" + placementId);
    }

    public void onAdAutoRefreshFail(string placementId, string code, string message)
    {
        Debug.Log("Developer callback banner onAdAutoRefreshFail :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onAdClose(string placementId)
    {
        Debug.Log("Developer callback banner onAdClose :" + placementId);
    }

    public void onAdCloseButtonTapped(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback banner onAdCloseButtonTapped :" + placementId);
    }
}
