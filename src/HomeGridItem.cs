/*
 * Home grid cell that reports collection to the parent GatherCore by its sibling index and then
 * empties itself. A Redpacket opens the surprise panel and leaves the report to that panel's
 * buttons. Green and Rolden sell through OrderControl, open the reward panel and count a "play"
 * task.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class HomeGridItem : GridItem
{
    public Button get_button;

    public override void Init(GridItemEnum bindGridItemEnum)
    {
        base.Init(bindGridItemEnum);
     

        // Init runs again on every rebind, so old listeners are removed first; otherwise one click
        // would fire GetAward several times.
        get_button.onClick.RemoveAllListeners();
        get_button.onClick.AddListener(() =>
        {
            GetAward();
        });
    }


    public async override System.Threading.Tasks.Task GetAward()
    {
        base.GetAward();
        if (this.bindGridItemEnum == GridItemEnum.Null)
        {
            return;
        }
        if (this.bindGridItemEnum == GridItemEnum.Redpacket)
        {
            UnityDoDesSingle<UIManager>.Get.OpenUI<HbNewAwardPanel>(new HbNewAwardPanelData()
            {
                GetAction = () =>
                {
                    // The sibling index is used as the cell's position in gridItemEnums. This
                    // holds while cells are direct children of the grid parent, in order.
                    GetComponentInParent<GatherCore>().Get(this.transform.GetSiblingIndex());
                    Init(GridItemEnum.Null);
                },
                BackAction = () =>
                {
                    GetComponentInParent<GatherCore>().Get(this.transform.GetSiblingIndex());
                    Init(GridItemEnum.Null);
                    UnityDoDesSingle<AdManager>.Get.ShowHomeInterstitialAd();
                },
                HbNewAwardPaneEnum = HbNewAwardPaneEnum.Surprise
            });
        }
        else
        {
            // Green sells as 1 and Rolden as 2.
            OrderControl.Get.Sell(this.bindGridItemEnum == GridItemEnum.Green ? 1 : 2);
            UnityDoDesSingle<GuidanceManager>.Get.NextGuid();
            UnityDoDesSingle<UIManager>.Get.OpenUI<GetGratherPanel>(new GetGratherPanelData() { GridItemEnum = this.bindGridItemEnum });
            //进入到格子
            GetComponentInParent<GatherCore>().Get(this.transform.GetSiblingIndex());
            Init(GridItemEnum.Null);
            UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs() { sign = "play", amount = 1 });
        }
    }
}
