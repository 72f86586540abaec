/*
 * Gives IAdEvent a base that concrete ad event proxies derive from, since the class is abstract.
 * Only the three close handlers do work. A reward close grants the reward through the AdManager
 * singleton and stores the eCPM as the first eCPM. The fullscreen and interstitial closes call
 * AdManager's matching close functions. Every request, load, show and click hook is an empty
 * virtual method, so a subclass overrides just the SDK callbacks it needs.
 */
using AnyThinkAds.Api;
using UnityEngine;

public abstract class AdGMEventProxy : IAdEvent
{
    /// <summary>
    /// When IsGet is true, infos[0] must be an ATCallbackInfo, or the cast throws. isBeReawrd is
    /// reset whether or not a reward was granted.
    /// </summary>
    public virtual void RewardClosedEvent(bool IsGet, string placementId, params object[] infos)
    {
        if (IsGet)
        {
            ATCallbackInfo dic1 = (ATCallbackInfo)infos[0];
            
            // The reward key is the network placement id followed by this placement id, so "n1"
            // and "p1" give "n1p1". The price is parsed from its string form and then truncated,
            // so 12.9 becomes 12.
            UnityDoDesSingle<AdManager>.Get.GetReward(dic1.network_placement_id + placementId, dic1.network_firm_id, "def", (int)float.Parse(dic1.adsource_price.ToString()), dic1.network_placement_id.ToString());
            // The stored first eCPM uses the same truncated price as the reward call.
            UserAdData.SetFirst_ecpm((int)float.Parse(dic1.adsource_price.ToString()));
        }
        UnityDoDesSingle<AdManager>.Get.isBeReawrd = false;
    }
    public virtual void FullCloseEvent(string placementId, params object[] infos)
    {
        UnityDoDesSingle<AdManager>.Get.CloseFullScreenAdFunc(); 
    }
    public virtual void InterstitialCloseEvent(string placementId, params object[] infos)
    {
        UnityDoDesSingle<AdManager>.Get.CloseInterstitialAdFunc();
    }

    public virtual void InterstitialRequestEvent(string placementId, params object[] infos)
    {

    }

    public virtual void InterstitialLoadEvent(string placementId, params object[] infos)
    {

    }

    /// <summary>
    /// Lets a subclass attach extra data to a reward load; the base version adds nothing.
    /// </summary>
    public virtual string RewardLoadGetEXTRA_DATAEvent(params object[] infos)
    {
        return "";
    }

    public virtual void RewardRequestEvent(string placementId, params object[] infos)
    {

    }

    public virtual void RewardLoadSucceedEvent(string placementId, params object[] infos)
    {

    }

    public virtual void RewardLoadErrorEvent(string placementId, params object[] infos)
    {

    }

    public virtual void RewardShowEvent(string placementId, params object[] infos)
    {

    }

    public virtual void RewardClickEvent(string placementId, params object[] infos)
    {

    }

    public virtual void InterstitialShowEvent(string placementId, params object[] infos)
    {

    }

    public virtual void InterstitialClickEvent(string placementId, params object[] infos)
    {

    }

    public virtual void BannerRequestEvent(string placementId, params object[] infos)
    {

    }

    public virtual void BannerLoadEvent(string placementId, params object[] infos)
    {

    }

    public virtual void BannerShowEvent(string placementId, params object[] infos)
    {

    }

    public virtual void BannerClickEvent(string placementId, params object[] infos)
    {

    }

    public virtual void FullRequestEvent(string placementId, params object[] infos)
    {

    }

    public virtual void FullLoadEvent(string placementId, params object[] infos)
    {

    }

    public virtual void FullShowEvent(string placementId, params object[] infos)
    {

    }

    public virtual void FullClickEvent(string placementId, params object[] infos)
    {

    }
    public virtual void FeeRequestEvent(string placementId, params object[] infos) { }

    public virtual void FeeLoadEvent(string placementId, params object[] infos) { }

    public virtual void FeeShowEvent(string placementId, params object[] infos) { }

    public virtual void FeeClickEvent(string placementId, params object[] infos) { }

}
