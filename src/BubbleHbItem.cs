/*
 * Runs a group of bubble reward buttons that share one cooldown. Clicking any item opens
 * HbNewAwardPanel, and its GetAction raises a claim count that is kept in PlayerPrefs and starts a
 * countdown. The countdown's length comes from the config range that holds the new count. The end
 * time and the finish flags are static, so every live item greys its button and shows the same
 * timer. Items are tracked in BubbleHbItemGroup from Awake to OnDestroy. Whichever item's Update
 * first sees the time run out calls Finish, which re-enables them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// 气泡红包
/// </summary>
public class BubbleHbItem : MonoBehaviour
{

    public class BubbleHbConfigModel
    {
        public int min, max;
        public int coolingTime;

        public bool isContain(int num)
        {
            // min is inclusive and max exclusive, so the range 0-100 matches counts 0 to 99.
            return num >= min && num < max;
        }
    }
    /// <summary>
    /// This list is used until InitConfig runs. Its one range has a zero cooldown, so a countdown
    /// ends on the next Update.
    /// </summary>
    private static List<BubbleHbConfigModel> bubbleHbConfigModels = new List<BubbleHbConfigModel>()
    {
        new BubbleHbConfigModel(){min = 0,max =100,coolingTime = 0}
    };

    public static int GetBubbleHbNum
    {
        // The count is stored under the key "GetBubbleHbNum", and DailyReset sets it back to zero.
        get => PlayerPrefs.GetInt(nameof(GetBubbleHbNum), 0);
        set => PlayerPrefs.SetInt(nameof(GetBubbleHbNum), value);
    }

    [DailyReset]
    public static void DailyReset()
    {
        GetBubbleHbNum = 0;
    }

    [InitConfig]
    public static void InitConfig(LitJson.JsonData jsonData)
    {
        string s = jsonData[nameof(bubbleHbConfigModels)].ToString();
        string[] nums = s.Split(',');
        bubbleHbConfigModels = new List<BubbleHbConfigModel>();
        try
        {
            string resultStr = "";

            foreach (var numstr in nums)
            {
                // Each entry reads min-max:seconds and is split on both '-' and ':'. For example,
                // "0-10:5" gives min 0, max 10 and a 5 second cooldown.
                string[] numItems = numstr.Split('-', ':');
                BubbleHbConfigModel s1 = new BubbleHbConfigModel() { min = int.Parse(numItems[0]), max = int.Parse(numItems[1]), coolingTime = int.Parse(numItems[2]) };
                bubbleHbConfigModels.Add(s1);
                resultStr += $"{s1.min}到{s1.max}个气泡红包内间隔{s1.coolingTime}秒\n";
            }

            Debug.Log("解析气泡红包间隔时间数据成功--\n" + resultStr);
        }
        catch (Exception e)
        {
            Debug.LogError("解析气泡红包间隔时间数据错误--" + e);
            // The list was cleared before the loop, so a bad entry also discards the entries
            // parsed before it and leaves only this 0-10 range.
            bubbleHbConfigModels = new List<BubbleHbConfigModel>()
            {
                new BubbleHbConfigModel(){min = 0,max =10,coolingTime = 5},
            };
        }
    }

    private int getCoolingTime()
    {
        foreach (var item in bubbleHbConfigModels)
        {
            if (item.isContain(GetBubbleHbNum))
            {
                return item.coolingTime;
            }
        }
        // A count past every range uses the last entry's cooldown. For example, with 0-10:5 and
        // 10-20:30, a count of 25 waits 30 seconds.
        return bubbleHbConfigModels[bubbleHbConfigModels.Count - 1].coolingTime;
    }

    public static List<BubbleHbItem> BubbleHbItemGroup = new List<BubbleHbItem>();
    public static bool IsFinish = false;
    Button myButton;
    Text downtimeText;
    /// <summary>
    /// Finish sets this to DateTime.MinValue, so an item started afterwards finds it in the past.
    /// </summary>
    public static DateTime finshTimeStr;
    private void Awake()
    {
        BubbleHbItemGroup.Add(this);
        myButton = GetComponentInChildren<Button>();
        downtimeText = GetComponentInChildren<Text>();
    }
    private void OnDestroy()
    {
        BubbleHbItemGroup.Remove(this);
    }
    private void Start()
    {
        myButton.onClick.AddListener(() =>
        {
            Debug.Log("点击了一次气泡红包");
            UIManager.Get.OpenUI<HbNewAwardPanel>(new HbNewAwardPanelData()
            {
                HbNewAwardPaneEnum = HbNewAwardPaneEnum.Bubble,
                GetAction = () =>
                {
                    // The count rises before StatrCountDown, so the cooldown is looked up for the
                    // count after this claim.
                    GetBubbleHbNum++;
                    StatrCountDown();
                },
                BackAction = () =>
                {
                    AdManager.Get.ShowHomeInterstitialAd();
                }
            });
        });
        // An item made while a countdown runs joins it instead of ending it.
        if (finshTimeStr > DateTime.Now)
        {
            Ref(false);
        }
        else
        {
            Finish();
        }
    }
    public void Ref(bool isfinish)
    {
        if (isfinish)
        {
            myButton.interactable = true;
            downtimeText.enabled = false;
        }
        else
        {
            myButton.interactable = false;
            downtimeText.enabled = true;
        }
    }

    static public bool isRunFinish;
    /// <summary>
    /// isRunFinish makes the reset run once per countdown, even though every item's Start calls
    /// Finish when no countdown runs and every item's Update calls it when time runs out.
    /// </summary>
    public void Finish()
    {
        if (isRunFinish)
        {
            return;
        }
        IsFinish = true;
        finshTimeStr = DateTime.MinValue;
        foreach (var item in BubbleHbItemGroup)
        {
            item.Ref(true);
        }
        isRunFinish = true;
    }

    public void StatrCountDown()
    {
        // Clearing isRunFinish lets the next expiry's Finish run again.
        isRunFinish = false;
        IsFinish = false;
        finshTimeStr = DateTime.Now.AddSeconds(getCoolingTime());
        foreach (var item in BubbleHbItemGroup)
        {
            item.Ref(false);
        }
    }


    private void Update()
    {
        // Once IsFinish is set, every item skips its timer until StatrCountDown clears the flag.
        if (IsFinish)
            return;
        TimeSpan t = finshTimeStr - DateTime.Now;
        double endTime = t.TotalSeconds;
        if (endTime <= 0)
        {
            Finish();
            return;
        }
        // With 125.7 seconds left, m is 2 and s is 5, shown as 02:05.
        int m = (int)(endTime / 60);
        int s = (int)(endTime - (m * 60));
        downtimeText.text = string.Format("{0:D2}:{1:D2}", m, s);

    }

}
