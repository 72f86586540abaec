/// <summary>
/// 事件注册项
/// </summary>
public interface IRegisterations
{
    void Dispose();
}
