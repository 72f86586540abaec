using UnityEngine;

/// <summary>
/// 引导脚本
/// </summary>
public class GuideInfoCollect : MonoBehaviour
{
    /// <summary>
    /// 当前角色编号
    /// </summary>
    public int Guideid;
    /// <summary>
    /// 下一步编号
    /// </summary>
    public int nextId;
    /// <summary>
    /// 指示图片
    /// </summary>
    public Sprite tootip;
    /// <summary>
    /// 挖洞的类型
    /// </summary>
    public MaskEnum maskEnum;
    /// <summary>
    /// 是否是判断父级以用作判断点击
    /// </summary>
    public bool IsSide;
    //备份父级对象
    Transform parant;
    int SiblingIndex;


    /// <summary>
    /// 将角色镶嵌入遮罩中
    /// </summary>
    /// <param name="mask"></param>
    public void SetToMask(Transform mask)
    {
        // Tooltip-type guides are never moved into the mask, and SetOut skips them too.
        if (maskEnum == MaskEnum.Tooltip)
            return;
        // Saves the parent and sibling slot so that SetOut can put the object back where it was.
        parant = transform.parent;
        SiblingIndex = transform.GetSiblingIndex();
        Vector3 targetPosition = transform.position;
        transform.SetParent(mask, false);
        transform.localPosition = mask.InverseTransformPoint(targetPosition);
        // As the first child, it is drawn beneath the mask's other children.
        transform.SetAsFirstSibling();
    }

    /// <summary>
    /// 将角色从遮罩中脱出
    /// </summary>
    public void SetOut()
    {
        if (maskEnum == MaskEnum.Tooltip)
            return;
        // Must follow SetToMask; otherwise parant is null and the object moves to the scene root.
        transform.parent = parant;
        transform.SetSiblingIndex(SiblingIndex);
    }
}
