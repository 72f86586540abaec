using UnityEngine;
using LitJson;
using UnityEngine.UI;


public class RewardLookPanelData : BaseUIData
{
    public string des;
}

public class RewardLookPanel : BaseUI
{
    public Text des;
    public  UnityEngine.UI.Button _countDownBut;

    public UnityEngine.UI.Button back;
    public override void Init()
    {
        base.Init();
        
        back.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<RewardLookPanel>();
        });
        // The panel closes only inside the ad callback, and AwardPanel then receives hb truncated
        // to int.
        _countDownBut.onClick.AddListener(() =>
        {
            //判断是否广告
            UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hb,fakehb) =>
            {
                UnityDoDesSingle<UIManager>.Get.HideUI<RewardLookPanel>();
                UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                {
                    hbMoney = (int)hb,
                    Gold = fakehb,
                    getEnmu = GetEnmu.Direct
                });
            }, true, "def");
        });
    }


    public override string UIPrefabName { get; }
    public override string UIDescribe { get; }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        // data must be a RewardLookPanelData. A null or other type throws here.
        des.text =  (data as RewardLookPanelData).des;
        
    }
}
