/*
 * Drives the game's home screen. Init wires each panel button: sign-in, wheel, work, withdraw and
 * cheats. Every button first refuses while a level is being settled, and most also refuse without
 * a network. Init also keeps the gold and red-envelope money texts in step with GameDataManager's
 * update actions, loads the WeChat avatar, and fills the level and red-envelope progress texts.
 * Open resets isCanStartGame to false. StartGame checks that flag and the daily level cap,
 * advances the guide, hides the bottom MenuPanel and reports the level start to statistics.
 */
using DG.Tweening;
using Lean.Pool;
using UnityEngine;
using UnityEngine.UI;

public class HomeMainPlane : BaseUI
{
    public Text glod_text;
    public Text hbMoney_text;
    public Text levelGrade_text;
    public Text hbTootip_text;
    public RawImage icon;
    public Button start;
    public Button openMy;
    public Button signBut;
    public Button lotteryBut;
    public Button gowordBut;
    public Button Withdrawbut;

    public Button Withdrawbut2;
    public Button mijiBut;
    public Button downloadtaskbut;

    public Transform upmenu;
    public Transform powerSlider;
    public Transform head;
    public Transform onelineAward;

    private Vector3 upPoint;
    private Vector3 powerPoint;
    private Vector3 headPoint;
    private Vector3 signButPoint;
    private Vector3 onelineAwardPoint;
    private Vector3 lotteryButPoint;
    private Vector3 gowordPoint;
    private Vector3 mijiButPoint;
    private Vector3 downloadtaskPoint;

    public GameObject hongdian1;
    public GameObject hongdian2;
    public GameObject hongdian3;
    public GameObject hongdian4;

    public GameObject withdrawShow;

    public override string UIPrefabName => "MainPlane";
    public override string UIDescribe => "游戏主界面";

    private bool isCanStartGame;
    /// <summary>
    /// Handler registered in Init for RefreshHomeTooltipEvent; the event's isshow flag directly
    /// shows or hides the withdraw hint object.
    /// </summary>
    public void resWithdrawShow(RefreshHomeTooltipEvent eEvent)
    {
        withdrawShow.gameObject.SetActive(eEvent.isshow);
    }
    public override void Init()
    {
        base.Init();
        // Subscribing here lets any code that raises RefreshHomeTooltipEvent toggle the withdraw
        // hint on this screen.
        TypeEventSystem.Register<RefreshHomeTooltipEvent>(resWithdrawShow);

        start.onClick.AddListener(() =>
        {
            StartGame();
        });
        // Panel buttons keep the same gate order: a level under settlement shows the "wait for
        // settlement" tooltip and stops first, then a missing network shows "network unavailable"
        // instead of opening the panel.
        signBut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            if (GameManager.IsHaveWifi)
                UIManager.Get.OpenUI<SinginCanvas>();
            else
            {
                Tooltip.ShowTooltip("网络连接不可用");
            }
        });
        lotteryBut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            if (GameManager.IsHaveWifi)
                UIManager.Get.OpenUI<LuckTurntableCanvas>();
            else
            {
                Tooltip.ShowTooltip("网络连接不可用");
            }
        });
        gowordBut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            if (GameManager.IsHaveWifi)
                UIManager.Get.OpenUI<GoWorkPanle>();
            else
            {
                Tooltip.ShowTooltip("网络连接不可用");
            }
        });
        // With no network at Init the withdraw button is hidden; its listener is still attached
        // below, and that listener repeats the network check for later clicks.
        if (!GameManager.IsHaveWifi)
        {
            Withdrawbut.gameObject.SetActive(false);
        }
        Withdrawbut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            // The X1Config.IsWithdraw switch is checked after settlement but before the network,
            // so with the switch off the "feature not yet open" tooltip wins even offline.
            if (!X1Config.IsWithdraw)
            {
                Tooltip.ShowTooltip("功能暂未开启");
                return;
            }
            // Withdraw goes through MenuPanel.OpenWPanel, passing whether the guide has started as
            // its flag.
            if (GameManager.IsHaveWifi)
                UIManager.Get.GetPanel<MenuPanel>().OpenWPanel(GuideManager.Get.IBeStart);
            else
            {
                Tooltip.ShowTooltip("网络连接不可用");
            }
        });
        // openMy and Withdrawbut2 are given the very same ButtonClickedEvent instance as
        // Withdrawbut, so all three buttons run the withdraw listener above with all its checks.
        openMy.onClick = Withdrawbut.onClick;
        Withdrawbut2.onClick = Withdrawbut.onClick;
        mijiBut.onClick.AddListener(() =>
        {
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            // The cheats panel is told through IHave whether JudgeInstall reports the install as
            // done.
            if (GameManager.IsHaveWifi)
                UIManager.Get.OpenUI<CheatsPanel>(new CheatsPanelData() { IHave = GameManager.Ins.JudgeInstall() });
            else
            {
                Tooltip.ShowTooltip("网络连接不可用");
            }
        });
        // These delegates rewrite the texts on every gold or money change; they are added each
        // time Init runs.
        GameDataManager.Get.GlodUpdateAction += delegate (float n) { glod_text.text = n.ToString(); };
        GameDataManager.Get.HbMoneyUpdateAction += delegate (int n) { hbMoney_text.text = n.ToString(); };

        RefreshLevelGrade_text();

        // The avatar is fetched only when online; the texture is stored on GameDataManager.WxIcon
        // so other panels, such as MyPanel in Open, can reuse it.
        if (GameManager.IsHaveWifi)
            HttpTool.Get.WXGetIcon(GameDataManager.Get.GameDataModel.WxIconUrl, (t) =>
            {
                GameDataManager.Get.WxIcon = t;
                icon.texture = GameDataManager.Get.WxIcon;
            });
        // Any later WeChat data refresh also replaces the avatar shown here.
        HttpTool.Get.refreshWxData += delegate (string s, Texture t)
        {
            icon.texture = t;
        };
        // The red dot shows while the stored "LuckyDrow" count is above zero; a missing key reads
        // as 10, so the dot shows on first run.
        hongdian1.SetActive(PlayerPrefs.GetInt("LuckyDrow", 10) > 0);
    }
    public void RefreshLevelGrade_text()
    {
        levelGrade_text.text = string.Format("第{0}关", GameDataManager.Get.GameDataModel.LevelGrade);
        // Counts the levels left to the next multiple of 5: LevelGrade 12 gives 12 % 5 = 2 and num
        // = 3, so "3 more levels" is shown; LevelGrade 10 gives num = 5, which takes the "pass
        // this level" text.
        var num = 5 - GameDataManager.Get.GameDataModel.LevelGrade % 5;
        if (num != 5)
        {
            hbTootip_text.text = string.Format("还差{0}关可领取红包", num);
        }
        else
        {
            hbTootip_text.text = "通过本关可领取红包";
        }
    }
    public override void Open(BaseUIData data)
    {
        base.Open(data);
        isCanStartGame = false;
        // The cheats button appears only when JudgeInstall is false and the player has reached
        // level grade 7 or more.
        mijiBut.gameObject.SetActive(!GameManager.Ins.JudgeInstall() && GameDataManager.Get.GameDataModel.LevelGrade >= 7);
        start.transform.parent.gameObject.SetActive(true);
        start.transform.parent.gameObject.SetActive(false);
    }

    public void RefreshDownloadtaskbut()
    {
    }

    public void StartGame()
    {
        // Calls are ignored until isCanStartGame is true; Open resets it to false.
        if (!isCanStartGame)
        {
            return;
        }

        // The cap blocks only when PassLevelNum is strictly greater than MaxPassLevelNum; an equal
        // count still starts.
        if (GameDataManager.Get.GameDataModel.PassLevelNum > GameDataManager.Get.MaxPassLevelNum)
        {
            Tooltip.ShowTooltip("已达到今日关卡上限！");
            return;
        }
        if (GuideManager.Get.IBeStart)
        {
            GuideManager.Get.NextGuideOver();
        }
        if (!GameManager.IsOneUp)
        {
            GameManager.IsOneUp = true;
        }
        // Hiding MenuPanel slides the bottom bar off screen before the level start is reported.
        UIManager.Get.HideUI<MenuPanel>();

        StatisticsManager.Get.StartLevel(GameDataManager.Get.GameDataModel.LevelGrade);
    }
}
