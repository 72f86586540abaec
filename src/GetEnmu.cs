/// <summary>
/// 领取的方式
/// </summary>
public enum GetEnmu
{
    Common,//看视频多倍领取
    Direct,//直接领取
    Ads,//看视频领取
    Confirm,//确认领取
}
