/*
 * Task screen that adds one row prefab per task reported through TaskManager and shows count
 * badges for two task groups. Init subscribes AddTask to TaskManager's accept event and installs
 * the badge callback before it calls RefreshAllTaskView, so both are in place for anything that
 * refresh raises. Each row gets a TaskGo data getter from GameDataManager, chosen by group, before
 * it is initialised and bound. Opening and hiding the panel adjust AdManager in the same way as
 * the other screens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TaskPanel : BaseUI
{
    public GameObject tentaskGo;
    public GameObject taskGo;
    public Transform parent;
    public Transform everyParent;
    public Button back;
    public override string UIPrefabName => "TaskPanel";
    public override string UIDescribe => "任务界面";
    public GameObject lineTotip;
    public GameObject evertTotip;
    bool isopen;
    public override void Init()
    {
        base.Init();
        isopen = true;
        Initialize();
        UnityDoDesSingle<TaskManager>.Get.LineOrEvertRefreshTaskTotip = (l, e) =>
        {
            // A count of zero or less hides the badge, and a positive count shows it with the
            // number; l = 3 shows "3" on lineTotip.
            if (l > 0)
            {
                lineTotip.SetActive(true);
                lineTotip.GetComponentInChildren<Text>(true).text = l.ToString();
            }
            else
            {
                lineTotip.SetActive(false);
            }
            if (e > 0)
            {
                evertTotip.SetActive(true);
                evertTotip.GetComponentInChildren<Text>(true).text = e.ToString();
            }
            else
            {
                evertTotip.SetActive(false);
            }
        };
        UnityDoDesSingle<TaskManager>.Get.RefreshAllTaskView();
        back.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<TaskPanel>();
        });
    }

    public void Initialize()
    {
        // Each call adds another handler, and Init calls it once.
        UnityDoDesSingle<TaskManager>.Get.AcceptTaskRefreshView += AddTask;
    }

    public GameObject AddTask(Task task, bool isevery)
    {
        GameObject a;
        if (isevery)
        {
            // Among everyday tasks, id 1000 gets the tentaskGo prefab; every other task, everyday
            // or not, uses taskGo.
            if (task.id == 1000)
            {
                a = Instantiate(tentaskGo, everyParent);
            }
            else
            {
                a = Instantiate(taskGo, everyParent);
            }
            // The getter is assigned before InitRefresh and BindAction run on the row below.
            a.GetComponent<TaskGo>().GetTaskData = UnityDoDesSingle<GameDataManager>.Get.GetEverydayTask;
        }
        else
        {
            a = Instantiate(taskGo, parent);
            a.GetComponent<TaskGo>().GetTaskData = UnityDoDesSingle<GameDataManager>.Get.GetTask;
        }
        a.GetComponent<TaskGo>().InitRefresh(task);
        a.GetComponent<TaskGo>().BindAction();
        return a;
    }

    public void BindAllGoAction()
    {
        // Passing true includes inactive objects, and the search covers every TaskGo in the loaded
        // scenes, not only this panel's rows.
        var taskGos = FindObjectsOfType<TaskGo>(true);
        foreach (var item in taskGos)
        {
            item.BindAction();
        }
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        UnityDoDesSingle<AdManager>.Get.SetOnHome(false);
        // Only an open with no data requests the interstitial; any data object skips it.
        if (data == null)
        {
            UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd(false, false, false);
        }
    }

    public override void Hide()
    {
        base.Hide();
        UnityDoDesSingle<AdManager>.Get.StopInterstitialAdDelayedCoroutine();
        UnityDoDesSingle<AdManager>.Get.CloseBanner();
        UnityDoDesSingle<AdManager>.Get.ShowHomeInterstitialAd();
    }
}
