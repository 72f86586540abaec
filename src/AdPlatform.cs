/// <summary>
/// 广告平台 (由 network_firm_id 转换)
/// </summary>
public enum AdPlatform
{
    Null,
    MTG,
    YLH,
    CSJ,
    BQT,
    KUAISHOU,
    SIGMOB,
    GROMORE,
}
