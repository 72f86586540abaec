/*
 * A red-packet award dialog driven by HbAwardPanelData. Open picks a header sprite and an ad from
 * the award kind, then binds three buttons. Get adds hbNum and reports it through HttpTool,
 * give-up only closes, and multiply plays a reward ad before adding hbNum times multiple plus the
 * ad's gold. Each button hides the panel and calls GetAction. On the KUAISHOU fee platform, all
 * three refuse presses until FeeIntervalPanel.KuaishouDel has passed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class HbAwardPanelData : BaseUIData
{

    public HbAwardEnum AwardEnum;

    public int hbNum;

    public Action GetAction;

    public int feeEnum;

    /// <summary>
    /// A value of 1 means no multiply offer; any other value enables the multiply and give-up
    /// buttons.
    /// </summary>
    public int multiple=1;


}

public class HbAwardPanel : BaseUI
{
    public Sprite[] AwardEnumSprites;

    public Text hb_text;


    public Button get_button;


    public Button duobei_button;

    [FormerlySerializedAs("zhijeiGet_button")] public Button fangqiGet_button;


    public Image tianJiangGo;



    HbAwardPanelData mydata;


    bool IsKUAISHOU = false;

    public override string UIPrefabName
    {
        get;

    }

    public override string UIDescribe
    {
        get;
    }

    public override void Init()
    {
        base.Init();

    }


    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

        mydata = data as HbAwardPanelData;

    
        UnityDoDesSingle<AdManager>.Get.SetOnHome(false);

        // AwardEnum's integer value indexes AwardEnumSprites, so the array order must follow the
        // enum.
        tianJiangGo.sprite = AwardEnumSprites[(int)mydata.AwardEnum];
        tianJiangGo.SetNativeSize();


        // Reset on every open. Only on KUAISHOU is it set, and DelayedUtility clears it after
        // FeeIntervalPanel.KuaishouDel.
        IsKUAISHOU = false;
        if(UnityDoDesSingle<AdManager>.Get.GetFeePlatform()== AdPlatform.KUAISHOU)
        {
            IsKUAISHOU = true;

            UnityDoDesSingle<DelayedUtility>.Get.DelayedFunc(()=> 
            {
                IsKUAISHOU = false;

            }, FeeIntervalPanel.KuaishouDel);
        }

        switch (mydata.AwardEnum)
        {
            case HbAwardEnum.award:
                UnityDoDesSingle<AdManager>.Get.ShowFeedAd(mydata.feeEnum);
                break;
            case HbAwardEnum.tianjiang:
                UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd(true,false,true);
                break;
            case HbAwardEnum.qipao:
                UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd(true, false, false);
                break;
        }

        // With multiple 3, multiply shows at once and give-up after 2 seconds; with multiple 1,
        // only get is usable.
        duobei_button.gameObject.SetActive(!(mydata.multiple == 1));
        fangqiGet_button.gameObject.SetActive(false);

        if (mydata.multiple!=1)
        {
            StartCoroutine(Tool.DelayedOpenGo(fangqiGet_button.gameObject, 2f));
        }
        


        hb_text.text = mydata.hbNum.ToString();
        // Listeners are cleared because each open rebinds them to the new mydata.
        get_button.onClick.RemoveAllListeners();
        fangqiGet_button.onClick.RemoveAllListeners();
        duobei_button.onClick.RemoveAllListeners();
       
        get_button.onClick.AddListener(() =>
        {
            if (IsKUAISHOU)
            {
                Tooltip.ShowTooltip("当前操作过于频繁， 请稍后后再试。");
                return;
            }

            UnityDoDesSingle<GameDataManager>.Get.AddHb(mydata.hbNum, false);
            // The amount is added locally and also sent through HttpTool before the panel closes.
            UnityDoDesSingle<HttpTool>.Get.AddPacket(mydata.hbNum);

            UnityDoDesSingle<UIManager>.Get.HideUI<HbAwardPanel>();

            mydata.GetAction?.Invoke();
         

        });

        fangqiGet_button.onClick.AddListener(()=> 
        {
            if (IsKUAISHOU)
            {
                Tooltip.ShowTooltip("当前操作过于频繁， 请稍后后再试。");
                return;
            }

            UnityDoDesSingle<UIManager>.Get.HideUI<HbAwardPanel>();


            mydata.GetAction?.Invoke();
           
        });

        duobei_button.onClick.AddListener(() =>
        {
            if (IsKUAISHOU)
            {
                Tooltip.ShowTooltip("当前操作过于频繁， 请稍后后再试。");
                return;
            }


            UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hbNum,fakeAward) =>
            {
                // Adds the multiplied amount, so hbNum 100 and multiple 3 add 300; the hbNum
                // passed to this callback is not used here.
                UnityDoDesSingle<GameDataManager>.Get.AddHb(mydata.hbNum * mydata.multiple, true);
                UnityDoDesSingle<GameDataManager>.Get.AddGlod(fakeAward);


                UnityDoDesSingle<UIManager>.Get.HideUI<HbAwardPanel>();
           
                mydata.GetAction?.Invoke();


            }, true, "def");
        });
    }


    public override void Hide()
    {
        base.Hide();

        UnityDoDesSingle<AdManager>.Get.StopInterstitialAdDelayedCoroutine();
        UnityDoDesSingle<AdManager>.Get.DisFeedAd();

        // Only the award kind, which showed a feed ad on open, is followed by the home
        // interstitial.
        if (mydata.AwardEnum==HbAwardEnum.award)
        {
            UnityDoDesSingle<AdManager>.Get.ShowHomeInterstitialAd();
        }

     
    }

}
