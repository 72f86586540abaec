/*
 * Wraps Umeng analytics calls for custom events, ad views and requests, and level start, finish
 * and failure. Event ids are sent by their enum member name, either passed directly or stored
 * beforehand with SetEventId.
 */
using UnityEngine;

/// <summary>
/// 统计管理
/// </summary>
public class StatisticsManager : UnityDoDesSingle<StatisticsManager>
{

    /// <summary>
    /// Built from the config base name and the channel from Tool; it is used only in the log line
    /// of Init.
    /// </summary>
    private string channelName { get { return X1Config.ChannelBaseName + Tool.GetChannelName(); } }
    private bool isInit = false;
    public StatisticsConfig.EventId EventId;
    public void Init(float delayTime = 0.1f)
    {
        
        Debug.Log("友盟渠道名字：" + channelName + "----初始化完成了---------------UMENG_APP_KEY");
        // The group from UserAdData is passed as the channel id.
        Umeng.Analytics.StartWithAppKeyAndChannelId("UMENG_APP_KEY", UserAdData.group);
    }

    /// <summary>
    /// Stores an id for a later call of the parameterless SendEvent.
    /// </summary>
    public void SetEventId(StatisticsConfig.EventId eventId)
    {
        EventId = StatisticsConfig.EventId.Empty;
        EventId = eventId;
    }
    public void SendEvent()
    {
        Debug.Log("发送了友盟统计消息：" + EventId.GetRemark());
        // The event name is the enum member's name; GetRemark feeds only the log.
        Umeng.Analytics.Event(EventId.ToString());
    }
    public void SendEvent(StatisticsConfig.EventId eventId)
    {
        Debug.Log("发送了友盟统计消息：" + eventId.GetRemark());
        Umeng.Analytics.Event(eventId.ToString());
    }

    public void SendAdEvent(string adP = "")
    {
        Debug.Log("友盟---看广告了");
        // adP is passed as the second argument, and defaults to an empty string.
        Umeng.Analytics.Event("RewardedVideo", adP);
    }

    public void RequestAdEvent(string adP = "")
    {
        Debug.Log("友盟---请求广告了");
        Umeng.Analytics.Event("RequestRewardedVideo", adP);
    }
    public void SendSceneAdEvent()
    {
        Debug.Log("友盟---开屏视频");
        Umeng.Analytics.Event("FullScreenVideo");
    }

    public void StartLevel(int level)
    {
        Umeng.GA.StartLevel(LevelToString(level));
    }

    public void FinishLevel(int level)
    {
        Umeng.GA.FinishLevel(LevelToString(level));
        Debug.Log("UMeng---关卡 胜利---" + LevelToString(level));
    }

    public void FailLevel(int level)
    {
        Umeng.GA.FailLevel(LevelToString(level));
    }

    /// <summary>
    /// Caps level names at 200: level 250 is reported as "200" and 37 as "37"; lower values,
    /// negatives included, pass through.
    /// </summary>
    private string LevelToString(int level)
    {
        if (level > 200)
        {
            return "200";
        }
        return level.ToString();
    }

}
