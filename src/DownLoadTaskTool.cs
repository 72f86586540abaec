/*
 * Tracks a timed app-install task. StartTask records the installed-app count and a deadline 30
 * minutes ahead. JudgeTask marks the task done if the count grows before that deadline. GetAward
 * pays out and resets the record. The record is loaded lazily through JsonTool and saved after
 * changes. Every assignment to IsAccomplish notifies refreshView, even when the value is
 * unchanged.
 */
using UnityEngine;
using LitJson;
using System;
using Ex;

/// <summary>
/// 下载任务
/// </summary>
public class DownLoadTaskTool :UnityDoDesSingle<DownLoadTaskTool>
{
    DownLoadTaskModel downLoadTaskModel;
    /// <summary>
    /// 是否完成
    /// </summary>
    bool proceedTask = false;
    DownLoadTaskModel DownLoadTaskModel { get { if (downLoadTaskModel == null) { downLoadTaskModel = JsonTool.Read<DownLoadTaskModel>(); } return downLoadTaskModel; } }
    bool isAccomplish=false;

    public int StartTaskPlatform
    {
        // -1 means no platform is recorded, and in that case GetAward sends no platform event.
        get => PlayerPrefs.GetInt("StartTaskPlatform", -1);
        set => PlayerPrefs.SetInt("StartTaskPlatform", value);
    }
    /// <summary>
    /// 刷新下载页面
    /// </summary>
    public System.Action<bool> refreshView;
    public System.Action refreshCiShuView;

    /// <summary>
    /// 任务是否完成
    /// </summary>
    public bool IsAccomplish 
    { get => isAccomplish; 
        set {
            isAccomplish = value;
            refreshView?.Invoke(isAccomplish);
            Debug.Log("刷新下载任务页面按钮");
        }
    }
    
    /// <summary>
    /// 开始任务
    /// </summary>
    public void StartTask()
    {
        /*当任务没有开始时启动*/
        if (!proceedTask)
        {
            // The limit is five claimed tasks, counted in AccomplishDownLoadTaskNum on the game
            // data.
            if (GameDataManager.Get.GameDataModel.AccomplishDownLoadTaskNum >= 5)
            {
                Tooltip.ShowTooltip("今日次数达到上限，明日再试");
                return;
            }
            // The deadline is written with DateTime.ToString and read back with DateTime.Parse in
            // JudgeTask, both using the current culture.
            DownLoadTaskModel.dueDataTime = (DateTime.Now.AddMinutes(30)).ToString();
            this.DownLoadTaskModel.AppNum = Tool.GetAppSumNum();
            Debug.Log("APP数量"+ this.DownLoadTaskModel.AppNum);
            Save();
            Debug.Log(DownLoadTaskModel.dueDataTime);
        }
    }
    /// <summary>
    /// 判断任务是否完成
    /// </summary>
    public void JudgeTask()
    {
        if (IsAccomplish)
        {
            // Reassigning true fires refreshView again, so a reopened view shows the finished
            // state.
            IsAccomplish = true;  
            return;
        }
        /*当有存数据时*/
        if (string.IsNullOrEmpty(DownLoadTaskModel.dueDataTime) == false)
        {
            /*还没到数据时间*/
            if (DateTime.Now < DateTime.Parse(DownLoadTaskModel.dueDataTime))
            {
                Debug.Log("判断下载任务是否完成时APP数量" + Tool.GetAppSumNum());
                // Any rise in the app count before the deadline counts as done, for example 40
                // saved and 41 now.
                if (this.DownLoadTaskModel.AppNum<Tool.GetAppSumNum())
                {
                    IsAccomplish = true;                  
                    return;
                }
                IsAccomplish = false;
                Save();
            }
            else
            {
                // Past the deadline the task lapses. The deadline is cleared, so later checks do
                // nothing until StartTask runs again.
                DownLoadTaskModel.dueDataTime = "";
                IsAccomplish = false;
                Save();
            }
        }
    }
    /// <summary>
    /// 获取奖励
    /// </summary>
    public void GetAward()
    {
        UIManager.Get.OpenUI<AwardPanel>(new AwardPanelData()
        {
            hbMoney= 1000,
            getEnmu= GetEnmu.Direct,
            GetAction=(x,x1)=> {
                GameDataManager.Get.GameDataModel.AccomplishDownLoadTaskNum++;
                JsonTool.Save(GameDataManager.Get.GameDataModel);
               UIManager.Get.GetPanel<DownLoadTaskPanel>().refreshCiShuView();
                DownLoadTaskModel.dueDataTime = "";
                IsAccomplish = false;
                Save();
                StatisticsManager.Get.SendEvent(StatisticsConfig.EventId.DownLoadTaskNum);
                if (StartTaskPlatform != -1)
                {
                    // Platform 0 is reported as the top entry, and any other stored value as the
                    // side entry.
                    StatisticsManager.Get.SendEvent(StartTaskPlatform == 0 ? StatisticsConfig.EventId.DownLoadTaskToTop : StatisticsConfig.EventId.DownLoadTaskToSide);
                }
            }
        });
    }
    /// <summary>
    /// 存储数据
    /// </summary>
    private void Save()
    {
        JsonTool.Save(DownLoadTaskModel);
    }
}
