/// <summary>
/// 广告事件 infos[0] 一般为 ATCallbackInfo
/// </summary>
public interface IAdEvent
{
    string RewardLoadGetEXTRA_DATAEvent(params object[] infos);
    void RewardRequestEvent(string placementId, params object[] infos);
    void RewardLoadSucceedEvent(string placementId, params object[] infos);
    void RewardLoadErrorEvent(string placementId, params object[] infos);
    void RewardShowEvent(string placementId, params object[] infos);
    void RewardClickEvent(string placementId, params object[] infos);
    void RewardClosedEvent(bool IsGet, string placementId, params object[] infos);

    void InterstitialRequestEvent(string placementId, params object[] infos);
    void InterstitialLoadEvent(string placementId, params object[] infos);
    void InterstitialShowEvent(string placementId, params object[] infos);
    void InterstitialClickEvent(string placementId, params object[] infos);
    void InterstitialCloseEvent(string placementId, params object[] infos);

    void BannerRequestEvent(string placementId, params object[] infos);
    void BannerLoadEvent(string placementId, params object[] infos);
    void BannerShowEvent(string placementId, params object[] infos);
    void BannerClickEvent(string placementId, params object[] infos);

    void FullRequestEvent(string placementId, params object[] infos);
    void FullLoadEvent(string placementId, params object[] infos);
    void FullShowEvent(string placementId, params object[] infos);
    void FullClickEvent(string placementId, params object[] infos);
    void FullCloseEvent(string placementId, params object[] infos);

    void FeeRequestEvent(string placementId, params object[] infos);
    void FeeLoadEvent(string placementId, params object[] infos);
    void FeeShowEvent(string placementId, params object[] infos);
    void FeeClickEvent(string placementId, params object[] infos);
}
