/*
 * Parents UI panels under one of three layer transforms and stretches each panel to fill its
 * layer.
 */
using UnityEngine;

/// <summary>
/// UI根节点
/// </summary>
public class UIRoot : MonoBehaviour
{
    /// <summary>
    /// 正常权限，已经是正常场景的权限了，牵扯UI重叠显示
    /// </summary>
    public Transform Default;

    /// <summary>
    /// 权限最高，一般为提示UI使用
    /// </summary>
    public Transform Top;

    /// <summary>
    /// 权限居中
    /// </summary>
    public Transform Middle;

    public Canvas canvas => transform.GetComponent<Canvas>();

    /// <summary>
    /// 给UI对应层级上添加对应UI
    /// </summary>
    /// <param name="ui">UI对象</param>
    /// <param name="uILevel">层级</param>
    public void AddUI(GameObject ui, UILevel uILevel = UILevel.Default)
    {
        // A value outside the three cases leaves the parent unchanged.
        switch (uILevel)
        {
            case UILevel.Default:
                // Passing false keeps the panel's local values, which the lines below then reset.
                ui.transform.SetParent(Default, false);
                break;
            case UILevel.Top:
                ui.transform.SetParent(Top, false);
                break;
            case UILevel.Middle:
                ui.transform.SetParent(Middle, false);
                break;
            default:
                break;
        }
        //设置 RectTransform
        ui.GetComponent<RectTransform>().anchorMax = Vector2.one;
        // Anchors spanning 0 to 1 with zero sizeDelta make the rect exactly fill its parent.
        ui.GetComponent<RectTransform>().anchorMin = Vector2.zero;
        ui.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        // Zeroing the local position cancels any offset the prefab carried.
        ui.transform.localPosition = Vector3.zero;
    }
}
