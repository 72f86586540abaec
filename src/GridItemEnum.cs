/// <summary>
/// 格子里的物品
/// </summary>
public enum GridItemEnum
{
    Null = 0,
    Rolden = 1,//金色能量
    Green = 2,//绿色能量
    Redpacket = 3,//惊喜红包
}
