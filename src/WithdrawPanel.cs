/*
 * Runs the withdrawal screen with two withdrawal categories. One spends the HbMoney balance
 * against the six tiers defined here, and the other spends Gold against a separate tier list.
 * Opening the panel keeps ads out of home mode, pauses background music and the full-screen ad
 * timer, initialises both categories, and shortly afterwards opens a reward panel. Hiding it
 * resumes the timer and shows an interstitial. A payLose popup states how many watched videos a
 * tier needs, based on the tier chosen through Refresh and on whether the player is an old user.
 */
using Controller;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提现界面
/// </summary>
public class WithdrawPanel : BaseUI
{
    /// <summary>
    /// canWithdrawWayMoney is in hundredths of a yuan, since RefreshAdNumView multiplies it by
    /// 0.01: tier 1 shows as 0.3 and tier 6 as 20.
    /// </summary>
    public static List<WithdrawWayConfig> withdrawWayConfigs = new List<WithdrawWayConfig>() {
        new WithdrawWayConfig(){id=1,canWithdrawWayMoney=30},
        new WithdrawWayConfig(){id=2,canWithdrawWayMoney=50},
        new WithdrawWayConfig(){id=3,canWithdrawWayMoney=100},
        new WithdrawWayConfig(){id=4,canWithdrawWayMoney=500},
        new WithdrawWayConfig(){id=5,canWithdrawWayMoney=1000},
        new WithdrawWayConfig(){id=6,canWithdrawWayMoney=2000},
    };

    /// <summary>
    /// Set only by Refresh. IsCanWithdraw and RefreshAdNumView dereference it, so a tier has to be
    /// chosen before either runs.
    /// </summary>
    private WithdrawWayConfig wayConfig;


    public GameObject shou;
    public GameObject payLose;
    bool isone = false;

    public Hint hint;
    public Text Hb_text;
    public Text fakeHb_text;
    public Text Ticket_text;
    public Text butTicket_text;
    public Text tooltop_text;

    public Button extract;
    public Button fakeextract;

    public Button play;
    public Button back;
    public override string UIPrefabName => "WithdrawPanel";
    public override string UIDescribe => "提现界面";
    public Button record;

    public Slider Slider;

    public Transform hbSelectAwardToggleParent;
    public Transform fakeHbSelectAwardToggleParent;

    private bool isRefresh;

    private HbWithdrawCategory hbWithdrawCategory;
    private HbWithdrawCategory HbWithdrawCategory
    {
        get
        {
            // Created on first use. The balance and the pay endpoint are passed as delegates, so
            // the category reads the current HbMoney each time instead of a value captured at
            // construction.
            if (hbWithdrawCategory == null)
            {
                hbWithdrawCategory = new HbWithdrawCategory(Hb_text, withdrawWayConfigs, hbSelectAwardToggleParent, extract, () =>
                {
                    return GameDataManager.Get.HbMoney;
                }, ()=>HttpPostListConfig.WXPay);
            }
            return hbWithdrawCategory;
        }
    }

    private HbWithdrawCategory fakehbWithdrawCategory;
    private HbWithdrawCategory FakeHbWithdrawCategory
    {
        get
        {
            if (fakehbWithdrawCategory == null)
            {
                // Same pattern for the second category, backed by Gold and the fake tier list,
                // with one extra callback that shows a fixed tooltip.
                fakehbWithdrawCategory = new OrderHbWithdrawCategory(tooltop_text, Slider, fakeHb_text, OrderDataConfig.fakeWithdrawWayConfigs, fakeHbSelectAwardToggleParent, fakeextract, () =>
                {
                    return GameDataManager.Get.Gold;
                }, () => HttpPostListConfig.WXFakePay, () => 
                {
                    Tooltip.ShowTooltip("需要收集3999个蛋");
                }
                );
            }
            return fakehbWithdrawCategory;
        }
    }


    /// <summary>
    /// True from the third withdrawal of the day onward.
    /// </summary>
    private bool isWithdrawWay => GameDataManager.Get.GameDataModel.DayWithdrawNum >= 3;

    public override void Init()
    {
        base.Init();
        play.onClick.AddListener(() =>
        {
            GoOnPlay();
        });
        back.onClick.AddListener(() =>
        {
            GoOnPlay();
        });

        // Binds the int overload, so the popup texts update with whatever count HttpTool reports.
        HttpTool.Get.RefreshAdNumView += RefreshAdNumView;

        payLose.transform.Find("back").GetComponent<Button>().onClick.AddListener(() =>
        {
            payLose.SetActive(false);
        });
        payLose.transform.Find("bg/look").GetComponent<CountDownBut>().ClickAction = () =>
        {
            StatisticsManager.Get.SetEventId(StatisticsConfig.EventId.WithdrawVideo);
            // The reward callback ignores both values and only sets isRefresh, which
            // RefreshAdNumView clears again.
            AdManager.Get.ShowRewardAd((hbNum,fakeAward) =>
            {
               isRefresh = true;
            });
        };
        record.onClick.AddListener(() =>
        {
            // The record panel opens only when GameManager.IsHaveWifi reports a connection;
            // otherwise a tooltip is shown.
            if (!GameManager.IsHaveWifi)
            {
                Tooltip.ShowTooltip("网络连接不可用");
                return;
            }
            UIManager.Get.OpenUI<RecordPanel>();
        });
    }

    void Update()
    {
        // Runs every frame while the panel is active, repeating the same home-mode state that Open
        // sets.
        AdManager.Get.SetOnHome(false);
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

        AdManager.Get.SetOnHome(false);

        AudioManager.Get.PauseBg();//暂停背景音乐
        // Paused here and resumed in Hide, so Open and Hide need to stay paired.
        AdManager.Get.PasueFullScenecountDownTimer();

        // Reading the properties creates the categories on the first open; Init then runs on every
        // open.
        HbWithdrawCategory.Init();
        FakeHbWithdrawCategory.Init();

        // Opens the bubble reward panel 0.6 seconds after Open. Both closing it and claiming from
        // it show the banner, which Hide closes again.
        StartCoroutine(Tool.DelayedAction(() =>
        {
            UIManager.Get.OpenUI<HbNewAwardPanel>(new HbNewAwardPanelData()
            {
                HbNewAwardPaneEnum = HbNewAwardPaneEnum.Bubble,
                BackAction = () =>
                {
                    AdManager.Get.ShowBanner();
                },
                GetAction = () =>
                {
                    AdManager.Get.ShowBanner();
                }
            });
        }, 0.6f));

        
    }

    void RefreshHBView()
    {
        Hb_text.text = GameDataManager.Get.HbMoney.ToString();
    }
    void RefreshFakeHBView()
    {
        fakeHb_text.text = GameDataManager.Get.Gold.ToString();
    }

    public void Refresh(int index)
    {
        wayConfig = withdrawWayConfigs[index];
    }


    bool IsCanWithdraw()
    {
        // New users need only GameManager.OneWithdrawNeedAdNum watched ads in total. Old users
        // need the per-tier count looked up by the tier's amount, for example the entry for 50
        // when tier 2 is selected.
        if (!GameDataManager.Get.GameDataModel.IsOldUser)
        {
            return GameDataManager.Get.GameDataModel.AllLookAdSumNum >= GameManager.OneWithdrawNeedAdNum;
        }

        return GameDataManager.Get.GameDataModel.AllLookAdSumNum >= GameManager.WithdrawAdNeedNum[wayConfig.canWithdrawWayMoney]
            || (GameDataManager.Get.GameDataModel.LevelGrade == 6 && !GameDataManager.Get.GameDataModel.IsOldUser);
    }

    void RefreshAdNumView(int num)
    {
        // The text picks the required count by the same new-user or old-user rule as
        // IsCanWithdraw. Choosing tier 3 (100) shows the amount as 1 yuan.
        payLose.transform.Find("bg/targetNum").GetComponent<Text>().text = string.Format("{0}", (float)(wayConfig.canWithdrawWayMoney * 0.01)) + string.Format("元提现需要至少{0}", !GameDataManager.Get.GameDataModel.IsOldUser ? GameManager.OneWithdrawNeedAdNum : GameManager.WithdrawAdNeedNum[wayConfig.canWithdrawWayMoney]) + "次观看视频";
        payLose.transform.Find("bg/currNum").GetComponent<Text>().text = string.Format("当前观看<color=red>{0}</color>次", num);
        isRefresh = false;
    }

    void RefreshAdNumView()
    {
        // Uses the stored lifetime total of watched ads as the current count.
        RefreshAdNumView(GameDataManager.Get.GameDataModel.AllLookAdSumNum);
    }


    void GoOnPlay()
    {
        // Hides this panel before opening home, so Hide's banner close and interstitial run as the
        // player leaves.
        UIManager.Get.HideUI<WithdrawPanel>();
        UIManager.Get.OpenUI<HomeMainPlane>();
    }



    public override void Hide()
    {
        base.Hide();

        AdManager.Get.CloseBanner();
        AdManager.Get.ShowHomeInterstitialAd();
        AdManager.Get.ContinueFullScenecountDownTimer();
    }
}
