/*
 * Drives one row of the task list. It shows a task's text and progress, and swaps the claim
 * button's sprite and click handler as the task goes from unfinished to finished to claimed.
 * InitRefresh must run first, because it stores the row's task and every handler compares ids
 * against it, so one row reacts only to its own task. BindAction subscribes the handlers to
 * TaskManager events, and RemoveAction drops them once the reward is claimed. The "tenGet" task
 * adds a countdown between reward videos, gated by isLook.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TaskGo : MonoBehaviour {
    /// <summary>
    /// Indices used: 0 unfinished, 1 ready to claim, 2 set by InGet and after claiming, 3 counting
    /// down, 4 countdown over; the array needs at least five entries.
    /// </summary>
    public Sprite[] getAwardButSprite; //各阶段领取奖励按钮图片

    public Text describe;//任务描述
    public Text award;//任务奖励数量
    public Text toState;//任务进度
    public Text downTimeText;

    public Button getAward;//领取按钮

    public Slider schedule;//进度条
    /// <summary>
    /// Set by the first InitRefresh call. The other handlers read its id, so they must not run
    /// before that call.
    /// </summary>
    private Task mytask = null;//自己的任务模型

    /// <summary>
    /// Maps a task id to its TaskTest. It is invoked without a null check, so it must be assigned
    /// before InitRefresh runs.
    /// </summary>
    public delegate TaskTest GetTaskdelegate(int a);
    public GetTaskdelegate GetTaskData;

    /// <summary>
    /// Gates the "tenGet" video. StartDownTime clears it and the countdown callback sets it again.
    /// TaskManager.RefreshTotip counts a true value as one pending item.
    /// </summary>
    public bool isLook;//是否允许点击

    /// <summary>
    /// 刷新任务界面
    /// </summary>
    /// <param name="task"></param>
    public void InitRefresh(Task task)
    {

        //初始化
        if (mytask == null)
        {
            // Only the first call stores the task and adds the click handler, so later calls do
            // not stack listeners. The handler keeps this first task.
            this.mytask = task;


            // Dispatches on the first condition's sign: "play" closes the task panel, "adv" plays
            // a video with no callback, "turntable" opens the menu panel, and "tenGet" plays a
            // counted video only while isLook is true.
            getAward.onClick.AddListener(() =>
            {
                if (task.condition[0].conditionSign == "play")
                {
                    UnityDoDesSingle<UIManager>.Get.HideUI<TaskPanel>();
                }
                else if (task.condition[0].conditionSign == "adv") {

                    UnityDoDesSingle<AdManager>.Get.ShowRewardAd(null);
                }
                else if (task.condition[0].conditionSign == "turntable")
                {
                    UnityDoDesSingle<UIManager>.Get.GetPanel<MenuPanel>().OpenMyPanel(false);
                }
                else if (task.condition[0].conditionSign == "tenGet")
                {

                    if (isLook)
                    {
                        UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.TaskDirectWatchVideo);
                        // Progress and amounts are recorded before AwardPanel opens in Confirm
                        // mode. AwardPanel only displays amounts in that mode, so nothing is
                        // credited twice.
                        UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hbNum, fakeAward) =>
                        {

                            UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs() { sign = "tenGet", amount = 1 });
                            UnityDoDesSingle<GameDataManager>.Get.AddHb((int)hbNum);
                            UnityDoDesSingle<GameDataManager>.Get.AddGlod(fakeAward);
                            UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                            {
                                hbMoney = (int)hbNum,
                                Gold = fakeAward,
                                getEnmu = GetEnmu.Confirm,
                                GetAction = (hb, fakehb) => {
                                    // After the last video (e.g. 10/10) no new wait starts;
                                    // otherwise the next countdown begins.
                                    if (mytask.condition[0].nowAmount >= mytask.condition[0].targetAmount)
                                        return;
                                    StartDownTime();
                                },
                                isOpenTian = false
                            });
                        });

                    }
                   
                }


            });
        }


        if (task.id != mytask.id)
            return;

        
        // The ?. covers only a null TaskTest. An empty description falls back to the fixed text.
        string des = GetTaskData(task.id)?.describe;
        describe.text = string.IsNullOrEmpty(des)? "观看10个视频" : des ; 
        // An unfinished "tenGet" task restarts its countdown on every refresh through here.
        if (task.condition[0].conditionSign == "tenGet")
        {
            if (!task.condition[0].isFinish)
            {
                StartDownTime();
                award.text= "最高3000红包币";
            }
            
        }
        else if (GetTaskData(task.id).awardGold > 0)
        {
            Debug.Log("刷新任务试图");
            award.text = "最高3000红包币";
        }
        else if (GetTaskData(task.id).hbMoney > 0)
        {
            
            award.text = "最高3000红包币";
        }

        // For example, 3 of 10 fills 30% of the bar and shows "3/10".
        schedule.maxValue = task.condition[0].targetAmount;
        schedule.value = task.condition[0].nowAmount;
        toState.text = $"{task.condition[0].nowAmount}/{task.condition[0].targetAmount}";


    }
    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// 

    private float countDown = 120;
    /// <summary>
    /// Badge counts are refreshed while isLook is false, so this row is not counted during the
    /// wait. The first video (nowAmount 0) waits 0 seconds; later ones wait countDown seconds.
    /// </summary>
    private void StartDownTime()
    {
        downTimeText.enabled=  true;
        this.isLook = false;
        getAward.GetComponent<Image>().sprite = getAwardButSprite[3];
        UnityDoDesSingle<TaskManager>.Get.RefreshTotip();
        GameManager.Ins.StartDownTimer(mytask.condition[0].nowAmount==0 ? 0 : countDown, downTimeText, () =>
        {
            // isLook is set before the badge refresh, so the ready row is counted again.
            this.downTimeText.enabled = false;
            this.isLook = true;
            this.getAward.GetComponent<Image>().sprite = getAwardButSprite[4];
            UnityDoDesSingle<TaskManager>.Get.RefreshTotip();
        });

    }
    /// <summary>
    /// 转换时间
    /// </summary>
    /// <param name="num"></param>
    private string TimeConversion(float num)
    {
        // For example, 125 seconds gives "2:05".
        return string.Format("{0}:{1}", (int)(num / 60), ((int)num % 60).ToString("00"));
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <param name="task"></param>
    /// <param name="issnys">是否刷新数据</param>

    public void Refresh(Task task,bool issnys=false) {

        // Handles TaskManager.RefreshTaskView. With issnys true the row adopts the new task
        // object, which later handlers then read. The bar maximum is not updated here.
        if (task.id != mytask.id)
            return;

        if (issnys)
        {
            this.mytask = task;
        }
      

       
        schedule.value = task.condition[0].nowAmount; 
        toState.text = $"{task.condition[0].nowAmount}/{task.condition[0].targetAmount}";
    }

    public void RefreshHierarchy(Task task, int index)
    {
        if (task.id != mytask.id)
            return;
        
        // The index is the row's rank among unfinished tasks, as sorted by TaskManager.
        transform.SetSiblingIndex(index);
 

    }


    /// <summary>
    /// 置为领取
    /// </summary>
    public void Accomplish(Task task)
    {
        if (task.id != mytask.id)
            return;
        // A finished "tenGet" row goes straight to the InGet state. Other rows move to the top and
        // switch to GetAward.
        if (task.condition[0].conditionSign == "tenGet")
        {
            this.downTimeText.enabled = false;
            if (coroutine != null)
                this.StopCoroutine(coroutine);
            downTimeText.enabled = false;
            InGet();
        }
        else
        {
            this.transform.SetAsFirstSibling();
            getAward.GetComponent<Image>().sprite = getAwardButSprite[1];
            // The old listeners are cleared so the dispatch handler does not fire together with
            // GetAward.
            getAward.onClick.RemoveAllListeners();
            getAward.onClick.AddListener(GetAward);
        }

       
    }

    /// <summary>
    ///  置为未完成
    /// </summary>
    public void NoAccomplish(Task task)
    {

        if (task.id != mytask.id)
            return;
        // "tenGet" rows keep the handler from InitRefresh, so their countdown and video flow stay
        // in place.
        if (task.condition[0].conditionSign == "tenGet")
        {
            return;
        }
        getAward.GetComponent<Image>().sprite = getAwardButSprite[0];
        getAward.onClick.RemoveAllListeners();
        getAward.onClick.AddListener(() => {



            if (task.condition[0].conditionSign == "play")
            {
                UnityDoDesSingle<UIManager>.Get.HideUI<TaskPanel>();
            }
            else if (task.condition[0].conditionSign == "adv")
            {

                UnityDoDesSingle<AdManager>.Get.ShowRewardAd(null);
            }
            else if (task.condition[0].conditionSign == "turntable")
            {

                UnityDoDesSingle<UIManager>.Get.GetPanel<MenuPanel>().OpenMyPanel(false);
            }
            else if (task.condition[0].conditionSign == "tenGet")
            {

                if (isLook)
                {
                    UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.TaskDirectWatchVideo);
                    UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hbNum, fakeAward) =>
                    {

                        UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs() { sign = "tenGet", amount = 1 });
                        UnityDoDesSingle<GameDataManager>.Get.AddHb((int)hbNum);
                        UnityDoDesSingle<GameDataManager>.Get.AddGlod(fakeAward);
                        UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                        {
                            hbMoney = (int)hbNum,
                            Gold = fakeAward,
                            getEnmu = GetEnmu.Confirm,
                            GetAction = (hb, fakehb) => {
                                if (mytask.condition[0].nowAmount >= mytask.condition[0].targetAmount)
                                    return;
                                StartDownTime();
                            },
                            isOpenTian = false
                        });
                    });

                }

            }
        });
    }


    public void Unfinished(Task task)
    {
        if (task.id != mytask.id)
            return;
        getAward.GetComponent<Image>().sprite = getAwardButSprite[0];
    }

    /// <summary>
    /// 置为可领取
    /// </summary>
    public void InGet()
    {
        // Used for claimed rows and a finished "tenGet" row. The row sinks to the bottom with a
        // disabled button and no countdown.
        getAward.GetComponent<Image>().sprite = getAwardButSprite[2];
        this.transform.SetAsLastSibling();
        getAward.interactable = false;
        downTimeText.enabled = false;
        if (coroutine != null)
            this.StopCoroutine(coroutine);

    }


    /// <summary>
    /// 领取奖励
    /// </summary>
    private void GetAward()
    {
        // Claiming takes two steps. AwardPanel in Common mode credits the chosen reward, whether
        // from a video or the smaller direct amount, before it calls GetAction. GetAction marks
        // the task claimed and opens a Confirm panel that only shows the amounts.
        UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
        {
            hbMoney = mytask.awardGold,
            getEnmu = GetEnmu.Common,
            AdCommonFront=()=> {
            //多倍
            UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.TaskMultiFoldVideo);

            },
            AdAdsFront = () => {
                //强制
                UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.TaskForcedVideo);

            },
            GetAction = (hb, fakehb) =>
            {
                UnityDoDesSingle<TaskManager>.Get.GetAward(mytask);

                UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                {
                    hbMoney = hb,
                    Gold = fakehb,
                    getEnmu = GetEnmu.Confirm,
                    GetAction = (a, b) =>
                    {
                        // Unsubscribing first means later TaskManager events no longer move or
                        // restyle this claimed row.
                        RemoveAction();

                        getAward.GetComponent<Image>().sprite = getAwardButSprite[2];
                        transform.SetAsLastSibling();
                        getAward.onClick.RemoveAllListeners();
                    }
                    ,
                    isOpenTian=false
                });

            }
        });       
    }

    public void GetGO(Task task, bool b)
    {
        // b is true for a finished, unclaimed task, which goes to the top. It is false for a
        // claimed task, which goes to the bottom.
        if (task.id != mytask.id)
            return;
        if (b)
        {
            transform.SetAsFirstSibling();
        }
        else
        {
            transform.SetAsLastSibling();
        }
      

    }

    /// <summary>
    /// Ensures handlers are added only once; RemoveAction resets it so the row can be bound again.
    /// </summary>
    bool isbanding = false;
    public void BindAction()
    {
        if (!isbanding)
        {
            UnityDoDesSingle<TaskManager>.Get.RefreshTaskView += Refresh;
            UnityDoDesSingle<TaskManager>.Get.RefreshFinishTaskView += Accomplish;
            UnityDoDesSingle<TaskManager>.Get.RefreshNoFinishTaskView += NoAccomplish;
            UnityDoDesSingle<TaskManager>.Get.RefreshHierarchy += RefreshHierarchy;
            UnityDoDesSingle<TaskManager>.Get.GetTaskGo += GetGO;
            isbanding = true;
        }

       
    }
    private void RemoveAction()
    {
        UnityDoDesSingle<TaskManager>.Get.RefreshTaskView -= Refresh;
        UnityDoDesSingle<TaskManager>.Get.RefreshFinishTaskView -= Accomplish;
        UnityDoDesSingle<TaskManager>.Get.RefreshNoFinishTaskView -= NoAccomplish;
        UnityDoDesSingle<TaskManager>.Get.RefreshHierarchy -= RefreshHierarchy;
        UnityDoDesSingle<TaskManager>.Get.GetTaskGo -= GetGO;
        isbanding = false;
    }

    private Coroutine coroutine;
    private Coroutine tenCore;
}
