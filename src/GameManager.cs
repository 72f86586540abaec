/*
 * Runs the main game session. On start it opens the home UI, initializes saved data, core play and
 * the guide, accepts daily tasks, starts repeating network coroutines, and shows a splash ad when
 * a token exists. It settles finished levels: it raises the level, adds gold from power and passes
 * a diamond reward to the settlement panel. After online wins it may open the cheats panel, based
 * on level, a win counter and a Java permission query. Reward amounts are fixed bases scaled by
 * GetCoinFactor, which picks a multiplier from the registration day and from whether the level is
 * above 50. Static fields hold JSON config, sync flags and withdrawal limits.
 */
using DG.Tweening;
using LitJson;
using LitJson.Extension;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using static Config;
using Random = UnityEngine.Random;
using static StatisticsConfig;

public class GameManager :MonoBehaviour
{
    private static GameManager ins;
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance; it is a plain static
    /// field with no duplicate check.
    /// </summary>
    public static GameManager Ins;

    public bool IsSameData;
    /// <summary>
    /// 记录是否已经打开已闪屏广告
    /// </summary>
    public static bool IsOpenSing = false;
    public static bool IsOpenFee = false;
    public bool isAdvance;
  
    /// <summary>
    /// 进入主页中
    /// </summary>
    public static bool IsGoMain = false;
    public bool IsSettlement;
  
    public TextAsset tex;

    private CoreBase CoreBase;

    private GoWorkPanle goworkPanle;
    private bool isapp;

    #region 秘技--权限查询
    /// <summary>
    /// Number of online wins after which the cheats panel may be offered again once the level is
    /// above 8; compared against curropenmijiIndex in GoMain.
    /// </summary>
    int openmijiIndex=6;//6关开启秘籍
    /// <summary>
    /// Incremented on each online win in GoMain and reset to 0 only when the prompt condition there
    /// is met, so wins before level 7 keep adding up.
    /// </summary>
    int curropenmijiIndex = 0;//当前频率
    /// <summary>
    /// Caches the last Java query result from JudgeInstall; it keeps its previous value when
    /// IsOpenHB is off, because that early return skips the assignment.
    /// </summary>
    public static bool IsHaveJudgeInstall= false;//权限状态
    #endregion
    #region  单例初始化
    private void Awake()
    {
        Ins = this;
    }

   

    #endregion

    bool IsSInit;
    /// <summary>
    /// Order matters here: GameDataManager.Init runs before GameDataModel's LevelGrade and Token
    /// are read, and CoreBase is found and initialized before the guide and tasks start.
    /// </summary>
    private void Start()
    {
        IsGoMain = true;
        //如果启动时未同步过时间 同步时间
        if (!IsSyncData||!IsSyncTime)
        {
            // Either missing flag is enough to request a sync; Start never clears IsNeedSync.
            IsNeedSync = true;
        }
        UnityDoDesSingle<UIManager>.Get.OpenUI<MenuPanel>();
        UnityDoDesSingle<UIManager>.Get.OpenUI<HomeMainPlane>();
        UnityDoDesSingle<GameDataManager>.Get.Init();
        CoreBase = FindObjectOfType<CoreBase>();
        CoreBase.Init();
        UnityDoDesSingle<GuideManager>.Get.FindGuideInfo();
        if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade == 1)
        {
            // Only a player still on level 1 gets StartGuideOver(1).
            UnityDoDesSingle<GuideManager>.Get.StartGuideOver(1);
        }

        AppTask();
        // TaskPanel is opened with empty data and hidden at once, so it is set up without
        // appearing on the home screen.
        UnityDoDesSingle<UIManager>.Get.OpenUI<TaskPanel>(new BaseUIData());
        UnityDoDesSingle<UIManager>.Get.HideUI<TaskPanel>();

        if (IsHaveWifi)
        {
            OffLineEarnings();
        }
        // The splash ad and the addiction check both require a non-empty saved token; a first
        // launch without login skips both.
        if (!string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token))
        {//有token才弹闪屏
            UnityDoDesSingle<AdManager>.Get.ShowSplashAd();
            AddictionPreventionSystem.Check();
        }
        MijiFun();

        
        // The button shows only when JudgeInstall returns false and the level is at least 7. For
        // example, at level 7 with a false result it is visible; at level 6 it is hidden whatever
        // the result.
        UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().mijiBut.gameObject.SetActive(!JudgeInstall()&&UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade >=7);
        // The timed job's loop runs here, so its progress and the home red dot go on while the panel is closed.
        goworkPanle = UnityDoDesSingle<UIManager>.Get.GetPanel<GoWorkPanle>();
        StartCoroutine(goworkPanle.UpdateGame());


        //15秒发送开审思学接口和apk信息接口
        StartCoroutine(LoopFun(15, () =>
        {
            // Connectivity is checked on every tick rather than once. The loop keeps running while
            // offline and sends again as soon as IsHaveWifi is true. LoopFun invokes before
            // waiting, so the first send happens immediately.
            if (IsHaveWifi)
            {
                UnityDoDesSingle<HttpTool>.Get.RefreshApk();
                UnityDoDesSingle<HttpTool>.Get.UpdateIsSendOpen();
            }
        }));
        //60秒连接网赚
        StartCoroutine(LoopFun(60, () =>
        {
            // Same pattern with a 60 second period; the first refresh also fires at startup.
            if (IsHaveWifi)
            {
                //发送网赚任务数据
                UnityDoDesSingle<HttpTool>.Get.RefreshWebDownLoadTaskData();
            }
        }));
        // The login panel opens only in the WX build and only while no token is saved.
        if (X1Config.IsWX && string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token))
        {
            UnityDoDesSingle<UIManager>.Get.OpenUI<WXLoginPlane>();
        }
    }
    /// <summary>
    /// 开始每日任务
    /// </summary>
    public void AppTask(bool isreturn=true)
    {
        // With the default true, isapp lets acceptance run once per instance. Passing false
        // bypasses the guard without setting isapp, so tasks are accepted again on every such
        // call.
        if (isreturn)
        {
            if (isapp)
            {
                return;
            }
            isapp = true;
        }
        // Ten general tasks are accepted first, then every key of Config.EverydayTaskDic is
        // accepted with the true flag.
        UnityDoDesSingle<TaskManager>.Get.AcceptTenEveryTask();
        Debug.Log("添加所有任务");
        foreach (var e in Config.EverydayTaskDic.Keys)
        {
            UnityDoDesSingle<TaskManager>.Get.AcceptTask(e,true);
        }
    }
    private void OnApplicationPause(bool focus)
    {
        // Unity passes false to OnApplicationPause when the app resumes, so this branch runs on
        // return to the foreground. It then applies any pending settings reward and recomputes the
        // button's visibility with the same rule as Start.
        if (focus == false)
        {//切到后台
            MijiFun();
            UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().mijiBut.gameObject.SetActive(!JudgeInstall() && UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade >= 7);
        }
        Debug.Log("当程序进入前台时" + focus+IsOpenSing.ToString()+ IsOpenFee.ToString());
    }

    public void ShowSplashAd()
    {
        
        // Nothing happens while IsOpenSing is true. Otherwise the ad is shown after a 0.2 second
        // delay, and the flag is set to false after the call.
        if (!IsOpenSing)
        {
            StartCoroutine(Tool.DelayedAction(() =>
            {
                UnityDoDesSingle<AdManager>.Get.ShowSplashAd();
                IsOpenSing = false;

            }, 0.2f));
        }
    }


    #region 秘籍功能
    private void MijiFun()
    {
        if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsGoSetting)
        {
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsGoSetting = false;
            if (JudgeInstall())
            {
                // IsGetSettingAward is set and saved only inside GetAction, so the reward stays
                // claimable until that callback runs. The button is hidden right after the panel
                // opens.
                if (!UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsGetSettingAward)
                {
                    // The panel pays HBCheatsAward, which is 200 times the current coin factor
                    // truncated, so a factor of 1.5 gives 300.
                    UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                    {
                        GetAction = (hb, fakehb) =>
                        {
                            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsGetSettingAward = true;
                            JsonTool.Save<GamePlayerDataModel>(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
                            UnityDoDesSingle<StatisticsManager>.Get.SendEvent(EventId.RedCheatSetSuccess);
                        },
                        getEnmu = GetEnmu.Direct,
                        hbMoney = HBCheatsAward
                    }) ;
                    UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().mijiBut.gameObject.SetActive(false);
                }
                else
                {
                    Tooltip.ShowTooltip("已领取过奖励！");
                }
            }
            JsonTool.Save<GamePlayerDataModel>(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);
        }
    }
    #endregion

    #region 离线收益
    private void OffLineEarnings()
    {
        // The callback only logs the reported offline time and then calls Off; no reward is
        // granted here.
        UnityDoDesSingle<OffLineTimer>.Get.Up((offtime) =>
        {
            Debug.LogWarning(offtime);
            UnityDoDesSingle<OffLineTimer>.Get.Off();
        });
    }
    #endregion

    /// <summary>
    /// 回到主页
    /// </summary>
    public void GoMain(bool isWin=true)
    {
        // Hides settlement, reopens home and restarts play before the win logic, so a call with
        // isWin false still returns to the menu.
        UnityDoDesSingle<UIManager>.Get.HideUI<SettlementPanel>();
        UnityDoDesSingle<UIManager>.Get.OpenUI<HomeMainPlane>();
        CoreBase.StartPlay();
        if (isWin)
        {
            // Offline wins return early and do not count toward the cheats prompt.
            if (!IsHaveWifi)
            {
                return;
            }
          curropenmijiIndex++;
            // Level 7 always qualifies. Above level 8, the counter must reach 6. Level 8 never
            // qualifies. For example, at level 9 with a counter of 6 the panel opens if
            // JudgeInstall is false. The counter resets whether or not the panel opened.
            if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade == 7|| (curropenmijiIndex >= openmijiIndex&&UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade > 8))
            {
                if (!JudgeInstall())
                {
              
                        UnityDoDesSingle<UIManager>.Get.OpenUI<CheatsPanel>(new CheatsPanelData() { IHave = false, isopenins = false });
              
                }
                curropenmijiIndex = 0;
            }
        }
    }
    /// <summary>
    /// 获取是否有权限
    /// </summary>
    /// <returns>有权限返回true</returns>
    public bool JudgeInstall()
    {
        // When IsOpenHB is off, the method returns true without touching Java, which hides the
        // button and suppresses the cheats prompt everywhere it is checked.
        if(!UnityDoDesSingle<GameDataManager>.Get.IsOpenHB)
            return true;
        using AndroidJavaClass jc = new AndroidJavaClass("com.solrezo.install.Tool");
        IsHaveJudgeInstall = jc.CallStatic<bool>("lacksPermission", Tool.GetActivity());
        return IsHaveJudgeInstall;
    }
    /// <summary>
    /// 调整权限界面
    /// </summary>
    public void OpenInstallMenu()
    {
        AndroidJavaClass jc;
        // Calls a static method on the same Java helper class with the current activity; this only
        // works on an Android player.
        jc = new AndroidJavaClass("com.solrezo.install.Tool");
        jc.CallStatic("goAppDetailSettingIntent", Tool.GetActivity());
    }

    #region 关卡数据结算

    /// <summary>
    /// 进入结算 cb接口Action
    /// </summary>
    /// <param name="power"></param>
    /// <returns></returns>
    public IEnumerator GoSettlement(float power, bool iswin = false, float awaitTime = 0)
    {
        // IsSettlement is set before the wait, so a second call during awaitTime or settlement is
        // ignored rather than settling the level twice.
        if (IsSettlement == false)
        {
            IsSettlement = true;
            yield return new WaitForSeconds(awaitTime);

            // The level is reported before the increment. After AddLevelGrade, LevelGrade minus
            // one equals the level just cleared, which is the value DiamondAwardRange tests.
            UnityDoDesSingle<StatisticsManager>.Get.FinishLevel(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade);
            // 关卡等级加一
            UnityDoDesSingle<GameDataManager>.Get.AddLevelGrade(1);
            //记录通关次数
            UnityDoDesSingle<GameDataManager>.Get.GameDataModel.PassLevelNum++;
            JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GameDataModel);

            //写入钻石
            UnityDoDesSingle<GameDataManager>.Get.AddGlod((int)GoldFormula(power));

            Debug.Log(DiamondAwardRange());
            UnityDoDesSingle<UIManager>.Get.OpenUI<SettlementPanel>(new SettlementPanelData()
            {
                Iswin = iswin,
                hbMoney = DiamondAwardRange(),
            });
            UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().RefreshLevelGrade_text();

            // IsSettlement is reset only when the body runs to the end, after the settlement panel
            // is open.
            IsSettlement = false;
        }
    }
    #endregion
    public TextAsset Text;
    public void Test()
    {
        Tool.Zhuanwenjian(Text.text);
    }
    private string TimeConversion(float num)
    {

        // Minutes are not padded, seconds are padded to two digits, and fractions are dropped; for
        // example, 125.7 becomes 2:05.
        return string.Format("{0}:{1}", (int)(num / 60), ((int)num % 60).ToString("00"));
    }

    #region 时间时间转换和回调函数
    #region 倒计时事件 外面接口
    public Coroutine StartDownTimer(float time, Text downTimeText, Action Onconpont= null)
    {
        // Returns the Coroutine so the caller can stop the countdown; the text is rewritten once
        // per second.
        return  StartCoroutine(DownTimer(time, (t) =>
        {
            downTimeText.text = TimeConversion(t);
        }, Onconpont));
    }
    #endregion
    /// <summary>
    /// 协程定时器
    /// </summary>
    /// <param name="loopTime"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public static IEnumerator LoopFun(float loopTime, Action action = null)
    {
        // The action runs before each wait and the loop never exits. It stops only when the owning
        // MonoBehaviour stops the coroutine or its GameObject is disabled or destroyed.
        for (; ; )
        {
            action?.Invoke();
            yield return new WaitForSeconds(loopTime);
        }
    }

    /// <summary>
    /// 协程定时器
    /// </summary>
    /// <param name="time"></param>
    /// <param name="action"></param>
    /// <param name="Onconpont"></param>
    /// <returns></returns>
    public IEnumerator DownTimer(float time, Action<float> Updateaction = null, Action Onconpont = null)
    {
        // A do-while loop, so Updateaction fires at least once even when time starts at zero or
        // below. For example, time 3 reports 3, 2 and 1, then completes after about 3 seconds;
        // time 0.5 reports 0.5 and completes after 1 second.
        do
        {
            Updateaction?.Invoke(time);
            yield return new WaitForSeconds(1);
            time--;
        } while (time > 0);
        Onconpont?.Invoke();
    }
    #endregion

    #region 微信登入

    #endregion

    public void GetCode(String str)
    {
        Debug.Log("code " + str);
        WXLoginPlane.IsLoginIng = true;
        // A null string or either refusal string counts as cancellation. Any other value is sent
        // to Wxbind, and IsLoginIng stays true until its callback runs.
        if (str != null && !str.Equals("拒绝了") && !str.Equals("取消了"))
        {
            UnityDoDesSingle<HttpTool>.Get.Wxbind(str, () =>
            {
                WXLoginPlane.IsLoginIng = false;
                UnityDoDesSingle<UIManager>.Get.HideUI<WXLoginPlane>();
                // FindObjectOfType returns null when no GatherCore exists in the scene.
                FindObjectOfType<GatherCore>().Isguid();
            });
           
        }
        else
        {
            WXLoginPlane.IsLoginIng = false;
            // On cancel, IsOpenSing is also cleared, so the next ShowSplashAd call is allowed to
            // show an ad.
            IsOpenSing = false;
            Tooltip.ShowTooltip("登入已取消");
        }
           
    }
    #region 公式
    /// <summary>
    /// 得分计算公式
    /// </summary>
    /// <returns></returns>
    private float ScoreComputationalFormula(int wraponGrade,int speedGrade)
    {
        // For example, grades 3 and 4 give 5 × 7 = 35.
        return (5) * (wraponGrade + speedGrade);
    }
    /// <summary>
    /// 获取金币数方法
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public float GoldFormula(float num)
    {
        return num * 0.4f ;
    }
    /// <summary>
    /// 得分公式
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public float LevelNumValueFormula(int grade)
    {
        // The current LevelGrade picks the coefficients, and the grade argument picks the step.
        // With level 10 and grade 3 the result is 100 + 20 × 2 = 140; with level 60 and grade 3 it
        // is 150 + 30 × 2 = 210.
        return (50) * (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade > 50 ? 3 : 2)+(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade>50?30:20)*(grade-1);
    }
    /// <summary>
    /// 升级价格公式
    /// </summary>
    /// <returns></returns>
    public int UpgradeCostFormula(int grade)
    {

        float A1 = (1.1f - 1.1f * (grade - 1) * 1.1f) / -0.100000024f;
        float B1 = 1.02f * ((1 - Mathf.Pow(1.02f, grade - 1)) / -0.01999998f);
        // The cost is (50 + 10(g−1) + 10g) × 0.4, truncated. Grade 1 costs 24 and grade 5 costs
        // (50 + 40 + 50) × 0.4 = 56.
        return (int) ((( 50 + 10 * (grade - 1) + ScoreComputationalFormula(grade,grade)) * 0.4f));
    }
    /// <summary>
    /// 钻石数量 新手奖励公式
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public int DiamondAwardRange()
    {
        // Branches are tested in order on the cleared level L = LevelGrade − 1. L ≤ 5 gives the
        // max scope for new users and the min scope for old ones. L from 6 to 19 gives max, L from
        // 20 to 50 gives centre, and anything higher gives min. Each result is scaled by the coin
        // factor and truncated.
        if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade - 1 <= 5&&!UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser)
        {//旧用户不显示30
            return (int)(newDiamondMaxAward.Range()*GetCoinFactor());
        }
        else if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade - 1 <= 5)
        {
            return (int)(newDiamondMinAward.Range() * GetCoinFactor());
        }
        else if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade - 1 < 20)
        {
            return (int)(newDiamondMaxAward.Range()* GetCoinFactor());
        }
        else if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade - 1 < 51)
        {
            return (int)(newDiamondCentreAward.Range() * GetCoinFactor());
        }
        return (int)(newDiamondMinAward.Range() * GetCoinFactor());
    }
    [HideInInspector]
    public ArticleScope _newDiamondMaxAward =  new ArticleScope(30, 32);
    [HideInInspector]
    public ArticleScope _newDiamondMinAward =  new ArticleScope(22, 24);
    [HideInInspector]
    public ArticleScope _newDiamondCentreAward =  new ArticleScope(25, 27);
    [HideInInspector]
    public ArticleScope newDiamondMaxAward   { get 
        {

            return _newDiamondMaxAward;

        }set
        {
            _newDiamondMaxAward = value;
        }
    }
    [HideInInspector]
    public ArticleScope newDiamondMinAward   { get 
        {
            return _newDiamondMinAward;

        }set
        {
            _newDiamondMinAward = value;
        }
    }
    [HideInInspector]
    public ArticleScope newDiamondCentreAward  { get 
        {
            return _newDiamondCentreAward;

        }set
        {
            _newDiamondCentreAward = value;
        }

    }
    /// <summary>
    /// 更改钻石数列
    /// </summary>
    /// <param name=""></param>
    /// <param name="min"></param>
    /// <param name="max"></param>
    public void SetDiamondAward(int id,float min,float max)
    {
        // Id 1 sets the min scope, 2 the centre scope and 3 the max scope; any other id returns
        // without a change.
        switch (id)
        {
            default:
                {
                    return;
                }
            case 1:
                {
                    newDiamondMinAward = new ArticleScope(min, max);
                    break;
                }
            case 2:
                {
                    newDiamondCentreAward = new ArticleScope(min, max);
                    break;
                }
            case 3:
                {
                    newDiamondMaxAward = new ArticleScope(min, max);
                    break;
                }
        }     
    }
    /// <summary>
    /// 获取Top5钻石数量
    /// </summary>
    /// <returns></returns>
    public int Top5DiamondAward
    {
        // Recomputed on every read; for example, a factor of 1.5 gives 120.
        get => (int)(80 * GetCoinFactor());
    }
    /// <summary>
    /// 获取领取钻石数
    /// </summary>
    /// <returns></returns>
    public static ArticleScope HBMoneyMaxAward
    {
        // A new scope is built on each read, so it always reflects the coin factor at that moment.
        get => new ArticleScope(150 * GetCoinFactor(), 170 * GetCoinFactor()); 
    }
    /// <summary>
    /// 获取领取钻石数
    /// </summary>
    /// <returns></returns>
    public static ArticleScope HBMoneyMinAward
    {
        get => new ArticleScope(100 * GetCoinFactor(), 120 * GetCoinFactor());
    }
    /// <summary>
    /// 获取红包币数
    /// </summary>
    /// <returns></returns>
    public static int HBMoneyAward
    {
        get
        {
            // Old users, or players who have cleared more than 5 levels, get the min scope; only
            // new players in their first levels get the max scope.
            if ((UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade -1 > 5||UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsOldUser))
            {
                return (int)HBMoneyMinAward.Range();
            }
            return (int)HBMoneyMaxAward.Range();
        }
       
    }
    public static ArticleScope OnLineMaxMoneyAward
    {
        get => new ArticleScope(120 * GetCoinFactor(), 160 * GetCoinFactor());
    }
    public static ArticleScope OnLineMinMoneyAward
    {
        get => new ArticleScope(100 * GetCoinFactor(), 150 * GetCoinFactor());
    }
    /// <summary>
    /// 气泡-红包币
    /// </summary>
    public static ArticleScope BubbleHBMinAward
    {
        get => new ArticleScope(10 * GetCoinFactor(), 15 * GetCoinFactor());
    }
    /// <summary>
    /// 气泡-红包币
    /// </summary>
    public static ArticleScope BubbleHBMaxAward
    {
        get => new ArticleScope(20 * GetCoinFactor());
    }
  
    /// <summary>
    /// 红包币双倍
    /// </summary>
    public static int HBCheatsAward
    {
        get => (int)(200 * GetCoinFactor());
    }
    /// <summary>
    /// 签到
    /// </summary>
    public static List<int> SingInAward
    {
        // Seven values built fresh on each read, so they follow the coin factor of the moment;
        // each one is truncated separately.
        get => new List<int>()
        {
            (int)(50 * GetCoinFactor()),
            (int)(50 * GetCoinFactor()),
            (int)(60 * GetCoinFactor()),
            (int)(60 * GetCoinFactor()),
            (int)(80 * GetCoinFactor()),
            (int)(80 * GetCoinFactor()),
            (int)(100 * GetCoinFactor())
         };
    }
    /// <summary>
    /// 走路
    /// </summary>
    public static List<int> OnlineRewards
    {
        // Four values, scaled and truncated the same way as the sign-in list.
        get => new List<int>()
        {
            (int)(30 * GetCoinFactor()),
            (int)(30 * GetCoinFactor()),
            (int)(35 * GetCoinFactor()),
            (int)(40 * GetCoinFactor()),
         };
    }
    public static ArticleScope TianjiangHbAward
    {
        get => new ArticleScope(5 * GetCoinFactor(), 10 * GetCoinFactor());
    }
    /// <summary>
    /// 通过表获取当前金币量
    /// </summary>
    /// <returns></returns>
    public static float GetCoinFactor()
    {
        // Entries are checked from the highest day down, and the first one with day ≤ createDay
        // wins. With entries for days −2 and 10 and createDay 46, the day 10 entry is used. The
        // default list's day −2 entry matches any createDay ≥ −2, so the static fallback applies
        // only when the list is null or every entry's day is larger.
        if (CoinFactorZu is not null)
        {
            foreach (var item in CoinFactorZu.OrderByDescending(x => x.day))
            {
                if (createDay >= item.day)
                {
                    // Both paths choose the 50 variant only when LevelGrade exceeds 50; level 50
                    // itself uses the lower-level factor.
                    return UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade > 50? item.coinFactor50: item.coinFactor;
                }
            }
        } 

        if (UnityDoDesSingle<GameDataManager>.Get.GameDataModel.LevelGrade <= 50)
        {
            return coinFactor;
        }
       return  coinFactor50;
    }
    #endregion

    #region  返回奖励数值    

    #region json

    #region 普通领取-红包币
    /// <summary>
    /// 普通领取-红包币
    /// </summary>
    private static Vector2Int CommonGetHbConfig;
    /// <summary>
    /// 新手首次对战送红包
    /// </summary>
    public static int OneHBAward = 1000;
    //额外奖励比例
    public const int GoWordAward = 5000;
    #endregion



    /// <summary>
    /// 掉落概率 -气泡
    /// </summary>
    public static float BubbleProbability = 0.8f;

    [InitConfig]
    public static void InitCommonGetHbConfig(JsonData jsonData)
    {
        try
        {
            // Expects a text of the form min-max. For example, 10-20 gives (10,20), and 10-20-30
            // uses only the first two parts. A missing key, missing dash or non-number falls back
            // to (10,20).
            var strs = jsonData["CommonGetHbConfig"].ToString().Split('-');
            CommonGetHbConfig = new Vector2Int(int.Parse(strs[0]), int.Parse(strs[1]));
            Debug.Log("获取普通领取红包币范围成功--最小" + CommonGetHbConfig.x + "最大" + CommonGetHbConfig.y);

        }
        catch (Exception ex)
        {
            Debug.LogError("获取普通领取红包币范围错误--" + ex);
            CommonGetHbConfig = new Vector2Int(10, 20);
        }

        //新手红包--json
        try
        {
            // This block has its own try, so a failure in the range parse above does not skip it;
            // any parse error restores 1000.
            OneHBAward = int.Parse(jsonData["NewUserRedPacket"].ToString());
            Debug.Log("解析新手红包奖励成功--" + OneHBAward);
        }
        catch (Exception ex)
        {
            OneHBAward = 1000;
            Debug.LogError("解析新手红包奖励错误--" + ex);
        }
    }
    #endregion
    /// <summary>
    /// 微信秘钥
    /// </summary>
    public static string WXID = X1Config.WXID;
    /// <summary>
    /// 普通领取红包币-金币
    /// </summary>
    /// <returns></returns>
    public static float GetCommonGetHb()
    {
        // The int overload of Random.Range excludes the maximum, so the +1 makes y reachable. With
        // (10,20) and a factor of 1.2 the result is 12 to 24, and it is not truncated.
        return UnityEngine.Random.Range(CommonGetHbConfig.x, CommonGetHbConfig.y + 1) * GetCoinFactor();
    }

    #endregion

    public const int DownLoadVersion = 108;
    /// <summary>
    /// 提现多少钱需要的广告次数
    /// </summary>
    //提现相关
    public static int OneWithdrawNeedAdNum = 2;//看一次见点少几个广告
    public static Dictionary<int, int> WithdrawAdNeedNum = new Dictionary<int, int>()
    {
        { 30,8},
        { 50,14},
        { 100,28},
        { 200,56},
        { 500,170},
        { 1000,340}
    };
    public static float AdsnyTime = 14;
    public const string NoWifiToolitpStr = "网络连接不可用";
    /// <summary>
    /// Defaults to true. It gates offline earnings, both network loops and win counting in GoMain.
    /// </summary>
    public static bool IsHaveWifi = true;
    /// <summary>
    /// 每日最大提现次数
    /// </summary>
    public const int EverydayWithdrawMaxNum = 3;
    /// <summary>
    /// 每日最大提现红包币数量
    /// </summary>
    public const int EverydayTicketMaxNum = 300;
    #region 每日系数更改
    /// <summary>
    /// 金币系数 10倍等级内
    /// </summary>
    public static float coinFactor = 1;
    /// <summary>
    /// 金币系数 大于10倍等级有节
    /// </summary>
    public static float coinFactor50 = 1;
    /// <summary>
    /// 注册天数
    /// </summary>
    public static int createDay = 46;
    /// <summary>
    /// 注册日期
    /// </summary>
    public static DateTime createDateTime = DateTime.MinValue;
    /// <summary>
    /// 最后一次退出的天数 设置一个只有游戏启动后才用的一个
    /// </summary>
    public static int lastDayOffWithdraw = 100000;
    /// <summary>
    /// 金币系数特殊活动表
    /// </summary>
    public static List<CoinFactor> CoinFactorZu = new List<CoinFactor>()
    {
        new CoinFactor(){day = -2,coinFactor = 1f,coinFactor50 = 1f },
    };

    /// <summary>
    /// day is the minimum registration day for the entry; the two factors cover levels up to 50 and
    /// levels above 50.
    /// </summary>
    public struct CoinFactor
    {
        public int day;
        public float coinFactor;
        public float coinFactor50;
        public override string ToString()
        {
            return $"注册{day}天后,前50关{coinFactor}-后50关{coinFactor50}";
        }
    }
    #endregion

    #region 每日系数更改V2.0
    #region 开广告
    /// <summary>
    /// 每日广告总量
    /// </summary>
    public static int EveryDayMaxAdNum = 3500;
    public static bool IsOneUp = false;
    /// <summary>
    /// 每点击一次广告加一次
    /// </summary>
    public static int keyActionADNum
    {
        get
        {
            // The first read writes 0, so the key exists from then on. The value lives in
            // PlayerPrefs and persists across restarts.
            if (!PlayerPrefs.HasKey("keyActionADNum"))
            {
                PlayerPrefs.SetInt("keyActionADNum", 0);
            }
            return PlayerPrefs.GetInt("keyActionADNum");
        }
        set { PlayerPrefs.SetInt("keyActionADNum", value); }
    }
    /// <summary>
    /// 记录注册时间
    /// </summary>
    public static string registerTime
    {
        get
        {
            // Whichever read comes first stamps the current timestamp as text and persists it, so
            // the stored registration time is the first access, not a separately recorded event.
            if (!PlayerPrefs.HasKey("registerTime"))
            {
                double timeStamp = Tool.GetTimeStamp();
                PlayerPrefs.SetString("registerTime", timeStamp.ToString());
            }
            return PlayerPrefs.GetString("registerTime");
        }
        set { PlayerPrefs.SetString("registerTime", value);}
    }
    #endregion
    #endregion

    #region 同步
    public static bool IsSyncData = false;
    public static bool IsSyncTime = false;
    /// <summary>
    /// Start sets this when either flag above is false; TestSync sets both flags true but leaves
    /// this one unchanged.
    /// </summary>
    public static bool IsNeedSync = false;

    /// <summary>
    /// 同步数据
    /// </summary>
    public void TestSync()
    {
        IsSyncData = IsSyncTime = true;
    }
    #endregion
    private void Update()
    {
    }
    public void chongzhi()
    {
        // Grants 1000 red packet coins, with the flag true, and 1000 gold in one call.
        UnityDoDesSingle<GameDataManager>.Get.AddHb(1000,true);
        UnityDoDesSingle<GameDataManager>.Get.AddGlod(1000);
    }

    public void Addday()
    {
        Debug.Log("增加了 水水水水水水水水水水水水水水水水");
        // Setting 50 makes GetCoinFactor pick the latest activity entry whose day is 50 or less.
        createDay = 50;
    }
    public void huifu()
    {
        createDay = 14;
    }
    public void NextDay()
    {
        // Runs the daily reset first and then refreshes the view, so the view shows the reset
        // values.
        UnityDoDesSingle<GameDataManager>.Get.EveryDataInitialization();
        UnityDoDesSingle<GameDataManager>.Get.InitView();
    }
    /// <summary>
    /// 设置注册天数
    /// </summary>
    /// <param name="day"></param>
    public void SetCerentDay(String day)
    {
        // Stores one less than the input, and the tooltip adds it back. Input 1 gives createDay 0.
        // A non-numeric string makes int.Parse throw before the tooltip.
        createDay = int.Parse(day) - 1;
        Tooltip.ShowTooltip("设置注册天数为--" + (createDay + 1));
    }
    public void SetOrderData()
    {
        //测试广告类型
        UserAdData.first_ecpm = 5;
        Debug.Log(11111111);
        // Sets first_ecpm to 5 before building the order data from null, then logs the resulting
        // config.
        OrderDataConfig.InitOrderData(null);
        Debug.Log(OrderDataConfig.OrderConfig);
    }
    private void test()
    {
        // Builds a callback info object from a fixed JSON payload and logs its adsource_price
        // field.
        var x = new AnyThinkAds.Api.ATCallbackInfo("{\"publisher_revenue\":0.05,\"currency\":\"CNY\",\"country\":\"CN\",\"adunit_id\":\"YOUR_ADUNIT_ID\",\"adunit_format\":\"RewardedVideo\",\"precision\":\"publisher_defined\",\"network_type\":\"Network\",\"network_placement_id\":\"YOUR_NETWORK_PLACEMENT_ID\",\"ecpm_level\":16,\"segment_id\":0,\"scenario_reward_name\":\"reward_item\",\"scenario_reward_number\":1,\"network_firm_id\":46,\"adsource_id\":\"YOUR_ADSOURCE_ID\",\"adsource_index\":15,\"adsource_price\":50,\"adsource_isheaderbidding\":0,\"reward_custom_data\":\"{\\\"trans_uuid\\\":\\\"5596741592252496293\\\",\\\"appver\\\":\\\"1.0.0\\\",\\\"aid\\\":null,\\\"group\\\":null,\\\"promotion\\\":false,\\\"wechat_binded\\\":false}\"}");
        Debug.Log(x.adsource_price);
    }
}
