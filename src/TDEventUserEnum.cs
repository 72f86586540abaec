/// <summary>
/// TD广告统计 用户类型 (名字即事件名)
/// </summary>
public enum TDEventUserEnum
{
    new_user,
    old_user,
}
