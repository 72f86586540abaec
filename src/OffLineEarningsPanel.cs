/*
 * Shows the offline gold earned and grants it either as is or tripled after a rewarded ad, then
 * hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class OffLineEarningsPanel : BaseUI
{
    public Button threeGet;
    public Button get;
    public Text goldText;
    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        var uidata = data as OffLineEarningsData;
        goldText.text = uidata.gold.ToString();
        // Listeners are added on every Open and removed in Hide, so they never pile up across
        // openings.
        threeGet.onClick.AddListener(() =>
        {
            StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.OfflineGoldVideo);
            AdManager.Get.ShowRewardAd((hbNum, fakeAward) =>
            {
                // The triple is granted only in the ad's reward callback: 120 offline gold becomes
                // 360.
                GameDataManager.Get.AddGlod(uidata.gold * 3);
                UIManager.Get.HideUI<OffLineEarningsPanel>();
            });
        });
        get.onClick.AddListener(() =>
        {
            GameDataManager.Get.AddGlod(uidata.gold);
            UIManager.Get.HideUI<OffLineEarningsPanel>();
        });
    }
    public override void Hide()
    {
        base.Hide();
        threeGet.onClick.RemoveAllListeners();
        get.onClick.RemoveAllListeners();
    }
}
