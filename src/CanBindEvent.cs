/// <summary>
/// 可绑定的事件基类
/// </summary>
public abstract class CanBindEvent
{
}
