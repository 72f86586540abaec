/*
 * Holds the player's saved state and the rules built on it. GameDataManager loads
 * GamePlayerDataModel, GoWorkModel and GameTaskModel from JsonTool the first time each is read.
 * Gold and HbMoney write through to the model, notify their listeners and save. The ad multiplier
 * schedule is derived from today's counters. EveryDataInitialization clears the daily counters
 * across these models, PlayerPrefs and other static holders. Task lookups merge config rows from
 * Config with saved task progress.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persisted player state; GameDataManager reads it through JsonTool, and EveryDataInitialization
/// zeroes its daily counters.
/// </summary>
public class GamePlayerDataModel
{
    public string Token = "";
    public string TempToken = "";
    public string AdToken = "";


    public string WxName = "找茬我最强";
    public string WxIconUrl = "";//用户头像

    public float gold;//时间 之后参加其他游戏 随机给玩家相应的开始金币
    public int HBMoney;// 兵球
    public int DayCommonBuyHBMoney;//每日普通购买兵球
    public int DayAdBuyHBMoney;// 每日广告购买兵球

    public int LevelGrade = 1;//关卡等级
    public AwardMultiplicityNum awardMultiplicityNumData = new AwardMultiplicityNum();

    public int CurrRoleIndex;//已穿皮肤的索引

    public bool isMax = false;

    public bool IsGoSetting = false;//是否去了设置
    public bool IsGetSettingAward = false;//是否领取设置奖励

    public bool IsPay = true;//是否已经付款

    public int PassLevelNum;//通关关卡数量

    /// <summary>
    /// Derived, not stored: a player counts as old once AllLookAdSumNum is above zero.
    /// </summary>
    public bool IsOldUser { get { return AllLookAdSumNum > 0; } }

    public int CsjAdNum;
    public int YlbAdNum;
    public int YlhAdNum;
    public bool IsFinishGuide; //是否结束了引导
    public bool IsTwoDay; //是否第二天
    public string OneSionTime = "2021/7/12 16:30:09"; //第一次的登录时间
    public int WithdrawTicket = 0; //提现券
    public int DayGetWithdrawTicket = 0; //每日提现券
    public int DayWithdrawNum = 0; //每日提现次数
    public int AllLookAdSumNum = 0; //总共看过广告数量
    public int DayLookAdSumNum = 0; //每日看过广告数量
    public int DayLookHbAdSumNum = 0; //每日看过广告领取金币数量
    public int DayLookMultiplicityAdSumNum = 0; //每日看过广告倍数领取金币数量
    public int WithdrawNum = 0; //累计提现次数
    public int AccomplishDownLoadTaskNum = 0; //任务完成下载充值余额任务次数
    public float totalMoney;//总金额
	
    public int csjCbk = 0;//tiktok次数

    public int CsjAdSumNum = 0;//今日总播放次数

    public int ykyRewardNum;//游可游激励视频次数统计
    public int ykyInsNum;//游可游插屏次数统计

    public int intDayNum = 0;    //插屏
    public int feeDayNum = 0;    //视屏
    public int bannerDayNum = 0; //banner
    /// <summary>
    /// Changes the in-memory value only; GameDataManager.AddLevelGrade is the caller that also
    /// saves.
    /// </summary>
    public void AddLevelGrade(int i = 1)
    {
        LevelGrade += i;
    }
}

//多倍领取次数
[System.Serializable]
public class AwardMultiplicityNum
{
    /// <summary>
    /// EveryDataInitialization replaces this object with a fresh instance holding these defaults on
    /// each daily reset.
    /// </summary>
    public int Ten = 1;
    public int Eight = 3;
    public int Six = 5;
    public int Five = 20;
    public int Sum = 100;
}


public class GameDataManager : UnityDoDesSingle<GameDataManager>
{
    private static GameDataManager ins = null;

    #region Pop
    //下载链接
    public string DownLoadApkUrl = "http://203.0.113.10/6666.apk";
    //下载版本号
    public string DownLoadVersion = "";
    //普通提现 最大领取金额
    public int MaxCommonHbMoney = 500;
    //广告提现 最大领取金额
    public int MaxAdHbMoney = 15000;
    public int MaxPassLevelNum = 60;
    public int ykyRewardMaxNum = 15;
    public int ykyInsMaxNum = 20;
    #endregion

    public int BubbleEveryDayMaxNum = 50;  //泡泡每天次数


    #region Object


    private GoWorkModel goworkmodel;
    private GamePlayerDataModel gameDataModel;
    private GameTaskModel gameTaskModel;

    #endregion

    #region Data

    Texture wxIcon;
    //翻倍数据
    public Dictionary<int, int> AwardMultiplicityConfig = new Dictionary<int, int>()
    {
        {10,1} ,
        {9,0},
        {8,3},
        {7,0},
        {6,10},
        {5,20 },
        {4,0 },
        {3,30 },
        {2,0 },
    };

    public System.Action<int> HbMoneyUpdateAction;
    public System.Action<float> GlodUpdateAction;

    #endregion

    /// <summary>
    /// Creates a new GameObject carrying this component the first time it is read, then returns
    /// that same instance; ins is assigned nowhere else in this class.
    /// </summary>
    public static GameDataManager Ins
    {
        get
        {
            if (ins == null)
            {
                GameObject obj = new GameObject();
                obj.name = "GameDataManager";
                ins = obj.AddComponent<GameDataManager>();
            }
            return ins;
        }
    }

    private float cameraOrthSize = float.MaxValue;//摄像机正交
    public bool IsSameData; //是否同一天

    public System.Action OnlineRefView;//刷新在线时长

    public bool isone;
    private bool isDayone;

    /// <summary>
    /// 是否开启兵球
    /// </summary>
    public bool IsOpenHB
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// 玩家金币
    /// </summary>
    public float Gold
    {
        get { return GameDataModel.gold; }
        // Every assignment notifies GlodUpdateAction with the stored value and saves the whole
        // model.
        set
        {
            GameDataModel.gold = value;
            GlodUpdateAction?.Invoke(GameDataModel.gold);
            JsonTool.Save(GameDataModel);
        }
    }
    /// <summary>
    /// 兵球金额
    /// </summary>
    public int HbMoney
    {
        get { return GameDataModel.HBMoney; }
        set
        {
            GameDataModel.HBMoney = value;
            HbMoneyUpdateAction?.Invoke(GameDataModel.HBMoney);
            JsonTool.Save(GameDataModel);
        }
    }

    public GoWorkModel GoWorkModel
    {
        get
        {
            if (goworkmodel == null)
            {
                goworkmodel = JsonTool.Read<GoWorkModel>();
            }
            return goworkmodel;
        }
        // Unlike the GameDataModel and GameTaskModel setters, this setter also saves the assigned
        // model.
        set
        {
            goworkmodel = value;
            JsonTool.Save(goworkmodel);
        }
    }

    public GamePlayerDataModel GameDataModel
    {
        get
        {
            // Lazy load: the first read pulls the model from JsonTool, and later reads return the
            // cached object, so changes persist only when something saves it.
            if (gameDataModel == null)
            {
                gameDataModel = JsonTool.Read<GamePlayerDataModel>();
            }
            return gameDataModel;
        }
        set
        {
            gameDataModel = value;
        }
    }

    public GameTaskModel GameTaskModel
    {
        get
        {
            if (gameTaskModel == null)
            {
                gameTaskModel = JsonTool.Read<GameTaskModel>();
            }
            return gameTaskModel;
        }
        set
        {
            gameTaskModel = value;
        }
    }

    public Texture WxIcon
    {
        get
        {
            // Falls back to the bundled "wxIcon" resource whenever no texture has been assigned.
            if (wxIcon == null)
                wxIcon = Resources.Load<Texture>("wxIcon");
            return wxIcon;
        }
        set
        {
            wxIcon = value;
        }
    }

    public void SetWithdrawTicket(int num, int getnum = 0)
    {
        UnityDoDesSingle<HttpTool>.Get.RefreshAdNumView?.Invoke(num);
    }

    public AwardMultiplicityNum AwardMultiplicityNum
    {
        get
        {
            return GameDataModel.awardMultiplicityNumData;
        }
    }

    /// <summary>
    /// With isnum true, cishu gets today's remaining ad views and 0 is returned. Otherwise the
    /// per-key counts are summed until the total exceeds today's multiplied claims. Example:
    /// DayLookMultiplicityAdSumNum = 2 gives 1 (key 10), 1 (key 9), 4 (key 8) &gt; 2, so it returns
    /// 8 with cishu = 2. Zero-valued keys can never be picked. Once 64 claims are used, it returns
    /// 3 and cishu holds the remaining daily ads. A value of -1 would stop the walk with cishu =
    /// -1.
    /// </summary>
    public int GetAwardMultiplicity(out int cishu, bool isnum = false)
    {
        string tip = "总可看广告次数";
        int xx = GameManager.EveryDayMaxAdNum - GameDataModel.DayLookAdSumNum;
        Debug.Log(tip + xx);
        if (isnum)
        {
            cishu = GameManager.EveryDayMaxAdNum - GameDataModel.DayLookAdSumNum;
            return 0;
        }
        cishu = 0;
        int count = 0;
        int mulitplicityNum = 0;
        foreach (int key in AwardMultiplicityConfig.Keys)
        {
            if (AwardMultiplicityConfig[key] == -1)
            {
                cishu = -1;
                mulitplicityNum = key;
                break;
            }
            else
            {
                count += AwardMultiplicityConfig[key];
                if (count > GameDataModel.DayLookMultiplicityAdSumNum)
                {
                    cishu = count - GameDataModel.DayLookMultiplicityAdSumNum;
                    mulitplicityNum = key;
                    break;
                }
            }
        }
        if (mulitplicityNum == 0)
        {
            cishu = GameManager.EveryDayMaxAdNum - GameDataModel.DayLookAdSumNum;
            return 3;
        }
        return mulitplicityNum;
    }

    public void Subtract(bool isMultiplicity)
    {
        // A multiplied claim advances both counters; a plain one advances only the daily total, so
        // GetAwardMultiplicity's schedule moves on multiplied claims alone.
        if (isMultiplicity)
        {
            GameDataModel.DayLookMultiplicityAdSumNum++;
            Debug.Log("加一次已经多倍领取次数");
        }
        GameDataModel.DayLookAdSumNum++;
        JsonTool.Save(GameDataModel);
    }

    /// <summary>
    /// 添加兵球
    /// </summary>
    public void AddHb(int glod = 0, bool iswushi = true)
    {
        // When X1Config.ISOPENAD is set, the balance is left unchanged; IsOpenHB always returns
        // true, so the next check never exits.
        if (X1Config.ISOPENAD) return;
        if (!IsOpenHB)
            return;
        HbMoney += glod;
        JsonTool.Save(GameDataModel);
    }
    /// <summary>
    /// 添加金币
    /// </summary>
    public void AddGlod(float glod = 0)
    {
        if (X1Config.ISOPENAD) return;
        Gold += glod;
        JsonTool.Save(GameDataModel);
    }

    public void AddLevelGrade(int i = 1)
    {
        // Reports one "play" to TaskManager, then advances the level by exactly one before saving.
        UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs()
        {
            sign = "play",
            amount = 1
        });
        GameDataModel.AddLevelGrade(1);
        JsonTool.Save(GameDataModel);
    }

    private float CameraOrthSize
    {
        get
        {
            // float.MaxValue marks "not computed yet", so the value is worked out once from the
            // screen size at first read and cached. Example: on a 1080x2400 screen the ratio is
            // 0.45, so size = 20.25 / 0.45 / 2 = 22.5 and the result is 18 - (22.5 - 18) = 13.5.
            if (cameraOrthSize == float.MaxValue)
            {
                float targetAspect = 20.25f;
                float screenRatio = Screen.width * 1f / Screen.height;
                float size = targetAspect / screenRatio / 2;//此处多除个2是因为camera.orthographicSize是相机视野大小的一半
                cameraOrthSize = 18 - (size - 18); //将调整加到原本基础正交18上
            }
            return cameraOrthSize;
        }
    }

    Dictionary<int, TaskTest> PrincipalTaskDic { get => Config.PrincipalTaskDic; }
    Dictionary<int, TaskTest> EverydayTaskDic { get => Config.EverydayTaskDic; }

    public void Init()
    {
        // Pushes the current values to whoever has subscribed, so views can draw their first
        // state.
        GlodUpdateAction?.Invoke(Gold);
        HbMoneyUpdateAction?.Invoke(HbMoney);
    }

    /// <summary>
    /// 一天的初始化数据
    /// </summary>
    /// <returns>是否今天</returns>
    public bool EveryDataInitialization()
    {
        Debug.Log("不是一天");
        GameTaskModel.everydayTask = new List<Task>();
        GameTaskModel.TenEveryTask = new Task();
        GameDataModel.awardMultiplicityNumData = new AwardMultiplicityNum();
        JsonTool.Save(GameDataModel);
        //清空每日在线相关
        UnityDoDesSingle<OnLineAward>.Get.OnLineNumModel = new OnLineNumModel();
        JsonTool.Save(UnityDoDesSingle<OnLineAward>.Get.OnLineNumModel);
        //清除每日幸运转盘
        PlayerPrefs.DeleteKey("LuckyDrow");
        // The lucky-wheel key is deleted and then set straight back to 20, so each day starts from
        // that count.
        PlayerPrefs.SetInt("LuckyDrow", 20);
        //清除打工计数
        GoWorkModel = new GoWorkModel();
        JsonTool.Save(GoWorkModel);
        //清除每日普通、广告兵球购买数量
        gameDataModel.DayCommonBuyHBMoney = 0;
        gameDataModel.DayAdBuyHBMoney = 0;
        //清除每日闯关数量
        gameDataModel.PassLevelNum = 0;
        //清楚每日提现次数
        gameDataModel.DayWithdrawNum = 0;
        //清楚任务完成下载充值余额任务次数
        GameDataModel.AccomplishDownLoadTaskNum = 0;

        GameDataModel.IsPay = false;
        JsonTool.Save(GameDataModel);
        //清除每日提示
        PlayerPrefs.DeleteKey("提示次数");
        //清楚每日在线相关
        WEBTimeManagerScript.CurrentOnLineTime = 0;
        WEBTimeManagerScript.LastUpLineTimerOnLine = 0;
        OnLineTimeManagerScript.OnLineGetAwardCount = 0;
        PlayerPrefs.DeleteKey("CurrDayMaxAwardNum");
        //清除每日可领广告数量
        PlayerPrefs.DeleteKey("DayGetNum");
        PlayerPrefs.DeleteKey("DayCustomsClearance");

        GameDataModel.DayLookAdSumNum = 0;
        GameDataModel.DayLookMultiplicityAdSumNum = 0;

        GameDataModel.ykyRewardNum = 0;//游可游激励视频次数统计
        GameDataModel.ykyInsNum = 0;//游可游插屏次数统计

        GameDataModel.feeDayNum = 0;    //视屏
        GameDataModel.intDayNum = 0;    //插屏
        GameDataModel.bannerDayNum = 0; //banner

        //每日重置刘的初始化
        GatherPrice.RoldenIndex = 0;
        GatherPrice.GreenIndex = 0;
        GatherCore.DailyReset();
        //通过反射调用
        JsonTool.Save(GameDataModel);
        InitConfigTool.Init(typeof(DailyResetAttribute));
        IsSameData = true;
        return IsSameData;
    }

    public void InitView()
    {
        Debug.Log("刷新任务");
        GameManager.Ins.AppTask(false);
        UnityDoDesSingle<TaskManager>.Get.RefreshAllTask();

        OnlineRefView?.Invoke();
    }
    /// <summary>
    /// When the id exists in config, a saved task with the same id gets its rewards refreshed from
    /// config and is returned as that same saved object; these changes are not written to disk
    /// here. Otherwise a new, unsaved Task is built from the config row. An id not in config
    /// returns null.
    /// </summary>
    public Task GetPrincipalTaskModel(int id)
    {
        if (PrincipalTaskDic.ContainsKey(id))
        {
            var taskTest = PrincipalTaskDic[id];
            for (int i = 0; i < GameTaskModel.principalTask.Count; i++)
            {
                if (GameTaskModel.principalTask[i].id == id)
                {
                    GameTaskModel.principalTask[i].awardGold = taskTest.awardGold;
                    GameTaskModel.principalTask[i].hbMoney = taskTest.hbMoney;
                    return GameTaskModel.principalTask[i];
                }
            }
            var condition = ReturnCondition(taskTest);
            var task = new Task()
            {
                id = id,
                describe = taskTest.describe,
                condition = condition,
                awardGold = taskTest.awardGold,
                hbMoney = taskTest.hbMoney
            };
            return task;
        }
        return null;
    }
    /// <summary>
    /// Same lookup as GetPrincipalTaskModel, but matched against the daily task config and saved
    /// daily tasks.
    /// </summary>
    public Task GetEverydayTaskModel(int id)
    {
        if (EverydayTaskDic.ContainsKey(id))
        {
            var taskTest = EverydayTaskDic[id];
            for (int i = 0; i < GameTaskModel.everydayTask.Count; i++)
            {
                if (GameTaskModel.everydayTask[i].id == id)
                {
                    GameTaskModel.everydayTask[i].awardGold = taskTest.awardGold;
                    GameTaskModel.everydayTask[i].hbMoney = taskTest.hbMoney;
                    return GameTaskModel.everydayTask[i];
                }
            }
            var condition = ReturnCondition(taskTest);
            var task = new Task()
            {
                id = id,
                describe = taskTest.describe,
                condition = condition,
                awardGold = taskTest.awardGold,
                hbMoney = taskTest.hbMoney
            };
            return task;
        }
        return null;
    }

    /// <summary>
    /// Yields at most one condition, chosen in the order play, turntable, adv by the first target
    /// above zero; if none is above zero the list is empty.
    /// </summary>
    List<TaskCondition> ReturnCondition(TaskTest taskTest)
    {
        var taskCodition = new List<TaskCondition>();
        if (taskTest.play_target_num > 0)
        {
            taskCodition.Add(new TaskCondition() { conditionSign = "play", targetAmount = taskTest.play_target_num });
        }
        else if (taskTest.turntable_target_num > 0)
        {
            taskCodition.Add(new TaskCondition() { conditionSign = "turntable", targetAmount = taskTest.turntable_target_num });
        }
        else if (taskTest.adv_target_num > 0)
        {
            taskCodition.Add(new TaskCondition() { conditionSign = "adv", targetAmount = taskTest.adv_target_num });
        }
        return taskCodition;
    }

    /// <summary>
    /// Returns null when the id is not in the principal task config.
    /// </summary>
    public TaskTest GetTask(int taskId)
    {
        TaskTest taskTest = null;
        PrincipalTaskDic.TryGetValue(taskId, out taskTest);
        return taskTest;
    }

    public TaskTest GetEverydayTask(int taskId)
    {
        TaskTest taskTest = null;

        EverydayTaskDic.TryGetValue(taskId, out taskTest);

        return taskTest;
    }

    public void HuoQuWebData()
    {
        StartCoroutine(GameManager.LoopFun(1, delegate
        {
        }));
    }

}
