/// <summary>
/// 信息流的展示位置
/// </summary>
public enum NativeShowEnum
{
    Center,
    CenterLarge,
    CenterFull,
}
