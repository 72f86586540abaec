/*
 * Init hides the MutiRect and gathers the GuidanceTooltipItem children into a table keyed by
 * CorrespondenceId, hiding each one. GetComponentsInChildren skips inactive children, and a
 * duplicate CorrespondenceId makes Add throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaskPanel : BaseUI
{
    public Dictionary<int, GuidanceTooltipItem> GuidanceTooltipItems = new Dictionary<int, GuidanceTooltipItem>();
    public MutiRect MutiRect;
    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();
        MutiRect.gameObject.SetActive(false);
        var array = transform.GetComponentsInChildren<GuidanceTooltipItem>();
        foreach (var item in array)
        {
            item.gameObject.SetActive(false);
            GuidanceTooltipItems.Add(item.CorrespondenceId, item);
        }
    }
}
