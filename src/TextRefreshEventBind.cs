/*
 * Mirrors a TextBindEvent's text onto this object's Text component. The event type is chosen by
 * name in the inspector, registered with TypeEventSystem on Awake and unregistered on destroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 事件
/// </summary>
public abstract class TextBindEvent : CanBindEvent
{
    public string text;
}

/// <summary>
/// 绑定类型，用于刷新文字显示
/// </summary>
public class TextRefreshEventBind : MonoBehaviour
{
    [TypePopupDrawer(typeof(TextBindEvent), "绑定事件")]
    public string eventType;

    private Text num_text;

    private void Awake()
    {
        num_text = GetComponent<Text>();
        // eventType holds a type name that Type.GetType resolves at runtime.
        TypeEventSystem.Register(Type.GetType(eventType), new Action<object>(Refresh));
    }

    private void OnDestroy()
    {
        TypeEventSystem.UnRegisterEvent(Type.GetType(eventType), new Action<object>(Refresh));
    }

    private void Refresh(object bindEvent)
    {
        TextBindEvent textEvent = bindEvent as TextBindEvent;
        // Payloads that are not TextBindEvent are ignored.
        if (textEvent != null)
        {
            num_text.text = textEvent.text;
        }
    }
}
