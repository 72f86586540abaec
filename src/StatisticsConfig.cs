using System.ComponentModel;
using System.Reflection;

/// <summary>
/// 友盟统计配置 事件id的名字即友盟事件id
/// </summary>
public static class StatisticsConfig
{
    public enum EventId
    {
        [Description("空")] Empty,
        [Description("签到-在线奖励视频")] CheckinOnlineVideo,
        [Description("在线红包视频")] HBOnlineVideo,
        [Description("每日签到视频")] DailyCheckinVideo,
        [Description("连点红包次数")] ContinuousClicksRedNum,
        [Description("下载任务完成次数")] DownLoadTaskNum,
        [Description("下载任务-顶部入口")] DownLoadTaskToTop,
        [Description("下载任务-侧边入口")] DownLoadTaskToSide,
        [Description("过关-红包币视频")] PassHBCoinVideo,
        [Description("任务关卡胜利视频")] TaskWin,
        [Description("无尽关卡胜利视频")] EndlessWin,
        [Description("幸运转盘视频")] LuckyDrawVideo,
        [Description("离线金币视频")] OfflineGoldVideo,
        [Description("任务-直接看视频")] TaskDirectWatchVideo,
        [Description("任务-多倍视频")] TaskMultiFoldVideo,
        [Description("任务-强制视频")] TaskForcedVideo,
        [Description("打工视频")] TimeJobVideo,
        [Description("提现视频")] WithdrawVideo,
        [Description("红包秘籍设置成功")] RedCheatSetSuccess,
    }

    /// <summary>
    /// 事件的中文说明 (Description)
    /// </summary>
    public static string GetRemark(this EventId id)
    {
        DescriptionAttribute description = typeof(EventId).GetField(id.ToString())?.GetCustomAttribute<DescriptionAttribute>();
        return description != null ? description.Description : id.ToString();
    }
}
