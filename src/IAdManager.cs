/// <summary>
/// 广告后端
/// </summary>
public interface IAdManager
{
    void LoadAllAd();
    AdPlatform GetFeePlatform();
    void ShowSplash();
    void ShowReward();
    bool IsReadyInterstitial();
    void ShowInterstitialAd();
    bool ShowBanner(int showenum = 0);
    bool ShowFee(int showEnum = 0);
    void CloseFeed();
    void CloseBanner();
    double GetRewardEcpm();
}
