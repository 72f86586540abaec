/// <summary>
/// 事件注册项
/// </summary>
public interface IRegisterations
{
    void Dispose();
    /// <summary>
    /// Handlers added through Register(Type, ...): every event sent for the type reaches them.
    /// </summary>
    System.Action<object> OnReceiveObjects { get; set; }
    /// <summary>
    /// Sends an event given as object (SendEvent(Type, object)).
    /// </summary>
    void Send(object e);
}
