/// <summary>
/// 获取广告位id
/// </summary>
public interface IGetAdId
{
    object GetAppId();
    object GetRewardId();
    object GetBannerId();
    object GetFullId();
    object GetFeeId();
    object GetInterstitialId();
}
