using UnityEngine;

/// <summary>
/// 游戏主核心基类
/// </summary>
public abstract class CoreBase : MonoBehaviour
{

    /// <summary>
    /// Empty, so subclasses can override it and still call base.
    /// </summary>
    protected virtual void Awake()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public abstract void Init();

    /// <summary>
    /// 开始游戏
    /// </summary>
    public abstract void StartPlay();

    /// <summary>
    /// 重置游戏
    /// </summary>
    public virtual void ResetPlay() { }

    /// <summary>
    /// Every game core must implement Init, StartPlay and NextLevel. ResetPlay is optional.
    /// </summary>
    public abstract void NextLevel();
}
