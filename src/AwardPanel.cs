using System;
using UnityEngine;
using UnityEngine.UI;
using Cat;

public class AwardPanelData : BaseUIData
{
    public int hbMoney;//需要的红包
    public int Tooltip;
    public float Gold;//金币数量
    public Action AdCommonFront;//多倍看视频按钮提示计数
    public Action AdAdsFront;//强制看视频按钮提示计数
    public Action<int, float> GetAction;//领取的实际回调
    public bool isOpenTian;
    public bool isUp;


    public GetEnmu getEnmu = GetEnmu.Common;//领取的方式
  
}



/// <summary>
/// 通用的奖励页面
/// </summary>
public class AwardPanel : BaseUI
{
    public Button back;//直接领取按钮
    public Button getAward;//领取按钮
    public Button minGetAward;//领取按钮
     
    public Text awardNum_text;//奖励数量
    public Text tishiyue_text;//提示余额

    public Text hbNum_text;//金币数量

    public Image awardIcon;//奖励图标
    public Image newawardIcon;//奖励图标
    public Image hbIcon;//金币图标
    public Sprite[] icons;//图标
    public Sprite[] get_but_icon;//领取按钮的
    
    //红包为{norml,,领取按钮}
    public override string UIPrefabName => "AwardPanel";

    public override string UIDescribe => "通用的奖励页面";
    Coroutine coroutine = null;
    public override void Init()
    {
        base.Init();

        back.onClick.AddListener(() => {

            UnityDoDesSingle<UIManager>.Get.HideUI<AwardPanel>();
        });
        kuangPoint = kuang.localPosition;
    }

    private bool adEnum;
    private int isopenFeedIndex = 0;
    private bool isRandOpenAd = false;


    public Transform kuang;//框
    private Vector3 kuangPoint;//框坐标

    private bool  IsKUAISHOU = false;//判断当前是否是快手 有狗屎封禁事件
    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
       
        
        if (data == null)
            return;

        var mydata = data as AwardPanelData;

        IsKUAISHOU = false;
        if (UnityDoDesSingle<AdManager>.Get.GetFeePlatform() == AdPlatform.KUAISHOU)
        {
            Debug.Log("是快手插屏不能点击了");
            IsKUAISHOU = true;
            UnityDoDesSingle<DelayedUtility>.Get.DelayedFunc(() => {
                IsKUAISHOU = false;
            }, FeeIntervalPanel.KuaishouDel);
        }

  

        awardIcon.gameObject.SetActive(true);
        newawardIcon.gameObject.SetActive(false);
        kuang.transform.localPosition = kuangPoint;

        if (mydata.isUp)
        {
            kuang.transform.localPosition = Vector3.zero;
            var delayed=Adup.GetDelayedTime();
            if (delayed != 0)
            {
                coroutine = StartCoroutine(Tool.DelayedAction(() => {
                    if (UnityDoDesSingle<AdManager>.Get.ShowFeedAd(1))
                    {
                        kuang.transform.localPosition = kuangPoint;
                    }
                    coroutine = null;
                }, delayed));
            }
            else
            {
                UnityDoDesSingle<AdManager>.Get.ShowBanner(0);
            }

        }
        else {
            if (!UnityDoDesSingle<GuidanceManager>.Get.StartGuid())
            {
#if UNITY_EDITOR_WIN
#else

                UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd(true);

#endif
            }
        }
    

   

        getAward.onClick.RemoveAllListeners();

        hbIcon.gameObject.SetActive(mydata.Gold > 0);
        hbNum_text.text = mydata.Gold.ToString();

        //红包按钮显示
        awardIcon.gameObject.SetActive(mydata.hbMoney>0);
        if (mydata.hbMoney > 0)
        {
            awardIcon.sprite = icons[1];
            tishiyue_text.gameObject.SetActive(true);
            tishiyue_text.text = $"当前余额：{UnityDoDesSingle<GameDataManager>.Get.HbMoney}元宝≈{Tool.ConvertRMB(UnityDoDesSingle<GameDataManager>.Get.HbMoney)}元";
        }
        else
        {
            awardIcon.sprite = icons[2];
            tishiyue_text.gameObject.SetActive(false);

        }

        awardIcon.SetNativeSize();

        awardNum_text.text = mydata.hbMoney.ToString();

        if (mydata.Tooltip > 0)
            awardNum_text.text = mydata.Tooltip.ToString();



        switch (mydata.getEnmu)
        {
            case GetEnmu.Direct://直接领取
            case GetEnmu.Confirm:

                getAward.GetComponent<Image>().sprite = get_but_icon[mydata.getEnmu == GetEnmu.Direct ? 1 : 3];

                if (mydata.getEnmu == GetEnmu.Direct)
                {
                    UnityDoDesSingle<GameDataManager>.Get.AddGlod(mydata.Gold);
                    UnityDoDesSingle<GameDataManager>.Get.AddHb(mydata.hbMoney);
                }

                back.gameObject.SetActive(false);
                minGetAward.gameObject.SetActive(false);


                getAward.onClick.AddListener(() =>
                {
                    if (IsKUAISHOU)
                    {
                        Tooltip.ShowTooltip("当前操作过于频繁， 请稍后后再试。");
                        return;
                    }
                    UnityDoDesSingle<UIManager>.Get.HideUI<AwardPanel>();

                    if (mydata.Tooltip > 0)
                    {
                        int tooltip = PlayerPrefs.GetInt("提示次数",3);
                        tooltip += mydata.Tooltip;
                        PlayerPrefs.SetInt("提示次数", tooltip);
                    }

                    if (mydata.getEnmu == GetEnmu.Confirm && mydata.isOpenTian)
                    {
                        UnityDoDesSingle<UIManager>.Get.OpenUI<HbAwardPanel>(new HbAwardPanelData()
                        {
                            AwardEnum = HbAwardEnum.tianjiang,
                            GetAction = ()=> {
                                mydata.GetAction?.Invoke(mydata.hbMoney, mydata.Gold);
                                UnityDoDesSingle<AdManager>.Get.ShowHomeInterstitialAd();


                            },
                            hbNum = (int)GameManager.TianjiangHbAward.Range()
                        });
                        

                    }
                    else {
                        mydata.GetAction?.Invoke(mydata.hbMoney, mydata.Gold);
                    }
                    UnityDoDesSingle<GuidanceManager>.Get.NextGuid();
                    UnityDoDesSingle<GuidanceManager>.Get.StartGuid();

                });
                break;

            case GetEnmu.Ads:
                getAward.GetComponent<Image>().sprite = get_but_icon[2];
                minGetAward.gameObject.SetActive(false);

                getAward.onClick.AddListener(() =>
                {
                    if (IsKUAISHOU)
                    {
                        Tooltip.ShowTooltip("当前操作过于频繁， 请稍后后再试。");
                        return;
                    }
                    mydata.AdAdsFront?.Invoke();
                    //看视频领取
                    UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hbNum, fakeAward) =>
                    {
                        UnityDoDesSingle<UIManager>.Get.HideUI<AwardPanel>();
                        UnityDoDesSingle<GameDataManager>.Get.AddGlod(fakeAward);
                        UnityDoDesSingle<GameDataManager>.Get.AddHb((int)hbNum);

                        mydata.GetAction?.Invoke((int)hbNum, fakeAward);
                    });
                });
                StartCoroutine(Tool.DelayedOpenGo(back.gameObject, 2));

                back.gameObject.SetActive(false);//单利该广告商是否允许 利润保住的重要方法
                break;

            case GetEnmu.Common:
                getAward.GetComponent<Image>().sprite = get_but_icon[0];
                awardNum_text.text = $"最高可获得3000红包币";

                awardIcon.gameObject.SetActive(false);
                hbIcon.gameObject.SetActive(false);
                newawardIcon.gameObject.SetActive(true);

                minGetAward.onClick.RemoveAllListeners();
                back.gameObject.SetActive(false);
                minGetAward.gameObject.SetActive(true);

                getAward.onClick.AddListener(() =>
                {
                    if (IsKUAISHOU)
                    {
                        Tooltip.ShowTooltip("当前操作过于频繁， 请稍后后再试。");
                        return;
                    }
                    //看视频领取
                    mydata.AdCommonFront?.Invoke();
                    UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hbNum, fakeAward) =>
                    {
                        UnityDoDesSingle<UIManager>.Get.HideUI<AwardPanel>();
                        UnityDoDesSingle<GameDataManager>.Get.AddGlod(fakeAward);

                        UnityDoDesSingle<GameDataManager>.Get.AddHb((int)hbNum);
                        mydata.GetAction?.Invoke((int)hbNum, fakeAward);
                    });



                });

                minGetAward.onClick.AddListener(() =>
                {
                    if (IsKUAISHOU)
                    {
                        Tooltip.ShowTooltip("当前操作过于频繁， 请稍后后再试。");
                        return;
                    }

                    int hb = (int)GameManager.GetCommonGetHb();
                    UnityDoDesSingle<GameDataManager>.Get.AddHb(hb, false);
                    UnityDoDesSingle<HttpTool>.Get.AddPacket((int)hb);
                    UnityDoDesSingle<UIManager>.Get.HideUI<AwardPanel>();
                    mydata.GetAction?.Invoke((int)hb, 0);

                });

                break;


        }

    }




    /// <summary>
    /// 领取倍数
    /// </summary>
    public int multiple = 2;

    public override void Hide()
    {
        base.Hide();
        UnityDoDesSingle<AdManager>.Get.DisFeedAd();
        if (coroutine != null)
            this.StopCoroutine(coroutine);
        coroutine = null;
        UnityDoDesSingle<AdManager>.Get.StopInterstitialAdDelayedCoroutine();
    }
}
