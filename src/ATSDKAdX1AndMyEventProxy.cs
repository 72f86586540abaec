/// <summary>
/// Fans each ad lifecycle event out to two IAdEvent handlers. The ATSDKAdX1EventProxy instance is
/// called first, then the AdMyEventProxy instance, each with the same placement id and arguments.
/// There are two exceptions: RewardLoadGetEXTRA_DATAEvent takes its return value only from the
/// second handler, and RewardClosedEvent is passed only to the second handler. The calls run one
/// after another with no exception handling, so if the first handler throws, the second never
/// receives that event. Both handlers are created with the composite and live as long as it does.
/// </summary>
public class ATSDKAdX1AndMyEventProxy : IAdEvent
{
    /// <summary>
    /// Created once per composite instance. Every forwarding method except the two exceptions calls
    /// this handler before my.
    /// </summary>
    IAdEvent X1 = new ATSDKAdX1EventProxy();
    /// <summary>
    /// The second target, which receives every event, including the two that bypass X1.
    /// </summary>
    IAdEvent my = new AdMyEventProxy();
   
    /// <summary>
    /// The reward-load extra data comes only from my. The X1 handler's override returns an empty
    /// string, so asking it would add nothing.
    /// </summary>
    public string RewardLoadGetEXTRA_DATAEvent(params object[] infos)
    {
        // Whatever my returns is handed back unchanged. vidoeScenes.loadVideo adds it as
        // UserExtraData only when it is neither null nor empty.
        return my.RewardLoadGetEXTRA_DATAEvent(infos);
    }

    public void RewardRequestEvent(string placementId, params object[] infos)
    {
        // The same infos array is passed straight through to both handlers, because an object[]
        // given to a params object[] parameter is not rewrapped.
        X1.RewardRequestEvent(placementId, infos);
        my.RewardRequestEvent(placementId, infos);
    }

    public void RewardLoadSucceedEvent(string placementId , params object[] infos)
    {
        // ATSDKAdX1EventProxy does not override the load, load-error or request handlers, so for
        // X1 these calls run whatever AdGMEventProxy defines.
        X1.RewardLoadSucceedEvent(placementId, infos);
        my.RewardLoadSucceedEvent(placementId, infos);
    }

    public void RewardLoadErrorEvent(string placementId, params object[] infos)
    {
        X1.RewardLoadErrorEvent(placementId, infos);
        my.RewardLoadErrorEvent(placementId, infos);
    }

    public void RewardShowEvent(string placementId, params object[] infos)
    {
        X1.RewardShowEvent(placementId, infos);
        my.RewardShowEvent(placementId, infos);
    }

    public void RewardClickEvent(string placementId, params object[] infos)
    {
        X1.RewardClickEvent(placementId, infos);
        my.RewardClickEvent(placementId, infos);
    }

    /// <summary>
    /// Only my receives the close event. The X1 handler's RewardClosedEvent override has an empty
    /// body anyway.
    /// </summary>
    public void RewardClosedEvent(bool IsGet, string placementId, params object[] infos)
    {
        my.RewardClosedEvent(IsGet, placementId, infos);
    }

    /// <summary>
    /// For interstitial, banner, full-screen and fee events, the X1 handler acts only on show and
    /// click, reading an ATCallbackInfo from infos[0].
    /// </summary>
    public void InterstitialRequestEvent(string placementId, params object[] infos)
    {
        X1.InterstitialRequestEvent(placementId, infos);
        my.InterstitialRequestEvent(placementId, infos);
    }

    public void InterstitialLoadEvent(string placementId, params object[] infos)
    {
        X1.InterstitialLoadEvent(placementId, infos);
        my.InterstitialLoadEvent(placementId, infos);
    }

    public void InterstitialShowEvent(string placementId, params object[] infos)
    {
        X1.InterstitialShowEvent(placementId, infos);
        my.InterstitialShowEvent(placementId, infos);
    }

    public void InterstitialClickEvent(string placementId, params object[] infos)
    {
        X1.InterstitialClickEvent(placementId, infos);
        my.InterstitialClickEvent(placementId, infos);
    }

    public void InterstitialCloseEvent(string placementId, params object[] infos)
    {
        X1.InterstitialCloseEvent(placementId, infos);
        my.InterstitialCloseEvent(placementId, infos);
    }

    public void BannerRequestEvent(string placementId, params object[] infos)
    {
        X1.BannerRequestEvent(placementId, infos);
        my.BannerRequestEvent(placementId, infos);
    }

    public void BannerLoadEvent(string placementId, params object[] infos)
    {
        X1.BannerLoadEvent(placementId, infos);
        my.BannerLoadEvent(placementId, infos);
    }

    public void BannerShowEvent(string placementId, params object[] infos)
    {
        X1.BannerShowEvent(placementId, infos);
        my.BannerShowEvent(placementId, infos);
    }

    public void BannerClickEvent(string placementId, params object[] infos)
    {
        X1.BannerClickEvent(placementId, infos);
        my.BannerClickEvent(placementId, infos);
    }

    /// <summary>
    /// For X1, FullShowEvent and FullClickEvent are routed to its interstitial handlers, so
    /// full-screen ads reach X1Tool with the INTERSTITIAL type string.
    /// </summary>
    public void FullRequestEvent(string placementId, params object[] infos)
    {
        X1.FullRequestEvent(placementId, infos);
        my.FullRequestEvent(placementId, infos);
    }

    public void FullLoadEvent(string placementId, params object[] infos)
    {
        X1.FullLoadEvent(placementId, infos);
        my.FullLoadEvent(placementId, infos);
    }

    public void FullShowEvent(string placementId, params object[] infos)
    {
        X1.FullShowEvent(placementId, infos);
        my.FullShowEvent(placementId, infos);
    }

    public void FullClickEvent(string placementId, params object[] infos)
    {
        X1.FullClickEvent(placementId, infos);
        my.FullClickEvent(placementId, infos);
    }

    public void FullCloseEvent(string placementId, params object[] infos)
    {
        X1.FullCloseEvent(placementId, infos);
        my.FullCloseEvent(placementId, infos);
    }

    /// <summary>
    /// The X1 handler reports fee show and click under the FEED type string.
    /// </summary>
    public void FeeRequestEvent(string placementId, params object[] infos)
    {
        X1.FeeRequestEvent(placementId, infos);
        my.FeeRequestEvent(placementId, infos);
    }

    public void FeeLoadEvent(string placementId, params object[] infos)
    {
        X1.FeeLoadEvent(placementId, infos);
        my.FeeLoadEvent(placementId, infos);
    }

    public void FeeShowEvent(string placementId, params object[] infos)
    {
        X1.FeeShowEvent(placementId, infos);
        my.FeeShowEvent(placementId, infos);
    }

    public void FeeClickEvent(string placementId, params object[] infos)
    {
        X1.FeeClickEvent(placementId, infos);
        my.FeeClickEvent(placementId, infos);
    }
} 
