/*
 * Manages principal tasks, everyday tasks and one "tenGet" video task, all kept in
 * GameDataManager's task model and written out by Save. RefreshTask adds reported progress to
 * matching conditions. CheackFinishTask then raises the view events that each TaskGo row handles.
 * RefreshTaskHierarchy orders the everyday rows, and RefreshTotip publishes counts of finished,
 * unclaimed tasks. RefreshAllTaskView must run first, because it builds the rows, including the
 * tenGet row.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

/// <summary>
/// sign is matched against each conditionSign. A negative amount lowers progress, and RefreshData
/// floors the result at 0.
/// </summary>
[Serializable]
//任务参数
public class TaskArgs
{
    //任务标识
    public string sign;
    //任务增加的数量
    public int amount;

}
[Serializable]
public class TaskCondition
{
    public int nowAmount;//现数量
    public int targetAmount;//目标值
    public string conditionSign;
    public bool isFinish;//是否完成
}

//任务模型
[Serializable]
public class Task
{
    public int id;
    public string sign;//标识
    public string describe;//描述
    public bool IsGet;//是否领取奖励
    public int awardGold;//奖励的金币数
    public int hbMoney;
    /// <summary>
    /// Most code reads only condition[0], so every task needs at least one condition.
    /// </summary>
    public List<TaskCondition> condition = new List<TaskCondition>();//完成条件

    [NonSerialized]
    public List<TaskCondition> award = new List<TaskCondition>();//完成条件
    

    public TaskTest GetTaskData
    {
        get
        {
            return UnityDoDesSingle<GameDataManager>.Get.GetTask(id);
        }
    }
}
public class TaskManager : UnityDoDesSingle<TaskManager>
{
    //每日任务列表
    public GameTaskModel TaskModel
    {
        get
        {
            return UnityDoDesSingle<GameDataManager>.Get.GameTaskModel;
        }
        set
        {
            UnityDoDesSingle<GameDataManager>.Get.GameTaskModel = value;
        }
    }
    /// <summary>
    /// These are the model's live lists, so adding to or sorting them changes what Save writes.
    /// </summary>
    private List<Task> principaltasks
    {
        get
        {
            return TaskModel.principalTask;
        }
    }
    private List<Task> everydaytasks
    {
        get
        {
            return TaskModel.everydayTask;
        }
    }
    /// <summary>
    /// Builds a row and returns its GameObject; b is true for everyday tasks. The tenGet row calls
    /// GetComponent on the result, so it must not be null.
    /// </summary>
    public delegate GameObject RefreshView(Task t, bool b);
    public RefreshView AcceptTaskRefreshView;

    public Action<Task, bool> RefreshTaskView;//刷新任务界面
    public Action<Task> RefreshFinishTaskView;//刷新完成的界面
    public Action<Task> RefreshNoFinishTaskView;//刷新没有完成的界面
    public Action<Task, bool> GetTaskGo;//领取 则置底
    public Action<Task,int> RefreshHierarchy;//刷新层级

    public Action<int> RefreshTaskTotip;
    public Action<int, int> LineOrEvertRefreshTaskTotip;
    
    /// <summary>
    /// 接取任务
    /// </summary>
    /// <param name="taskId"></param>
    public void AcceptTask(int taskId,bool isEvery=false) {
        // Adds the task only if that same object is not already listed, and saves only in that
        // case. The badge count is raised either way.
        if (isEvery)
        {
            var item= UnityDoDesSingle<GameDataManager>.Get.GetEverydayTaskModel(taskId);
            if (!everydaytasks.Contains(item)) {
                everydaytasks.Add(item);
                Save();
            }
            
        }
        else
        {
            var item = UnityDoDesSingle<GameDataManager>.Get.GetPrincipalTaskModel(taskId);
            if (!principaltasks.Contains(item))
            {
                principaltasks.Add(item);
                Save();
            }
        }
        RefreshTaskTotip?.Invoke(FinishTaskNum());
    }

    /// <summary>
    /// 更新任务的优先级
    /// </summary>
    private void RefreshTaskHierarchy()
    {
       List<Task> itetms= everydaytasks;

        // Sorts the model list in place by progress ratio, highest first. For example, 5/5 (1.0)
        // comes before 3/10 (0.3).
        itetms.Sort((x,y)=> {
            return -((float)x.condition[0].nowAmount/ (float)x.condition[0].targetAmount).CompareTo((float)y.condition[0].nowAmount/ (float)y.condition[0].targetAmount);
        });

        int index = 0;
        for (int i = 0; i < itetms.Count; i++)
        {
            if (!itetms[i].IsGet && !itetms[i].condition[0].isFinish)
            {
                
                RefreshHierarchy?.Invoke(itetms[i],index);
                index++;
            }

        }
        // Runs after the index pass so these moves win: claimed rows sink and finished rows rise.
        for (int i = 0; i < itetms.Count; i++)
        {
            if (itetms[i].IsGet)
                GetTaskGo?.Invoke(itetms[i], false);
            else if (itetms[i].condition[0].isFinish) {

                GetTaskGo?.Invoke(itetms[i], true);
            }

        }
        // TenTaskgo is set only in RefreshAllTaskView; before that there is no row to move.
        if (TenTaskgo != null)
            TenTaskgo.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// 通知任务
    /// </summary>
    public void RefreshTotip()
    {
        // The ready tenGet row adds one, so during its countdown the badge leaves it out.
        int i = 0;
        if(tenTask != null && tenTask.isLook)
        {
            i++;
        }

        RefreshTotip(i);
    }

    /// <summary>
    /// 通知任务
    /// </summary>
    public void RefreshTotip(int i = 0)
    {

        // The total covers only everyday tasks plus i. Principal tasks appear only in the second
        // event's first count.
        RefreshTaskTotip?.Invoke(FinishTaskNum() + i);
        LineOrEvertRefreshTaskTotip?.Invoke(FinshLineTaskNum(principaltasks), FinshLineTaskNum(everydaytasks) + i);
    }

    /// <summary>
    /// 接取可进度任务 10次领取
    /// </summary>
    public void AcceptTenEveryTask()
    {
        // The reward amount always comes from Config. The whole task is replaced, and saved, only
        // when it has no conditions yet.
        TaskModel.TenEveryTask.awardGold = Config.TenEveryTask.awardGold;
        if (TaskModel.TenEveryTask.condition.Count == 0)
        {

            TaskModel.TenEveryTask = Config.TenEveryTask;
            Save();
        }
     

    }

    /// <summary>
    /// 完成任务的数量
    /// </summary>
    /// <returns></returns>
    private  int FinishTaskNum()
    {
        int num =0+ FinshLineTaskNum(everydaytasks); ;
 

        return num;

    }

    /// <summary>
    /// 完成任务的数量
    /// </summary>
    /// <returns></returns>
    private  int FinshLineTaskNum(List<Task> tasks)
    {
        int num = 0;
        foreach (var item in tasks)
        {
            // Counts tasks whose first condition is finished and whose reward is unclaimed.
            if (item.condition[0].isFinish&&!item.IsGet)
            {
                num++;
            }
        }
        return num;

    }


    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RefreshAllTaskView()
    {
      


        foreach (var item in principaltasks)
        {
            // Claimed rows are collected so that InGet can run on them after reordering.
            GameObject go = AcceptTaskRefreshView?.Invoke(item,false);
            if (item.IsGet)
            {
                getAwardGoList.Add(go);
            }

            else
            {

                CheackFinishTask(item);
            }

        }

        Debug.Log("刷新任务试图"+everydaytasks.Count);
        
        foreach (var item in everydaytasks)
        {
            GameObject go =  AcceptTaskRefreshView?.Invoke(item, true);
            
            if (item.IsGet)
            {
                getAwardGoList.Add(go);
            }    
            else if (item.condition[0].isFinish&&!item.IsGet)
            {
               
                go.transform.SetAsFirstSibling();
                
                CheackFinishTask(item);
            }
            else
            {
                CheackFinishTask(item);

            }
        }


        // isss ensures the tenGet row is created only once.
        if (!isss) {
            isss = true;
            TenTaskgo = AcceptTaskRefreshView?.Invoke(TaskModel.TenEveryTask, true);
            tenTask = TenTaskgo.GetComponent<TaskGo>();
            TenTaskgo.transform.SetAsFirstSibling();
            CheackFinishTask(TaskModel.TenEveryTask);
        }
      
        //刷新层级
        RefreshTaskHierarchy();

        // getAwardGoList is never cleared, so rows from earlier calls also get InGet again.
        foreach (var item in getAwardGoList)
        {
            item.GetComponent<TaskGo>().InGet();
        }
    }

    public void RefreshAllTask()
    {
        // CheackFinishTask is called with issnys true so each rebound row adopts the current task
        // object.
        UnityDoDesSingle<UIManager>.Get.GetPanel<TaskPanel>().BindAllGoAction();
        foreach (var item in everydaytasks)
        {
            CheackFinishTask(item, true);

        }
        //刷新层级
        RefreshTaskHierarchy();
        CheackFinishTask(TaskModel.TenEveryTask, true);
    }
    private TaskGo tenTask;
    /// <summary>
    ///  封装刷新进度的方法
    /// </summary>
    public void RefreshTask(TaskArgs args)
    {

        // Without a connection, the method returns and records no progress. Principal tasks are
        // never advanced here.
        if (!GameManager.IsHaveWifi)
        {
            return;
        }

        foreach (var item in everydaytasks)
        {
            RefreshData(item, args);
            CheackFinishTask(item);
        }
     

        RefreshTaskHierarchy();
        RefreshData(TaskModel.TenEveryTask, args);
        CheackFinishTask(TaskModel.TenEveryTask);
    }

    private void RefreshData(Task item,TaskArgs args) {
        foreach (var condition in item.condition)
        {

            // Conditions already at target are skipped. For example, target 10, now 9, amount 3
            // gives 12, which is clamped to 10 with isFinish set. Now 1, amount -2 gives -1, which
            // becomes 0.
            if (args.sign== condition.conditionSign && condition.nowAmount < condition.targetAmount)
            {
                condition.nowAmount += args.amount;
                if (condition.nowAmount < 0)
                {
                    condition.nowAmount = 0;
                }

                if (condition.nowAmount >= condition.targetAmount)
                {
                    condition.isFinish = true;
                    condition.nowAmount = condition.targetAmount;
                }
                else {
                    condition.isFinish = false;
                }
               
                    Save();
                
            }
        }

      
    }
    /// <summary>
    /// Always refreshes the row. The first unfinished condition raises the unfinished event. A
    /// claimed task stops at its first finished condition with no state event. If all conditions
    /// are finished, the finish event and a badge refresh follow. An empty condition list counts as
    /// finished.
    /// </summary>
    private void CheackFinishTask(Task item,bool issnys=false) {
        //不管怎么样都刷新界面
        RefreshTaskView?.Invoke(item,issnys);
        foreach (var condition in item.condition)
        {
 
            //没有完成条件
            if (!condition.isFinish)
            {
                //两个条件中有没完成的 置为未完成
                RefreshNoFinishTaskView?.Invoke(item);

                //一个完成一个没完成 都为没完成
                return;
            }
            else if(condition.isFinish&&item.IsGet)
            {
                return;
            }
               
          
        }

        FinishTask(item);
        RefreshTotip();
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    /// <param name="item"></param>
    void FinishTask(Task item) {
        RefreshFinishTaskView?.Invoke(item);
    }

    /// <summray>
    /// 领取奖励
    /// </summray>
    public void GetAward(Task item)
    {
        // A task in neither list, such as the tenGet task, is not marked, but the badges still
        // refresh.
        if (principaltasks.Contains(item))
        {
            principaltasks[principaltasks.IndexOf(item)].IsGet = true;
            Save();
        }
        else if (everydaytasks.Contains(item))
        {
            everydaytasks[everydaytasks.IndexOf(item)].IsGet = true;
            Save();
        }

    

        RefreshTotip();
    }

    public void Save() {

        // Writes the whole task model, not only the changed task.
        JsonTool.Save(TaskModel);
    }

    private GameObject TenTaskgo;
    private bool isss = false;
    private List<GameObject> getAwardGoList = new List<GameObject>();//已领奖的按钮集合 同刷新
 
}
