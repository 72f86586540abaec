/*
 * Specializes the withdraw screen for order tiers: each config id is a tier, and
 * OrderControl.OrderConfigModel.OrderGrade is the tier currently open. It limits withdrawals to
 * that tier, marks lower tiers as used and selects the current tier's toggle. It also shows a
 * tooltip and a progress slider for the chosen tier. After a successful payout, PayFinsh raises
 * the order level and refreshes the toggles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OrderHbWithdrawCategory : HbWithdrawCategory
{
    private Text tooltipText;
    private Slider Slider;
    /// <summary>
    /// Slider and tooltipText are set after the base constructor, so Init, which can reach
    /// RefreshTooltipView, must only be called once construction finishes.
    /// </summary>
    public OrderHbWithdrawCategory(Text tooltipText, Slider Slider, Text numText, List<WithdrawWayConfig> withdrawWayConfigs, Transform SelectAwardToggleParent, Button WithdrawButton, Func<float> GetMoey, Func<HttpControl> wayPost, Action PayAction = null) : base(numText, withdrawWayConfigs, SelectAwardToggleParent, WithdrawButton, GetMoey, wayPost, PayAction)
    {
        this.tooltipText = tooltipText;
        this.Slider = Slider;
    }

    /// <summary>
    /// The base balance check runs first. A config id equal to OrderGrade then passes only if the
    /// order is finished and the grade is below MaxOrderLevel. A higher id needs the previous tier
    /// first, and a lower id has already been withdrawn.
    /// </summary>
    protected override bool IsCanWithdraw()
    {
        if (base.IsCanWithdraw())
        {
           
            if (wayConfig.id == OrderControl.OrderConfigModel.OrderGrade)
            {
                if (OrderControl.CheckOrderIsFinsh())
                {
                    if(OrderControl.OrderConfigModel.OrderGrade>=OrderDataConfig.MaxOrderLevel)
                    {
                        Tooltip.ShowTooltip("已到今日可提现上限，请明日再试");
                        return false;
                    }
                    else
                    {
                        
                        return true;
                    }
                    
                }
                else
                {
                    Tooltip.ShowTooltip("订单未完成！");
                    return false;
                }
            }
            else
            {
                if(wayConfig.id> OrderControl.OrderConfigModel.OrderGrade)
                {
                    Tooltip.ShowTooltip("请先完成上一档提现！");
                }
                else
                {
                    Tooltip.ShowTooltip("本订单已经提现过了！");
                }
                return false;
            }
        }
        return false;
    }

    protected override void PayFinsh()
    {
        OrderControl.Get.AddOrderLevel();
        RefResidueNum();
    }

    protected override  void RefResidueNum()
    {
        for (int i = 0; i < Toggles.Length; i++)
        {
            // Tiers below the current grade get 0, which hides the badge and disables the toggle.
            Toggles[i].RefResidueNum(withdrawWayConfigs[i].id < OrderControl.OrderConfigModel.OrderGrade ? 0 : 1);
        }

        // OrderGrade is used as a 1-based index. The off-then-on switch fires Refresh, which is
        // the only way this override sets wayConfig.
        Toggles[OrderControl.OrderConfigModel.OrderGrade-1].SetToggle(false);
        Toggles[OrderControl.OrderConfigModel.OrderGrade - 1].SetToggle(true);
        if (!OrderDataConfig.IsDB())
        {
            for (int i = 0; i < Toggles.Length; i++)
            {
                // Outside the IsDB case only the last three toggles stay visible (with 5 toggles,
                // indices 2, 3 and 4), and the first of those is selected.
                Toggles[i].gameObject.SetActive(Toggles.Length - 1 - i < 3);
            }
            Toggles[Toggles.Length-3].SetToggle(false);
            Toggles[Toggles.Length - 3].SetToggle(true);

            return;
        }
        for (int i = 0; i < Toggles.Length; i++)
        {
            Toggles[i].gameObject.SetActive(true);
        }
    }

    protected override void RefreshTooltipView(int index)
    {
        Slider.gameObject.SetActive(false);
        if (index == withdrawWayConfigs.Count - 1)
        {
            tooltipText.text = "无任何可提现条件，金额满100元即可提现。";
        }
        else
        {
            if (index == OrderControl.OrderConfigModel.OrderGrade - 1)
            {
                 
                int need = 0;
                int allNum = 0;
                
                allNum = OrderControl.GetCurrOrderNeedAllNum();
                tooltipText.text = OrderControl.GetTooltipStr(out need,false);
                Slider.gameObject.SetActive(true);
                Slider.maxValue = allNum;
                Debug.Log(need);
                // The slider shows progress as the total minus what is still needed, so 10 total
                // and 3 needed gives 7.
                Slider.value = allNum - need;
            }
            else
            {
                tooltipText.text = string.Format("提现条件：完成{0}级订单", withdrawWayConfigs[index].id);
            }
        }
    }
}
