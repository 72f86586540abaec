/// <summary>
/// 红包页面的类型
/// </summary>
public enum HbNewAwardPaneEnum
{
    Normal,
    Bubble,
    Surprise,
}
