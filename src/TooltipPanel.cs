/*
 * Message popup that shows the text from a TooltipPanelData and closes when its confirm button is
 * clicked. On the KUAISHOU fee platform, Open sets a flag that makes the button show a tooltip
 * instead of closing, until DelayedUtility clears the flag after FeeIntervalPanel.KuaishouDel.
 * Hide removes the feed ad and stops any delayed interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class TooltipPanel : BaseUI
{
    public Text tooltipText;
    public override string UIPrefabName => "TooltipPanel";
    public override string UIDescribe => "提示弹窗";
    public Button QuerenButton;
    bool IsKUAISHOU;

    public override void Init()
    {
        base.Init();
        QuerenButton.onClick.AddListener(() =>
        {
            if (IsKUAISHOU)
            {
                Tooltip.ShowTooltip("神手速！当前操作没有反应过来，请重新点击。");
                return;
            }
            UnityDoDesSingle<UIManager>.Get.HideUI<TooltipPanel>();
        });
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        IsKUAISHOU = false;
        if (UnityDoDesSingle<AdManager>.Get.GetFeePlatform() == AdPlatform.KUAISHOU)
        {
            IsKUAISHOU = true;
            UnityDoDesSingle<DelayedUtility>.Get.DelayedFunc(() =>
            {
                IsKUAISHOU = false;
            }, FeeIntervalPanel.KuaishouDel);
        }
        UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd(true, false, false);
        // data must be a TooltipPanelData: null or any other type leaves ttData null, and the next
        // line then throws.
        TooltipPanelData ttData = data as TooltipPanelData;
        tooltipText.text = ttData.TooltipStr;
    }

    public override void Hide()
    {
        base.Hide();
        UnityDoDesSingle<AdManager>.Get.DisFeedAd();
        UnityDoDesSingle<AdManager>.Get.StopInterstitialAdDelayedCoroutine();
    }
}
