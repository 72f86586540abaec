using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tooltip组件
/// </summary>
public class GuidanceTooltipItem : MonoBehaviour
{
    /// <summary>
    /// GuidanceItem的Id
    /// </summary>
    public int CorrespondenceId = -1;
}
