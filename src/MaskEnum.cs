/// <summary>
/// 挖洞的类型
/// </summary>
public enum MaskEnum
{
    Rect,
    Circle,
    Tooltip,//只提示 不挖洞
}
