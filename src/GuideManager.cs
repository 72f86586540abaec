using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按 GuideInfoCollect 的编号一步步走的引导: 当前一步放进遮罩, 下一步为它的 nextId
/// </summary>
public class GuideManager : UnityDoDesSingle<GuideManager>
{
    /// <summary>
    /// 遮罩 (引导的那一步放到它下面)
    /// </summary>
    public Transform mask;

    private Dictionary<int, GuideInfoCollect> guideInfos = new Dictionary<int, GuideInfoCollect>();
    private GuideInfoCollect curr;

    /// <summary>
    /// 是否正在引导
    /// </summary>
    public bool IBeStart { get { return curr != null; } }

    /// <summary>
    /// 收集场景里 (包括未激活的) 所有引导步骤
    /// </summary>
    public void FindGuideInfo()
    {
        guideInfos.Clear();
        foreach (GuideInfoCollect info in FindObjectsOfType<GuideInfoCollect>(true))
        {
            guideInfos[info.Guideid] = info;
        }
    }

    /// <summary>
    /// 从编号 id 的步骤开始引导; 没有这一步则引导结束
    /// </summary>
    public void StartGuideOver(int id)
    {
        if (curr != null && mask != null)
        {
            curr.SetOut();
        }
        guideInfos.TryGetValue(id, out curr);
        if (curr != null && mask != null)
        {
            curr.SetToMask(mask);
        }
    }

    /// <summary>
    /// 进入下一步
    /// </summary>
    public void NextGuideOver()
    {
        if (curr != null)
        {
            StartGuideOver(curr.nextId);
        }
    }
}
