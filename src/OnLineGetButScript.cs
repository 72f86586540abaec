/*
 * Builds four online reward tiles and, each frame, enables the claim button only when some tile's
 * required online time is reached and its ID is above the stored claim count. A click opens
 * AwardPanel with the next tier's reward; its GetAction opens a confirm panel, raises
 * OnLineGetAwardCount and rebuilds the tiles so their done markers update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnLineGetButScript : MonoBehaviour
{
    private List<GameObject> showAward;
    private Transform getAwardBut;

    public OnLineGetButScript onLineGetButScript;

    void Start()
    {
        getAwardBut = transform.parent.Find("GetAwardOnLineBUT");
        getAwardBut.GetComponent<Button>().onClick.AddListener(GetAwardBut);
        CreatShowAwardUI();
    }

    /// <summary>
    /// The reward is indexed by the claim count, so after one claim OnlineRewards[1], the second
    /// tier's reward, is offered; tiers are claimed in order.
    /// </summary>
    void GetAwardBut()
    {
        Debug.Log("领取" + GameManager.OnlineRewards[PlayerPrefs.GetInt("OnLineAwardNumber")]);
        Debug.Log("领取" + PlayerPrefs.GetInt("OnLineAwardNumber"));

        // 弹出见证奇迹弹窗
        UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
        {
            getEnmu = GetEnmu.Common,
            hbMoney = GameManager.OnlineRewards[OnLineTimeManagerScript.OnLineGetAwardCount],
            AdCommonFront = () =>
            {
                UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.CheckinOnlineVideo);
            },

            GetAction = (hb, fakehb) =>
            {
                UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                {
                    hbMoney = hb,
                    Gold = fakehb,
                    getEnmu = GetEnmu.Confirm,
                    GetAction = (a, b) =>
                    {
                    },

                    isOpenTian = false,
                });

                // Raised before the rebuild so the new tiles read the updated count in their
                // Start.
                OnLineTimeManagerScript.OnLineGetAwardCount++;

                CreatShowAwardUI();
            }
        });
    }

    private bool TEMP = true;

    void Update()
    {
        ButtonWeatherShow();
    }


    /// <summary>
    /// Destroys the previous tiles, then loads the prefab from Resources and makes four new ones.
    /// </summary>
    public void CreatShowAwardUI()
    {
        if (showAward != null)
        {
            for (int i = 0; i < showAward.Count; i++)
            {
                Destroy(showAward[i]);
            }

            showAward.Clear();
        }

        if (showAward == null)
        {
            showAward = new List<GameObject>();
        }

        for (int i = 0; i < 4; i++)
        {
            GameObject temp =
                Instantiate(Resources.Load<GameObject>("UI/SingInUI/GetOnLineAward"), transform);
            showAward.Add(temp);
            // ID is set right after Instantiate so each tile's Start already sees it.
            showAward[i].GetComponent<IDOnLineAwardScript>().ID = i + 1;
        }
    }


    private void ButtonWeatherShow()
    {
        // The button starts each frame disabled with its BG overlay shown, and is switched on only
        // when a claimable tier is found.
        getAwardBut.GetComponent<Button>().enabled = false;
        getAwardBut.Find("BG").gameObject.SetActive(true);

        // Scans from the last tier down and stops at the first claimable one: with 600 seconds
        // online and one claim, tier 2 (600 seconds, ID 2 above 1) enables the button.
        for (int i = showAward.Count - 1; i >= 0; i--)
        {
            //自身的时间。
            var _self = showAward[i].GetComponent<IDOnLineAwardScript>();
            //如果 满足。
            if (_self.OnlineTimeLenght <= WEBTimeManagerScript.CurrentOnLineTime)
            {
                Debug.Log("在线奖励--如果自身的领取奖励时间小于等于在线时长那么表示这个奖励可以领取--- " + _self.OnlineTimeLenght + "-------" +
                          WEBTimeManagerScript.CurrentOnLineTime);

                //满足这一条件后判断ID是否大于领取的。
                if (_self.ID > OnLineTimeManagerScript.OnLineGetAwardCount)
                {
                    Debug.Log("在线奖励--id 大于领取次数,表示有可以领取的奖励--" + _self.ID + "-------" +
                              OnLineTimeManagerScript.OnLineGetAwardCount);
                    getAwardBut.GetComponent<Button>().enabled = true;
                    getAwardBut.Find("BG").gameObject.SetActive(false);
                    return;
                }
            }
        }
    }
}
