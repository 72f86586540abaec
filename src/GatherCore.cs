/*
 * Runs the home grid of 12 cells in waves and keeps its progress in the static GameCoreDataModel.
 * While NextHatchTime is 0 the grid is shown and dealt from the current wave's counts. Collecting
 * a cell reports to Get, and emptying the last one calls NextLevel, which moves to the next wave
 * and starts a countdown in seconds. CountDownUpdate takes a second off per call; once the
 * countdown is below zero, SpeedUp clears the timer and grid so StartPlay deals a fresh grid. Each
 * change is uploaded under "CoreDate", but only after InitGameData has run.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class GatherCore : CoreBase
{
    #region RedpacketData

    static GameCoreDataModel gameCoreDataModel;

    public static GameCoreDataModel GameCoreDataModel
    {
        get => gameCoreDataModel;
        set => gameCoreDataModel = value;
    }

    #endregion

    /// <summary>
    /// Wave table for players on their first day; oldGatherConfigModel below is for later days.
    /// Both start with the same defaults until InitConfig replaces them.
    /// </summary>
    static GatherConfigModel newGatherConfigModel = new GatherConfigModel()
    {
        GatherConfig = new List<GatherBatchConfigModel>()
            {
                new GatherBatchConfigModel(){ CreateTime=0,RoldenNum=3,GreenNum=7,RedpacketNum=2},
                new GatherBatchConfigModel(){ CreateTime=15,RoldenNum=3,GreenNum=7,RedpacketNum=2}
            }
    };

    static GatherConfigModel oldGatherConfigModel = new GatherConfigModel()
    {
        GatherConfig = new List<GatherBatchConfigModel>()
            {
                new GatherBatchConfigModel(){ CreateTime=0,RoldenNum=3,GreenNum=7,RedpacketNum=2},
                new GatherBatchConfigModel(){ CreateTime=15,RoldenNum=3,GreenNum=7,RedpacketNum=2}
            }
    };
    static string oldGatherConfigString;


    /// <summary>
    /// Chooses the table by GameManager.createDay: a value of 1 or less gets the new-player waves.
    /// </summary>
    public static GatherConfigModel GatherConfigModel
    {
        get
        {
            if (GameManager.createDay <= 1)
            {
                return newGatherConfigModel;
            }
            else
            {
                return oldGatherConfigModel;
            }
        }
    }

    /// <summary>
    /// Each of the three settings is parsed in its own try block, so one bad entry falls back to
    /// its default without affecting the others.
    /// </summary>
    [InitConfig]
    public static void InitConfig(JsonData jsonData)
    {
        try
        {
            Debug.Log(jsonData["newGatherConfigModel"].ToString());
            newGatherConfigModel = JsonMapper.ToObject<GatherConfigModel>(jsonData["newGatherConfigModel"].ToString());
        }
        catch (System.Exception e)
        {
            newGatherConfigModel = new GatherConfigModel()
            {
                GatherConfig = new List<GatherBatchConfigModel>()
            {
               new GatherBatchConfigModel(){ CreateTime=0,RoldenNum=3,GreenNum=7,RedpacketNum=2},
               new GatherBatchConfigModel(){ CreateTime=15,RoldenNum=3,GreenNum=7,RedpacketNum=2}
            }
            };
            Debug.LogError("解析新用户每波能量配置错误--" + e);
        }

        try
        {
            oldGatherConfigModel = JsonMapper.ToObject<GatherConfigModel>(jsonData["oldGatherConfigModel"].ToString());
        }
        catch (System.Exception e)
        {
            oldGatherConfigModel = new GatherConfigModel()
            {
                GatherConfig = new List<GatherBatchConfigModel>()
            {
               new GatherBatchConfigModel(){ CreateTime=0,RoldenNum=3,GreenNum=7,RedpacketNum=2},
               new GatherBatchConfigModel(){ CreateTime=15,RoldenNum=3,GreenNum=7,RedpacketNum=2}
            }
            };
            Debug.LogError("解析老用户每波能量配置错误--" + e);
        }


        try
        {
            DaySpeedUpNumMax = int.Parse(jsonData["DaySpeedUpNumMax"].ToString());
        }
        catch (System.Exception e)
        {
            DaySpeedUpNumMax = 50;
            Debug.LogError("解析每日最大加速次数配置错误--" + e);
        }


    }

    /// <summary>
    /// A blank or missing "CoreDate" entry, or one that JsonMapper cannot map, starts from a new
    /// GameCoreDataModel.
    /// </summary>
    [InitGameData]
    public static void InitGameData(JsonData jsonData)
    {
        string CoreDataString = "";
        try
        {
            CoreDataString = (string)jsonData["CoreDate"].ToString();
        }
        catch (System.Exception e)
        {
            CoreDataString = "";
        }
        if (string.IsNullOrEmpty(CoreDataString.Trim()))
        {
            GameCoreDataModel = new GameCoreDataModel();
        }
        else
        {
            try
            {
                GameCoreDataModel = JsonMapper.ToObject<GameCoreDataModel>(CoreDataString);

                // If DailyReset ran before the saved data arrived, the reset is applied again so
                // the loaded SpeedUpNum is cleared too.
                if(isDailyReset){
                    DailyReset();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("获取用户数据错误--使用默认数据");
                GameCoreDataModel = new GameCoreDataModel();
            }
        }

        // Uploads are allowed from here on. NeedRest is true once Init has drawn the view, and the
        // view is then redrawn with the loaded data.
        isInitGameData = true;
        if (NeedRest)
        {
            FindObjectOfType<CoreBase>().StartPlay();
        }
    }
    static bool isInitGameData;
    static bool NeedRest;

    static bool isDailyReset;
    /// <summary>
    /// Zeroes the day's speed-up count. Before game data loads, UploadingUpData skips the upload,
    /// and InitGameData repeats the reset after loading.
    /// </summary>
    public static void DailyReset() {

        if(GameCoreDataModel!=null){
            GameCoreDataModel.SpeedUpNum=0;
            UploadingUpData();
        }

        if (NeedRest)
        {
            FindObjectOfType<CoreBase>().StartPlay();
        }
        isDailyReset=true;
    }


    /// <summary>
    /// Wave numbers start at 1 and index GatherConfig as value - 1. The getter caps the stored
    /// value at the table size: with 2 waves and a stored 5 it returns 2, so the last wave repeats.
    /// The setter stores the raw value.
    /// </summary>
    public int CurrWavenumber
    {
        get
        {
            if (GameCoreDataModel.CurrWavenumber < GatherConfigModel.GatherConfig.Count)
            {
                return GameCoreDataModel.CurrWavenumber;
            }
            else
            {
                return GatherConfigModel.GatherConfig.Count;
            }
        }

        set
        {
            GameCoreDataModel.CurrWavenumber = value;
        }
    }

    #region controllerData

    public GameObject gridsParent;
    public GameObject intervalParent;
    public Text down_load_time_text;
    public Text speed_up_num_text;
    HomeGridItem[] _gridItems;
    int nexthatchDatetime;
    /// <summary>
    /// True while the countdown panel is ticking; CountDownUpdate does nothing otherwise.
    /// </summary>
    bool isCountDown;

    /// <summary>
    /// Daily cap on ad speed-ups; InitConfig may replace it from "DaySpeedUpNumMax".
    /// </summary>
    static int DaySpeedUpNumMax = 50;

    #endregion

    /// <summary>
    /// Returns early until InitGameData has run, so the default model that Init may create is not
    /// uploaded in place of saved data.
    /// </summary>
    private static void UploadingUpData()
    {
        if (!isInitGameData)
        {
            return;
        }

        var jsonDataCore = new JsonData();
        jsonDataCore["CoreDate"] = JsonMapper.ToJson(GameCoreDataModel);

        UnityDoDesSingle<HttpTool>.Get.UploadingGameData(jsonDataCore);
    }

    /// <summary>
    /// Finds the cell views under "grids" and creates a model if game data has not loaded yet. It
    /// then hides both guide objects, draws the view and hands CountDownUpdate to DelayedUtility
    /// with 1f.
    /// </summary>
    public override void Init()
    {
        _gridItems = transform.Find("grids").GetComponentsInChildren<HomeGridItem>();

        if (GameCoreDataModel == null)
        {
            GameCoreDataModel = new GameCoreDataModel();
        }

        this.transform.Find("guid").gameObject.SetActive(false);
        this.transform.Find("guid_two").gameObject.SetActive(false);
        //初始化部分
        StartPlay();
        // Set after the first draw so later InitGameData and DailyReset calls know to redraw.
        NeedRest = true;


        UnityDoDesSingle<DelayedUtility>.Get.DelayedWhileFunc(() =>
         {
             CountDownUpdate();
         }, 1f);


    }

    //新手引导
    public void Isguid()
    {
        GameObject guidgameObject = this.transform.Find("guid").gameObject;
        GameObject guid_twogameObject = this.transform.Find("guid_two").gameObject;
        if (!UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsFinishGuide)
        {
            Debug.Log("开始引导");
            guidgameObject.SetActive(true);
            guid_twogameObject.SetActive(true);
            UnityDoDesSingle<GuidanceManager>.Get.ReStart();
        }
    }

    /// <summary>
    /// A nonzero NextHatchTime shows the countdown panel. A negative one means the wait has already
    /// run out, so SpeedUp deals the grid at once. Zero shows the grid.
    /// </summary>
    public override void StartPlay()
    {
        Debug.Log("初始化2");
        if (GameCoreDataModel.NextHatchTime != 0)
        {

            isCountDown = GameCoreDataModel.NextHatchTime >= 0;
            gridsParent.SetActive(false);
            intervalParent.SetActive(true);

            // Remaining speed-ups today; for example, a cap of 50 with 12 used shows 38.
            speed_up_num_text.text = (DaySpeedUpNumMax - GameCoreDataModel.SpeedUpNum).ToString();

            if (!isCountDown)
            {
                SpeedUp();
            }

        }
        else
        {
            gridsParent.SetActive(true);
            intervalParent.SetActive(false);

            InitGatherView();
        }


    }

    /// <summary>
    /// The order matters. The grid is cleared so InitGatherView deals a new one, the wave advances,
    /// and the delay comes from the new wave's entry. Example: leaving wave 1 reads
    /// GatherConfig[1], and a CreateTime of 15 gives 900 seconds. A CreateTime of 0 leaves
    /// NextHatchTime at 0, so StartPlay shows the next grid at once.
    /// </summary>
    public override void NextLevel()
    {
        GameCoreDataModel.GatherDataModel.gridItemEnums = null;
        CurrWavenumber += 1;
        GameCoreDataModel.NextHatchTime = (int)(GatherConfigModel.GatherConfig[CurrWavenumber - 1].CreateTime * 60);
        UploadingUpData();
        StartPlay();
    }

    /// <summary>
    /// Each call takes one second off NextHatchTime. It shows H:M:S when an hour or more remains
    /// and M:S otherwise; for example, 3725 shows 01:02:05 and 125 shows 02:05. Below zero it hands
    /// over to SpeedUp; otherwise the remaining time is uploaded so the saved countdown stays
    /// current.
    /// </summary>
    void CountDownUpdate()
    {
        if (isCountDown)
        {
            int t = (--GameCoreDataModel.NextHatchTime);
            int hour = t / 3600;
            int min = (t % 3600) / 60;
            int sec = (t % 3600) % 60;

            if (hour > 0)
            {
                down_load_time_text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
            }
            else
            {
                down_load_time_text.text = string.Format("{0:D2}:{1:D2}", min, sec);
            }

            if (t < 0)
            {
                SpeedUp();
            }
            else
            {
                UploadingUpData();
            }
        }
    }

    /// <summary>
    /// Expects the grid array to exist; GridItemIsAllNul below also counts a null array as empty.
    /// </summary>
    bool GridItemEnumAllIsNull()
    {
        foreach (GridItemEnum item in GameCoreDataModel.GatherDataModel.gridItemEnums)
        {
            if (item != GridItemEnum.Null)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Called by a cell with its position. It empties that cell and moves to the next wave once no
    /// cell is left. Any exception while clearing, such as an index outside the array, falls back
    /// to SpeedUp, which deals a fresh grid.
    /// </summary>
    public void Get(int index)
    {
        if (GridItemEnumAllIsNull())
        {
            Debug.Log("下一波了");
            NextLevel();
        }
        else
        {
            try
            {
                GameCoreDataModel.GatherDataModel.gridItemEnums[index] = GridItemEnum.Null;
                if (GridItemEnumAllIsNull())
                {
                    Debug.Log("下一波了");
                    NextLevel();
                }
                else
                {
                    UploadingUpData();
                }
            }
            catch (System.Exception e)
            {
                SpeedUp();
            }
        }


    }

    bool GridItemIsAllNul()
    {
        if (GameCoreDataModel.GatherDataModel.gridItemEnums == null)
        {
            return true;
        };

        foreach (GridItemEnum item in GameCoreDataModel.GatherDataModel.gridItemEnums)
        {
            if (item != GridItemEnum.Null)
            {
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// Deals a new grid from the current wave's counts only when none exists or every cell is
    /// empty, so a partly collected grid is kept across StartPlay calls.
    /// </summary>
    void InitGatherView()
    {
        if (GameCoreDataModel.GatherDataModel.gridItemEnums == null || GridItemIsAllNul())
        {
            GameCoreDataModel.GatherDataModel.gridItemEnums = new GridItemEnum[12];
            int CurrWavenumberIndex = CurrWavenumber - 1;
            Debug.Log("能量配置----------");
            Debug.Log("能量配置----------" + GatherConfigModel.GatherConfig[CurrWavenumberIndex]);
            GameCoreDataModel.GatherDataModel.gridItemEnums = RandGridItemEnum(GatherConfigModel.GatherConfig[CurrWavenumberIndex]);

            UploadingUpData();

        }

        //强制引导
        if (!UnityDoDesSingle<GameDataManager>.Get.GameDataModel.IsFinishGuide)
        {
            //至少有一个能量在10位置
            GameCoreDataModel.GatherDataModel.gridItemEnums[9] = GridItemEnum.Rolden;
            UploadingUpData();
        }

        //初始化能量
        for (int i = 0; i < _gridItems.Length; i++)
        {
            // _gridItems[i] pairs with gridItemEnums[i], so there must be no more cell views than
            // the 12 dealt entries.
            _gridItems[i].Init(GameCoreDataModel.GatherDataModel.gridItemEnums[i]);
        }
    }

    /// <summary>
    /// Below the daily cap, a rewarded ad is shown, and its callback counts the speed-up and skips
    /// the wait. At the cap a tooltip is shown instead.
    /// </summary>
    public void SpeedUpButtonFunc()
    {
        if (GameCoreDataModel.SpeedUpNum < DaySpeedUpNumMax)
        {
            UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hb, fakeAward) =>
               {
                   GameCoreDataModel.SpeedUpNum++;
                   SpeedUp();
               }, false, "def");
        }
        else
        {
            Tooltip.ShowTooltip("今日超级加速以达到上限！");
        }

    }

    /// <summary>
    /// Stops the countdown and clears the timer and grid before StartPlay. StartPlay then takes the
    /// grid branch, and InitGatherView deals a new grid for the current wave.
    /// </summary>
    void SpeedUp()
    {
        isCountDown = false;
        GameCoreDataModel.NextHatchTime = 0;
        GameCoreDataModel.GatherDataModel.gridItemEnums = null;
        UploadingUpData();
        StartPlay();
    }


    /// <summary>
    /// Collects every cell in order through Get and empties each view.
    /// </summary>
    public void GetAll()
    {
        Debug.Log("获取所有能量");
        for (int i = 0; i < _gridItems.Length; i++)
        {
            Get(i);
            this._gridItems[i].Init(GridItemEnum.Null);
        }
    }

    public void TempGuiNext()
    {
        this.transform.Find("guid_two").gameObject.SetActive(false);
        UnityDoDesSingle<GuidanceManager>.Get.NextGuid();
        UnityDoDesSingle<GuidanceManager>.Get.StartGuid();
    }

    /// <summary>
    /// Deals 12 cells from the three counts. Each cell draws p in 1..3, since Unity's int
    /// Random.Range excludes the upper bound. p values 1, 2 and 3 take from the Rolden, Green and
    /// Redpacket counts, and p becomes the cell's GridItemEnum value. The counts need to add up to
    /// at least 12 so every cell finds stock; the shown tables use 3+7+2 and 8+4+0.
    /// </summary>
    public static GridItemEnum[] RandGridItemEnum(RandItemEunmModel randItemEunmModel)
    {
        GridItemEnum[] _randGridItemEnum = new GridItemEnum[12];
        int greenRandNum = randItemEunmModel.GreenNum;
        int redpacketRandNum = randItemEunmModel.RedpacketNum;
        int roldenRandNum = randItemEunmModel.RoldenNum;

        Debug.Log("初始化---1");
        for (int i = 0; i < 12; i++)
        {
            int p = UnityEngine.Random.Range(1, 4);
            while (true)
            {
                Debug.Log("初始化---2---" + p);
                // A break inside a case only leaves the switch, and the break after the switch
                // leaves the while. continue retries with the next kind, with 3 wrapping to 1.
                // Example: p=1 with no Rolden left becomes 2 and takes a Green if any remain.
                switch (p)
                {
                    case 1:
                        if (roldenRandNum > 0)
                        {
                            roldenRandNum--;
                            break;
                        }
                        else
                        {
                            p += 1;
                            if (p > 3)
                            {
                                p = 1;
                            }
                            continue;
                        }
                    case 2:
                        if (greenRandNum > 0)
                        {
                            greenRandNum--;
                            break;
                        }
                        else
                        {
                            p += 1;
                            if (p > 3)
                            {
                                p = 1;
                            }
                            continue;
                        }
                    case 3:
                        if (redpacketRandNum > 0)
                        {
                            redpacketRandNum--;
                            break;
                        }
                        else
                        {
                            p += 1;
                            if (p > 3)
                            {
                                p = 1;
                            }
                            continue;
                        }
                    default:
                        break;
                }
                break;
            }
            Debug.Log("初始化---3");
            _randGridItemEnum[i] = (GridItemEnum)p;
        }
        Debug.Log("初始化---4");
        return _randGridItemEnum;
    }
}

/// <summary>
/// A null gridItemEnums means no grid has been dealt; SpeedUp and NextLevel set it to null to force
/// a new deal.
/// </summary>
[System.Serializable]
public class GatherDataModel
{
    public GridItemEnum[] gridItemEnums;
}

/// <summary>
/// NextHatchTime is the countdown in seconds: 0 while a grid is shown and negative once overdue.
/// SpeedUpNum counts today's ad speed-ups, and CurrWavenumber starts at 1.
/// </summary>
[System.Serializable]
public class GameCoreDataModel
{
    public GatherDataModel GatherDataModel = new GatherDataModel();
    public int NextHatchTime;
    public int SpeedUpNum;
    public int CurrWavenumber = 1;
}
