using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI层级
/// </summary>
public enum UILevel
{
    Default,
    Top,
    Middle
}

/// <summary>
/// UI界面需要的数据
/// </summary>
public class BaseUIData
{

}


/// <summary>
/// UI 基类
/// </summary>
public abstract class BaseUI : MonoBehaviour
{
    private ScriptableObject uIConfig;

    /// <summary>
    /// UIPrefab 名字
    /// </summary>
    public abstract string UIPrefabName { get; }
    /// <summary>
    /// UIConfigAsset 名字
    /// </summary>
    protected virtual string UIConfigName { get; }
    /// <summary>
    /// 存储了UI需要的配置
    /// </summary>
    protected ScriptableObject UIConfig
    {
        get
        {

            if (uIConfig == null)
            {
                // Loaded lazily from Resources/Scriptable/<UIConfigName> and cached. A missing
                // asset gives null and is reloaded on the next access.
                uIConfig = Resources.Load<ScriptableObject>("Scriptable/" + UIConfigName);
            }
            return uIConfig;
        }
    }

    public abstract string UIDescribe { get; }

    /// <summary>
    /// Chooses which UIRoot layer the panel is parented under.
    /// </summary>
    public virtual UILevel UILevel => UILevel.Default;
    /// <summary>
    /// UI初始化
    /// </summary>
    public virtual void Init()
    {

    }

    /// <summary>
    /// UI隐藏
    /// </summary>
    public virtual void Hide()
    {
        // Hide keeps the object so it can be opened again. Clear destroys it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// UI打开
    /// </summary>
    public virtual void Open(BaseUIData data = null)
    {
        gameObject.SetActive(true);
    }
    /// <summary>
    /// UI关闭(销毁)
    /// </summary>
    public virtual void Clear()
    {
        Destroy(gameObject);
    }
}
