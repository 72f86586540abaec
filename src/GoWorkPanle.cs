/*
 * Runs a timed work job. GoWork fetches the current time, stores a finish time WorkTime seconds
 * later in the shared GoWorkModel, uses up one daily job and saves. The UpdateGame coroutine polls
 * every second. While a job runs, it fetches network time and either shows a countdown or marks
 * the reward claimable, toggling the home panel's hongdian3 dot. Once claimable, GoWork plays a
 * reward ad and opens AwardPanel, whose claim action resets and saves the model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GoWorkModel
{
    public bool isWork;

    /// <summary>
    /// Finish time kept as text and parsed with Convert.ToDateTime. The default is a fixed past
    /// time, which is written back after a claim.
    /// </summary>
    public string Accomplish = "2020-11-18 11:13:36";

    /// <summary>
    /// Jobs left: GoWork starts one only while this is above zero and decrements it each time.
    /// </summary>
    public int goWorkNum = 5;
}

public class GoWorkPanle : BaseUI
{
    /// <summary>
    /// Job length in seconds; the default 3600 gives a first countdown of 60:00.
    /// </summary>
    public int WorkTime = 3600;

    public Text DownTime_text;

    public Button goWork_but;

    public Button back;

    public Sprite[] icon;

    public Image tootipImage;


    /// <summary>
    /// Set once the finish time has passed. It stops further time checks and makes GoWork claim
    /// instead of start.
    /// </summary>
    private bool isget = false;

    private bool isopen = false;


    private float index = 1f;


    private HomeMainPlane homeMainPlane;

    private TimeSpan subtime;
    private string downtimestring;


    /// <summary>
    /// Keeps the idle view from being redrawn every second. Starting a job clears it, so the idle
    /// view is drawn again after the next claim.
    /// </summary>
    private bool isfresh = false;


    private DateTime currtime;

    public override string UIPrefabName
    {
        get
        {
            return "GoWorkPanle";
        }
    }


    public override string UIDescribe
    {
        get
        {
            return "去打工页面";
        }
    }

    public override void Init()
    {
        base.Init();
        goWork_but.onClick.AddListener(GoWork);

        back.onClick.AddListener(() =>
        {
         
            UnityDoDesSingle<UIManager>.Get.HideUI<GoWorkPanle>();

        });



        Refresh();
    }


    GoWorkModel GoWorkModel
    {
        get
        {
            return UnityDoDesSingle<GameDataManager>.Get.GoWorkModel;
        }
    }


    /// <summary>
    /// Must run as a coroutine. Each pass updates GameManager.IsHaveWifi and refreshes the work
    /// state. It shows the home panel's Withdrawbut only while the network is reachable, then waits
    /// one second.
    /// </summary>
    public IEnumerator UpdateGame()
    {

        while (true)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                GameManager.IsHaveWifi = true;
                if (GoWorkModel.isWork)
                {
                    if (!isget)
                    {
                        DateTime currtime = DateTime.Now;


                        // Asks a remote time service first. A reply longer than 200 characters is
                        // treated as unusable, and the time then comes from the Date response
                        // header of a second site.
                        WWW www = new WWW("http://quan.suning.com/getSysTime.do");
                        while (!www.isDone)
                        {
                            yield return 0;
                        }
                        if (www.text.Length > 200)
                        {
                            WWW baiduwww = new WWW("https://www.baidu.com");
                            yield return baiduwww;

                            if (baiduwww.isDone && string.IsNullOrEmpty(baiduwww.error))
                            {
                                Dictionary<string, string> dictie = baiduwww.responseHeaders;

                                string url = "DATE";
               
                                string time = null;
                                if (dictie != null && dictie.ContainsKey(url))
                                {
                                    dictie.TryGetValue(url, out time);
                                }

                                if (time == null)
                                {
                                    Debug.Log("DATE is null");
                                    currtime = DateTime.Now;
                                }
                                else
                                {
                                    currtime = OffLineTimer.GMT2Local(time);
                                }
                            }
                            baiduwww.Dispose();
                        }
                        else
                        {
                            // A reply that fails to parse is ignored, leaving currtime at the
                            // device time taken above.
                            try
                            {
                                currtime = Convert.ToDateTime(JsonUtility.FromJson<OffLineTimer.WebTime>(www.text).sysTime2);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        www.Dispose();

                      

                        // Remaining time is finish minus now: a finish of 12:00:00 and a now of
                        // 11:58:30 give 90 seconds, shown as 1:30.
                        subtime = Convert.ToDateTime(GoWorkModel.Accomplish).Subtract(currtime);
                        // Zero or less means the job is done: the claim icon appears, the
                        // countdown hides and hongdian3 is switched on.
                        if (subtime.TotalSeconds <= 0)
                        {
                            isget = true;
                            Debug.Log("可以领取");
                            tootipImage.sprite = icon[1];
                            tootipImage.SetNativeSize();
                            SetGoFalse(tootipImage.gameObject);

                            SetGoFalse(DownTime_text.gameObject, false);
                            SetGoFalse(HomeMainPlane.hongdian3);
                        }
                        else
                        {
                            downtimestring = TimeConversion((float)subtime.TotalSeconds) + "后可领取";

                            DownTime_text.text = downtimestring;

                            SetGoFalse(DownTime_text.gameObject);
                            SetGoFalse(tootipImage.gameObject, false);
                            SetGoFalse(HomeMainPlane.hongdian3,false);
                        }

                    }
                }
                else
                {
                    // Idle view: icon[0] while jobs remain, otherwise the used-up message. It is
                    // drawn once per isfresh reset.
                    if (!isfresh)
                    {
                        if (GoWorkModel.goWorkNum > 0)
                        {
                            tootipImage.sprite = icon[0];
                            tootipImage.SetNativeSize();
                            tootipImage.gameObject.SetActive(true);
                            DownTime_text.gameObject.SetActive(false);
                            SetGoFalse(HomeMainPlane.hongdian3);
                        }
                        else
                        {
                            Debug.Log("设置图");
                            DownTime_text.gameObject.SetActive(true);
                            DownTime_text.text = "今日打工次数以用完！";
                            tootipImage.gameObject.SetActive(false);
                            SetGoFalse(HomeMainPlane.hongdian3, false);
                        }
                        isfresh = true;
                    }
                }
            }

            else
            {
                GameManager.IsHaveWifi = false;
            }

            UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>().Withdrawbut.gameObject.SetActive(GameManager.IsHaveWifi);

            yield return new WaitForSeconds(1);
        }

    }

    HomeMainPlane HomeMainPlane
    {
        get
        {
            if (homeMainPlane == null)
            {
                homeMainPlane = UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>();
            }

            return homeMainPlane;
        }
    }

    /// <summary>
    /// SetActive is called only when the state differs. iskai defaults to true, so a one-argument
    /// call shows the object.
    /// </summary>
    void SetGoFalse(GameObject go, bool iskai = true)
    {
        if (go.activeSelf != iskai)
        {
            go.gameObject.SetActive(iskai);
        }

       
    }

    /// <summary>
    /// Draws the same idle view as UpdateGame; it runs at Init and after the reward ad.
    /// </summary>
    void Refresh()
    {

        if (GoWorkModel.goWorkNum > 0)
        {
            tootipImage.sprite = icon[0];
            tootipImage.SetNativeSize();
            tootipImage.gameObject.SetActive(true);
            DownTime_text.gameObject.SetActive(false);
            SetGoFalse(HomeMainPlane.hongdian3);
        }
        else
        {
            Debug.Log("设置图");
            DownTime_text.gameObject.SetActive(true);
            DownTime_text.text = "今日打工次数以用完！";
            tootipImage.gameObject.SetActive(false);
            SetGoFalse(HomeMainPlane.hongdian3, false);
        }


    }

    public void GoWork()
    {

        // Start path: needs no running job, jobs left, and a reachable network as last seen by
        // UpdateGame.
        if (!GoWorkModel.isWork && GoWorkModel.goWorkNum>0)
        {
            if (!GameManager.IsHaveWifi)
            {
                Tooltip.ShowTooltip("网络连接不可用");
                return;
            }

            // The model and view change only when OffLineTimer.GetCurrtime delivers a time, so a
            // fetch that never returns leaves everything unchanged.
            StartCoroutine(UnityDoDesSingle<OffLineTimer>.Get.GetCurrtime((DateTime d)=> 
            {

                DateTime daatetime = d;
                // The finish time round-trips through ToString and Convert.ToDateTime, both using
                // the current culture's format.
                GoWorkModel.Accomplish = daatetime.AddSeconds((double)WorkTime).ToString();
                GoWorkModel.isWork = true;

                TimeSpan s = Convert.ToDateTime(GoWorkModel.Accomplish).Subtract(daatetime);
                Debug.Log("去打工了 " );
                DownTime_text.gameObject.SetActive(true);
                DownTime_text.text = TimeConversion((float)s.TotalSeconds)+"后可领取";
                tootipImage.gameObject.SetActive(false);
                SetGoFalse(HomeMainPlane.hongdian3, false);

                GoWorkModel.goWorkNum--;
                isfresh = false;

                Save();
            }));

           
        }

        // Claim path: only UpdateGame sets isget. The ad callback clears isget and isWork and
        // opens AwardPanel with a fixed 5000. AwardPanel's claim action resets the finish time and
        // saves.
        if (isget)
        {

            UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.TimeJobVideo);
            UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hbNum, fakeAward) =>
            {
                isget = false;

                GoWorkModel.isWork = false;

                UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                {
                    hbMoney = 5000,
                    getEnmu = GetEnmu.Direct,

                    GetAction = (hb,fakehb) =>
                    {
                        GoWorkModel.isWork = false;

                        GoWorkModel.Accomplish = "2020-11-18 11:13:36";

                        Save();
                        

                    },


                });

                Refresh();



            }, true , "def");




        }

        


    }

    string str;
    /// <summary>
    /// Formats seconds as minutes:seconds with two-digit seconds. Minutes are not split into hours,
    /// so 3725 seconds gives 62:05.
    /// </summary>
    private string TimeConversion(float num)
    {
        str = string.Format("{0}:{1}", (int)(num / 60f), ((int)(num % 60)).ToString("00"));

        return str;
    }


    /// <summary>
    /// Saves only GoWorkModel, so the finish time, isWork and goWorkNum survive a restart, while
    /// isget and isfresh start false again.
    /// </summary>
    void Save()
    {

        JsonTool.Save(UnityDoDesSingle<GameDataManager>.Get.GoWorkModel, null);


    }
}
