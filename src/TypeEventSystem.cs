using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 类型事件系统
/// 用法: 1.键是类型,值是事件
///     2.每个唯一的类型都有唯一的事件
///     3.接收一个参数
/// 缺点: 同个类型只需要监听一次,否则会重复触发
/// </summary>
public partial class TypeEventSystem
{
    /// <summary>
    /// 注册
    /// </summary>
    public static void Register(Type type, Action<object> onReceive)
    {
        IRegisterations iRe = null;
        if (mTypeEvent.mTypeEventDict.TryGetValue(type, out iRe))
        {
            // 如果这个类型之前有key,那么就找出iRe执行,获得全局事件
            iRe.OnReceiveObjects += onReceive; //如果有内容值,那么就对它增加监听
        }
        else
        {
            IRegisterations re = (IRegisterations)Activator.CreateInstance(typeof(Registerations<>).MakeGenericType(type));//没有值就新建一个空的，为了给他赋值
            re.OnReceiveObjects += onReceive; //找到空的就开始赋值
            mTypeEvent.mTypeEventDict.Add(type, re); //一开始只需要赋值一次,否则会冗余多份
        }
    }
    /// <summary>
    /// 泛型写法
    /// </summary>
    public static void Register<T>(Action<T> onReceive)
    {
        var type = typeof(T);
        IRegisterations iRe = null;
        if (mTypeEvent.mTypeEventDict.TryGetValue(type, out iRe))
        {
            //iRe不为空就为这个类型中添加事件监听
            (iRe as Registerations<T>).OnReceives += onReceive;
        }
        else
        {
            //为空就为这个类型加一个
            Registerations<T> re = new Registerations<T>();//没有值就新建一个空的，为了给他赋值
            re.OnReceives += onReceive; //找到空的就开始赋值
            mTypeEvent.mTypeEventDict.Add(type, re); //一开始只需要赋值一次,否则会冗余多份
        }
    }

    /// <summary>
    /// 泛型注册项
    /// </summary>
    private class Registerations<T> : IRegisterations
    {
        public Action<T> OnReceives = (obj) => { };
        public Action<object> OnReceiveObjects { get; set; } = (obj) => { };
        public void Send(object e)
        {
            // A payload of another type reaches only the handlers registered by Type.
            if (e == null || e is T) OnReceives((T)e);
            OnReceiveObjects(e);
        }
        public void Dispose()
        {
            OnReceives = null;
            OnReceiveObjects = null;
        }
    }
    /// <summary>
    /// 注销
    /// </summary>
    public static void UnRegisterEvent<T>(Action<T> onReceive)
    {
        var type = typeof(T);
        IRegisterations iRe = null;
        if (mTypeEvent.mTypeEventDict.TryGetValue(type, out iRe))
        {
            (iRe as Registerations<T>).OnReceives -= onReceive;
        }
    }
    /// <summary>
    /// 注销 (Register(Type, ...) 的监听)
    /// </summary>
    public static void UnRegisterEvent(Type type, Action<object> onReceive)
    {
        IRegisterations iRe = null;
        if (mTypeEvent.mTypeEventDict.TryGetValue(type, out iRe))
        {
            iRe.OnReceiveObjects -= onReceive;
        }
    }

    /// <summary>
    /// 触发事件
    /// </summary>
    public static void SendEvent(Type type, object e)
    {
        IRegisterations iRe = null;
        if (mTypeEvent.mTypeEventDict.TryGetValue(type, out iRe))
        {
            // 如果这个类型之前有key,那么就找出iRe执行
           iRe.Send(e); 
        }
    }
    /// <summary>
    /// 泛型触发器
    /// </summary>
    public static void SendEvent<T>() where T : new()
    {
        var type = typeof(T);
        IRegisterations iRe = null;
        if (mTypeEvent.mTypeEventDict.TryGetValue(type, out iRe))
        {
            (iRe as Registerations<T>).Send(new T());
        }
    }
    /// <summary>
    /// 泛型触发器
    /// </summary>
    public static void SendEvent<T>(T e) where T : new()
    {
        var type = typeof(T);
        IRegisterations iRe = null;
        if (mTypeEvent.mTypeEventDict.TryGetValue(type, out iRe))
        {
            (iRe as Registerations<T>).Send(e);
        }
    }

    /// <summary>
    /// 销毁所有事件
    /// </summary>
    public static void Clear()
    {
        //为了避免panel没有被释放掉
        foreach (var item in mTypeEvent.mTypeEventDict)
        {
            item.Value.Dispose();
        }
        //清理管理类
        mTypeEvent.mTypeEventDict.Clear();
    }
    private static TypeEventSystem mTypeEvent = new TypeEventSystem();

   
    private Dictionary<Type, IRegisterations> mTypeEventDict = new Dictionary<Type, IRegisterations>();
}

/// <summary>
/// 字符RTEXT变化事件
/// </summary>
public class TypeEvents
{
    public class LevelTextRefreshBindEvent : TextBindEvent
    {
        public LevelTextRefreshBindEvent(int levelnum)
        {
            text = string.Format("第{0}关",levelnum);
        }
    }
}
/// <summary>
/// 飘字窗口
/// </summary>
public class Tooltip
{
    static Transform canvas;
    public static void ShowTooltip(string content)
    {
        if(canvas==null)
        {
            canvas = GameObject.FindObjectOfType<CanvasScaler>().transform;
        }
        var go = Resources.Load<GameObject>("Tooltip");
        go = GameObject.Instantiate(go, canvas);
        go.GetComponentInChildren<Text>().text = content;
        var seq= DOTween.Sequence();
        seq.Insert(1, go.transform.DOLocalMoveY(go.transform.localPosition.y + 100, 0.5f));
        seq.Append(go.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() => { UnityEngine.Object.Destroy(go); }));
       
    }

}
