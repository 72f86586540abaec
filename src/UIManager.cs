using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIManager : UnityDoDesSingle<UIManager>
{
    /// <summary>
    /// Prefabs load from Resources/UIPrefab/&lt;class name&gt;, so each prefab must be named
    /// exactly as its BaseUI subclass.
    /// </summary>
    public const string UIPrefabPath = "UIPrefab/";

    /// <summary>
    /// UIRoot预制体
    /// </summary>
    public UIRoot uIRoot;

    /// <summary>
    /// 存储当前打开过的UI
    /// </summary>
    private Dictionary<Type, BaseUI> ExistUI = new Dictionary<Type, BaseUI>();

    /// <summary>
    /// 存画布下打开的UI
    /// </summary>
    private Stack<BaseUI> Stack = new Stack<BaseUI>();

    private void Awake()
    {
        // One UIRoot must exist when this singleton wakes; it is looked up only here.
        uIRoot = FindObjectOfType<UIRoot>();
    }

    /// <summary>
    /// 打开一个UI
    /// </summary>
    /// <typeparam name="T">UI类型</typeparam>
    /// <returns>返回对应UI脚本</returns>
    public T OpenUI<T>(BaseUIData data = null) where T : BaseUI
    {
        // One panel per type. Reopening reuses the cached instance and pushes it again, so the
        // stack can hold it more than once.
        Type type = typeof(T);
        //1. 判断当前UI是不是打开的
        //存在直接打开
        if (ExistUI.TryGetValue(type, out BaseUI baseUI))
        {
            //打开UI
            OpenUI(baseUI, data);
            return baseUI as T;
        }
        else
        {
            //创建UI
            //2. 加载预制体 创建UI挂载到UIRoot上
            GameObject UIObj = Instantiate(Resources.Load<GameObject>(UIPrefabPath + type.Name));
            // The prefab root must carry the BaseUI component.
            T BaseUI = UIObj.GetComponent<BaseUI>() as T;
            // Parenting comes before Init, and Init runs only once, before the first Open.
            uIRoot.AddUI(UIObj, BaseUI.UILevel);

            //添加到字典里
            ExistUI.Add(type, BaseUI);
            //3. 对UI进行初始化
            BaseUI.Init();


            //打开UI
            OpenUI(BaseUI, data);
            return BaseUI;
        }
    }

    /// <summary>
    /// 隐藏一个UI
    /// </summary>
    /// <typeparam name="T">UI类型</typeparam>
    public void HideUI<T>() where T : BaseUI
    {
        Type type = typeof(T);
        //UI已经存在
        if (ExistUI.TryGetValue(type, out BaseUI bseUI))
        {
            //隐藏UI
            HideUI(bseUI);
        }
        else
        {
            Debug.LogWarning(type.Name + " --- 此UI还未被打开过 ");
        }
    }

    /// <summary>
    /// 删除一个UI
    /// </summary>
    /// <typeparam name="T">UI类型</typeparam>
    public void ClearUI<T>() where T : BaseUI
    {
        Type type = typeof(T);
        //UI已经存在
        if (ExistUI.TryGetValue(type, out BaseUI bseUI))
        {
            //删除UI
            ClearUI(bseUI);
        }
        else
        {
            Debug.LogWarning(type.Name + " --- 此UI还未被打开过 ");
        }
    }

    /// <summary>
    /// Hides the most recently opened panel. An empty stack does nothing.
    /// </summary>
    public void HideStackLastUI()
    {
        if (Stack.Count <= 0) return;
        Stack.Pop().Hide();
    }


    /// <summary>
    /// 返回一个UI实例
    /// </summary>
    /// <typeparam name="T">UI类型</typeparam>
    public T GetPanel<T>() where T : BaseUI
    {
        Type type = typeof(T);
        //UI已经存在
        if (ExistUI.TryGetValue(type, out BaseUI bseUI))
        {
            return bseUI as T;
        }
        else
        {
            Debug.LogWarning(type.Name + " --- 此UI还未被打开过 ");
            // For an unopened type, the panel is created, initialised, opened and hidden, so its
            // Init and Open run once.
            var tempObj = OpenUI<T>();
            HideUI<T>();

            return tempObj;
        }
    }


    private void OpenUI(BaseUI ui, BaseUIData data = null)
    {
        ui.Open(data);
        Stack.Push(ui);
    }

    /// <summary>
    /// 隐藏UI，无法再打开 操作的是UI集合栈里的UI
    /// </summary>
    private void HideUI(BaseUI ui)
    {
        ui.Hide();
        // Every entry of the panel leaves the stack, wherever it stands, and the rest keep order.
        Stack = new Stack<BaseUI>(Stack.Where(s => s != ui).Reverse());
    }

    /// <summary>
    /// 删除UI，无法再打开 操作的是UI集合栈里的UI
    /// </summary>
    private void ClearUI(BaseUI ui)
    {
        ui.Clear();
        // The match is by GameObject name, wherever the entry stands; the rest keep order.
        Stack = new Stack<BaseUI>(Stack.Where(s => s.name != ui.name).Reverse());
    }
}
