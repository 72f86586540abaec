/// <summary>
/// TD广告统计 行为 (名字即事件名)
/// </summary>
public enum TDEventBehaviorEnum
{
    start_request,
    load,
    show,
    click,
    complete,
    uncomplete,
}
