/*
 * When the current interstitial platform is Kuaishou, opening the panel sets IsKUAISHOU.
 * DelayedUtility clears it after KuaishouDel (3 by default), so subclasses can block clicks in the
 * meantime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 禁止插屏点击
/// </summary>
public abstract class FeeIntervalPanel : BaseUI
{ 
    protected bool IsKUAISHOU;
    /// <summary>
    /// 快手插屏点击间隔
    /// </summary>
    public static int KuaishouDel = 3;    
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

        //是否是快手插屏
        IsKUAISHOU = false;
        if (AdManager.Get.GetFeePlatform() == AdPlatform.KUAISHOU)
        {
            Debug.Log("是快手插屏不能点击了");
            IsKUAISHOU = true;
            DelayedUtility.Get.DelayedFunc(() => IsKUAISHOU = false, KuaishouDel);
        }
    }
}
