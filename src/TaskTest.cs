using System;
using UnityEngine;

/// <summary>
/// One row of the task tables in Config. Only the target field that matches the task kind is set;
/// the others stay 0.
/// </summary>
[Serializable]
public class TaskTest
{
    public int id;//任务id
    public string describe;//描述
    public int play_target_num;//最大值 
    public int upgrade_target_num;//售完值 
    public int adv_target_num;//广告
    public int turntable_target_num;//转盘值 
    public int awardGold;//奖励的金币数
    public int hbMoney;
    public bool isMustLookAds;
}
