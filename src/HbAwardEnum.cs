/// <summary>
/// 红包奖励的来源
/// </summary>
public enum HbAwardEnum
{
    award,//奖励
    tianjiang,//天降
    qipao,//气泡
}
