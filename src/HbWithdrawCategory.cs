/*
 * Drives a withdraw screen: a row of SelectAwardToggle children maps one-to-one onto a list of
 * WithdrawWayConfig entries, the balance is read through a callback and shown in coins and yuan,
 * and a button runs a chain of checks before sending a WeChat pay request. Selecting a toggle
 * calls Refresh, which stores the chosen config in wayConfig. The button handler, IsCanWithdraw
 * and PayCode all read that field. Subclasses hook in through RefResidueNum, RefreshTooltipView,
 * IsCanWithdraw and PayFinsh. Init must be called after construction to label the toggles and make
 * the first selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class HbWithdrawCategory
{
    /// <summary>
    /// Read on every access of Money, so the balance is never cached here.
    /// </summary>
    public Func<float> GetMoey;
    public Text numText;

    public List<WithdrawWayConfig> withdrawWayConfigs ;
    public SelectAwardToggle[] Toggles;
    private Transform SelectAwardToggleParent;
    private Func<HttpControl> wayPost;
    private Action PayAction;

    private float Money
    {
        get { return GetMoey(); }
    }
    /// <summary>
    /// Wiring each toggle's refreshAction here means every later toggle change, including those
    /// Init makes, updates wayConfig.
    /// </summary>
    public HbWithdrawCategory( Text numText, List<WithdrawWayConfig> withdrawWayConfigs,Transform SelectAwardToggleParent,Button WithdrawButton,Func<float> GetMoey,Func<HttpControl> wayPost,Action PayAction = null)
    {
        this.numText = numText;
        this.withdrawWayConfigs = withdrawWayConfigs;
        this.SelectAwardToggleParent = SelectAwardToggleParent;
        WithdrawButton.onClick.AddListener(Withdraw);
        this.GetMoey = GetMoey;
        this.wayPost = wayPost;
        this.PayAction = PayAction;
        Toggles = SelectAwardToggleParent.GetComponentsInChildren<SelectAwardToggle>();
        Toggles.ToList().ForEach(x => x.refreshAction = Refresh);
    }

    public void Init()
    {
        RefreshText();
       
        for (int i = 0; i < Toggles.Length; i++)
        {
            // Labels each toggle with its config amount times 0.01, so 30 becomes "0.3元";
            // withdrawWayConfigs needs at least as many entries as there are toggles.
            Toggles[i].RefUI((withdrawWayConfigs[i].canWithdrawWayMoney*0.01)+"元");
        }

        RefResidueNum();

    }

    protected virtual void RefResidueNum()
    {
        // Switching off before on makes the on change always fire onValueChanged, so Refresh(0)
        // runs even if the first toggle was already on.
        Toggles[0].SetToggle(false);
        Toggles[0].SetToggle(true);
        wayConfig = withdrawWayConfigs[0];
        
    }

    void RefreshText()
    {

        // Converts coins to yuan at 10000 to 1 and floors to two decimals: 12345 gives 1.2345,
        // then floor(123.45)/100 = 1.23, shown as "12345=1.23元".
        float js = ((float) (Money* 0.0001));
        float numJs = Mathf.Floor(js * 100) / 100;
        float bse = numJs * 1000 / 1000;
        float num = float.Parse(bse.ToString());
        numText.text = string.Format("{0}<size=30>={1}元</size>", Money, num);
    }

    protected  void Refresh(int index)
    {
        wayConfig = withdrawWayConfigs[index];
        RefreshTooltipView(index);
    }

    protected virtual void RefreshTooltipView(int index)
    {
    }

    protected virtual bool IsCanWithdraw()
    {
        // Compares the balance times 0.01 with the config amount, so an amount of 30 needs a
        // balance of at least 3000.
        if (Money*0.01 >= wayConfig.canWithdrawWayMoney)
        {
            return true;
        }
        else
        {
            Tooltip.ShowTooltip("余额不足");
            return false;
        }
    }

    private void Withdraw()
    {
        // Checks run in this order and each stops the withdrawal with its own message: the feature
        // flag, a selected amount, the virtual balance check, then a non-null wayPost.
        if (!X1Config.IsWithdraw)
        {
            Tooltip.ShowTooltip("功能暂未开启");
            return;
        }

        if (wayConfig == null)
        {
            
            Tooltip.ShowTooltip("请选中提现金额");
            
            return;
        }

      
        Debug.Log("点击提现了"+wayConfig.canWithdrawWayMoney);
        if (!IsCanWithdraw())
        {
            return;
        }

        if (wayPost == null)
        {
            return;
        }
        DefPay();

    }

    private void DefPay()
    {
        // Sends the selected config id and the HttpControl built by wayPost; PayCode handles the
        // reply asynchronously.
        UnityDoDesSingle<HttpTool>.Get.WXPay(wayConfig.id,
                                             wayPost?.Invoke(), PayCode);
    }
    protected WithdrawWayConfig wayConfig;
    private void PayCode(JsonData data)
    {
       
        // On the success code the balance text is refreshed, the amount may be reported through
        // X1Tool, and PayFinsh runs before the success message. Three other codes open
        // RewardLookPanel with the server message, and any other code shows that message as a
        // tooltip.
        switch (data["code"].ToString())
        {
            case "200000":
                RefreshText();

                if (UnityDoDesSingle<ATSDKManager>.Get.TopOnOptimize_SW)
                {
                    X1Tool.Withdraw(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token,
                                                 wayConfig.canWithdrawWayMoney * 0.01f);
                }
                PayFinsh();
                Tooltip.ShowTooltip("提现成功");
                break;
            case "200019":
            case "200018":
            case "200031":
                UnityDoDesSingle<UIManager>.Get.OpenUI<RewardLookPanel>(new RewardLookPanelData()
                {
                    des = data["msg"].ToString()
                });
                break;
            default:
                Tooltip.ShowTooltip(data["msg"].ToString());
                break;
        }
    }

    /// <summary>
    /// Empty hook run after a successful withdrawal; OrderHbWithdrawCategory overrides it to
    /// advance the order level.
    /// </summary>
    protected virtual void PayFinsh()
    {
      
    }
}
