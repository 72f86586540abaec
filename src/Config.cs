/*
 * Builds the task tables used by the task system: a chain of fifteen principal exercise-count
 * tasks, eight everyday tasks keyed 102 to 109, and a single ten-video task. Every property getter
 * builds a fresh collection on each access. Gold rewards therefore reflect the coin factor at the
 * moment of the call, and any edit made to a returned dictionary or task is lost on the next read.
 */
using Controller;
using DG.Tweening;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Config
{

    /// <summary>
    /// Principal tasks differ only in play_target_num, which climbs from 5 to 2000. Every reward
    /// uses a base of 60 scaled by the coin factor and truncated toward zero, so a factor of 1.5
    /// gives 90 and a factor of 1.01 gives 60.6, stored as 60.
    /// </summary>
    public static Dictionary<int, TaskTest> PrincipalTaskDic
    {
        get
        {
            Dictionary<int, TaskTest> dict = new Dictionary<int, TaskTest>();
            dict.Add(1, new TaskTest() { id = 1, describe = "锻炼5次", play_target_num = 5, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(2, new TaskTest() { id = 2, describe = "锻炼10次", play_target_num = 10, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(3, new TaskTest() { id = 3, describe = "锻炼20次", play_target_num = 20, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(4, new TaskTest() { id = 4, describe = "锻炼30次", play_target_num = 30, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(5, new TaskTest() { id = 5, describe = "锻炼40次", play_target_num = 40, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(6, new TaskTest() { id = 6, describe = "锻炼50次", play_target_num = 50, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(7, new TaskTest() { id = 7, describe = "锻炼60次", play_target_num = 60, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(8, new TaskTest() { id = 8, describe = "锻炼80次", play_target_num = 80, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(9, new TaskTest() { id = 9, describe = "锻炼100次", play_target_num = 100, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(10, new TaskTest() { id = 10, describe = "锻炼150次", play_target_num = 150, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(11, new TaskTest() { id = 11, describe = "锻炼200次", play_target_num = 200, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(12, new TaskTest() { id = 12, describe = "锻炼300次", play_target_num = 300, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(13, new TaskTest() { id = 13, describe = "锻炼500次", play_target_num = 500, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(14, new TaskTest() { id = 14, describe = "锻炼1000次", play_target_num = 1000, awardGold = (int)(60 * GameManager.GetCoinFactor()) });
            dict.Add(15, new TaskTest() { id = 15, describe = "锻炼2000次", play_target_num = 2000, awardGold = (int)(60 * GameManager.GetCoinFactor()) });

            return dict;
        }
    }

    /// <summary>
    /// Everyday ids start at 102, with no 101. Each entry sets only one target counter (turntable,
    /// play or adv), and that choice decides which kind of progress it tracks. Entries 104 and 108
    /// carry the larger base of 160 and are the only ones flagged isMustLookAds.
    /// </summary>
    public static Dictionary<int, TaskTest> EverydayTaskDic
    {
        get
        {
            Dictionary<int, TaskTest> dict = new Dictionary<int, TaskTest>();

            dict.Add(102, new TaskTest() { id = 102, describe = "玩大转盘5次", turntable_target_num = 5, awardGold = (int)(50 * GameManager.GetCoinFactor()) });
            dict.Add(103, new TaskTest() { id = 103, describe = "玩大转盘10次", turntable_target_num = 10, awardGold = (int)(50 * GameManager.GetCoinFactor()) });
            dict.Add(104, new TaskTest() { id = 104, describe = "今日获取鸭蛋5个", play_target_num = 5, awardGold = (int)(160 * GameManager.GetCoinFactor()) ,isMustLookAds=true});
            dict.Add(105, new TaskTest() { id = 105, describe = "今日获取鸭蛋10个", play_target_num = 10, awardGold = (int)(50 * GameManager.GetCoinFactor()) });
            dict.Add(106, new TaskTest() { id = 106, describe = "今日获取鸭蛋30个", play_target_num = 30, awardGold = (int)(50 * GameManager.GetCoinFactor()) });


            dict.Add(107, new TaskTest() { id = 107, describe = "今日看视频1次", adv_target_num = 1, awardGold = (int)(60 * GameManager.GetCoinFactor()) });

            dict.Add(108, new TaskTest() { id = 108, describe = "今日看视频5次", adv_target_num = 5, awardGold = (int)(160 * GameManager.GetCoinFactor()) ,isMustLookAds=true});
            dict.Add(109, new TaskTest() { id = 109, describe = "今日看视频10次", adv_target_num = 10, awardGold = (int)(50 * GameManager.GetCoinFactor()) });

            return dict;
        }
    }

    /// <summary>
    /// Unlike the dictionary tasks, this returns a Task whose goal is a single TaskCondition with
    /// sign "tenGet" and target 10. The reward base is 100, so a coin factor of 2 yields 200 gold.
    /// </summary>
    public static Task TenEveryTask
    {
        get
        {
            Task task = new Task() { id = 1000, describe = "观看10个视频" };
            task.condition = new List<TaskCondition>() { new TaskCondition() { conditionSign = "tenGet", targetAmount = 10 } };
            task.awardGold = (int)(100 * GameManager.GetCoinFactor());
            return task;
        }
    }


}
