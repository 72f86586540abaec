/// <summary>
/// TD广告统计 广告类型 (名字即事件名)
/// </summary>
public enum TDEventAdEnum
{
    report_rewardad,
    full_report_rewardad,
    report_interstitial,
    report_bannerad,
    report_flowad,
}
