/*
 * Drives a tap-repeatedly red-packet button. Each release adds one to a slider, and reaching
 * MaxClickNum ends a round, pays a random amount and increments a round counter kept in
 * PlayerPrefs. The first click of a round draws an award event from a per-round probability table,
 * and MidwayRandEvent may fire it partway through. One coroutine, ShouUpdate, ticks every 0.2
 * seconds to drain the slider after idle time and to cycle the hint object on for 30 seconds and
 * off for 60. The counter and its cap from AdManager gate payouts and the hint.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ContinuousClickHB : MonoBehaviour
{
    private Slider _slider;
    private Transform _button;
    private ParticleSystem _effects;

    private static GameObject xShou;
    private int currClickNum;

    /// <summary>
    /// 该设备是否有过程中的随机事件
    /// </summary>
    private bool iThisMidwayRandEvent;
    /// <summary>
    /// 该设备是否有奖励红包
    /// </summary>
    private bool iAwardHb;

    List<Action<int>> MidwayRandEventList;
    List<Action<int>> AwardRandEventList;
    Dictionary<int, List<int>> AwardNumEventProbabilityAwardConfig;
    Dictionary<int, ArticleScope> AwardConfig;
    ArticleScope randHb;
    bool isKai = true;
    int award = -1;
    int awardIndex = -1;
    private float currKaiTime;
    private float currGuanTime;
    private bool isGuan;
    private Action<int> awardAction;

    /// <summary>
    /// Shows or hides the parent container, which Awake hides at startup; nothing is done when the
    /// state already matches.
    /// </summary>
    public void SetActive(bool active)
    {
        if (transform.parent.gameObject.activeSelf != active)
        {
            transform.parent.gameObject.SetActive(active);
        }
    }
    /// <summary>
    /// 显示已达到领取上限
    /// </summary>
    private void ShowHBUpperLimitPlane(int hbnun = 0)
    {
        Debug.Log("可获得的红包币以达到上限！");
        UIManager.Get.OpenUI<ContinuousClickPanel>(new ContinuousClickData() { });
    }
    int index = 1;
    /// <summary>
    /// 显示请勿连续点击页面
    /// </summary>
    private void ShowDontKeepClickingPlane(int hbnum)
    {
        Debug.Log("请勿连续点击");
        UIManager.Get.OpenUI<ContinuousClickPanel>();
    }
    /// <summary>
    /// 打开领取红包币页面
    /// </summary>
    private void ShowAwardHBNumPanle(int hbnum)
    {
        Debug.Log("打开奖励红包页面奖励--红包币" + hbnum);
        UIManager.Get.OpenUI<HbAwardPanel>(new HbAwardPanelData() { hbNum = hbnum , feeEnum = 2});
    }
    /// <summary>
    /// 领取随机红包币不打开页面
    /// </summary>
    private void NotPlane(int hbnum)
    {
        Debug.Log("不打开页面直接给奖励--红包币" + hbnum);
        if (hbnum == 0)
        {
            return;
        }
        // Floats a red "+n" label up 450 units over 0.4 s, clears it at 1.5 s and hides it, while
        // coins fly from this button to the home screen's balance text.
        addhbNum_text.text = "+" + hbnum;
        addhbNum_text.gameObject.SetActive(true);
        addhbNum_text.transform.localPosition = new Vector3(0, 0, 0);
        addhbNum_text.color = Color.red;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(addhbNum_text.transform.DOLocalMoveY(450, 0.4f));
        sequence.Insert(1.5f, addhbNum_text.DOColor(Color.clear, 0.01f)).OnComplete(() => { addhbNum_text.gameObject.SetActive(false); });
        UIManager.Get.OpenUI<PropsPanel>(null).MoneyCollectionAnimation(transform.GetComponent<RectTransform>(), UIManager.Get.GetPanel<HomeMainPlane>().hbMoney_text.GetComponent<RectTransform>(), 10);
        GameDataManager.Get.AddHb(hbnum,true);
        HttpTool.Get.AddPacket(hbnum);
    }

    private void NotPlaneShowInterstitialAd(int hbnum)
    {
        // hbnum is ignored; the interstitial ad appears after InterstitialAdDelayedTime seconds.
        StartCoroutine(Delay());
        IEnumerator Delay()
        {
            yield return new WaitForSeconds(ContinuousClickHBConfig.InterstitialAdDelayedTime);
            Debug.Log("展示插屏");
            AdManager.Get.ShowInterstitialAd(false, false, false);
        }
        
    }


    /// <summary>
    /// 事件配置
    /// </summary>
    private void EventConfig()
    {
        MidwayRandEventList = new List<Action<int>>() { ShowDontKeepClickingPlane , ShowAwardHBNumPanle, NotPlaneShowInterstitialAd};
        // Positions in this list are the columns of the probability table below: 0
        // don't-keep-clicking panel, 1 award panel, 2 direct payout, 3 delayed interstitial ad.
        AwardRandEventList = new List<Action<int>>() { ShowDontKeepClickingPlane , ShowAwardHBNumPanle,  NotPlane , NotPlaneShowInterstitialAd};
        //第一次点击事件概率配置
        AwardNumEventProbabilityAwardConfig = new Dictionary<int, List<int>>() {
            { 1 , new List<int>(){ 0, 0, 100, 0} },
            { 2 , new List<int>(){ 0, 50, 50,0} },
            { 3 , new List<int>(){ 0, 100, 0, 0} },
            { 4 , new List<int>(){ 0, 0, 100, 0} },
            { 5 , new List<int>(){ 100, 0, 0, 0} },
            { 6 , new List<int>(){ 0, 100, 0, 0} },
            { 7 , new List<int>(){ 0, 100, 0, 0} },
            { 8 , new List<int>(){ 0, 0, 100, 0} },
            { 9 , new List<int>(){ 0, 100, 0, 0} },
            { 10 , new List<int>(){ 100, 0, 0, 0} },
        };
        //第一次点击事件概率结果配置
        AwardConfig = new Dictionary<int, ArticleScope>() {
            { 1,new ArticleScope(30 * GameManager.GetCoinFactor()) },
            { 2,new ArticleScope(30 * GameManager.GetCoinFactor()) },
            { 3,new ArticleScope(30 * GameManager.GetCoinFactor()) },
            { 4,new ArticleScope(20 * GameManager.GetCoinFactor()) },
            { 5,new ArticleScope(20 * GameManager.GetCoinFactor()) },
            { 6,new ArticleScope(20 * GameManager.GetCoinFactor()) },
            { 7,new ArticleScope(20 * GameManager.GetCoinFactor()) },
            { 8,new ArticleScope(20 * GameManager.GetCoinFactor()) },
            { 9,new ArticleScope(20 * GameManager.GetCoinFactor()) },
            { 10,new ArticleScope(20 * GameManager.GetCoinFactor()) },
        };
        // Amounts are multiplied by GameManager.GetCoinFactor once, when Start calls EventConfig.
        // The per-round entries are single points, so round 4 always yields 20 times the factor,
        // while randHb samples between 20 and 30 times it.
        randHb = new ArticleScope(20 * GameManager.GetCoinFactor(), 30 * GameManager.GetCoinFactor());
    }

    /// <summary>
    /// 每天领取次数
    /// </summary>
    private int CurrDayMaxAwardNum
    {
        get
        {
            return PlayerPrefs.GetInt("CurrDayMaxAwardNum", 1);
        }
        set
        {
            // Stores at most EveryDayMaxAwardNum + 1: with a cap of 5, setting 9 stores 6. That
            // extra value is the over-limit state that ClickEvent, GetAward and MidwayRandEvent
            // test with >.
            PlayerPrefs.SetInt("CurrDayMaxAwardNum", value > ContinuousClickHBConfig.EveryDayMaxAwardNum ? ContinuousClickHBConfig.EveryDayMaxAwardNum + 1 : value);
        }
    }

    void Awake()
    {
        ins = this;
        transform.parent.gameObject.SetActive(false);
    }
    private Text addhbNum_text;
    public static ContinuousClickHB ins;
    


    void Start()
    {


        xShou = transform.Find("xShou").gameObject;
        xShou.SetActive(false);
        _effects = transform.Find("喷红包币特效").GetComponent<ParticleSystem>();
        _slider = transform.Find("Slider").GetComponent<Slider>();
        _button = transform.Find("ContinuousClickHBBut");
        addhbNum_text = transform.Find("Text").GetComponent<Text>();
        addhbNum_text.color = Color.clear;
        addhbNum_text.gameObject.SetActive(false);
        // Press scales the button down; release scales it back and counts the click.
        EventTrigger trigger = _button.gameObject.AddComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();//添加触发事件类型
        entry.eventID = EventTriggerType.PointerDown;
        EventTrigger.Entry entry2 = new EventTrigger.Entry();//添加触发事件类型
        entry2.eventID = EventTriggerType.PointerUp;
        //为entry赋值点击事件   
        entry.callback.AddListener((e =>
        {
            _button.DOScale( new Vector3(0.8f, 0.8f, 1), 0.1f);
        }));
        //为entry2赋值停止点击事件
        entry2.callback.AddListener((e =>
        {
            _button.DOScale(new Vector3(1f, 1f, 1), 0.1f);
            ClickEvent();
        }));
        trigger.triggers.Add(entry);
        trigger.triggers.Add(entry2);
        _slider.maxValue = ContinuousClickHBConfig.MaxClickNum;
        EventConfig();

        // The coroutine starts before the cap check below, so slider decay still runs at the cap;
        // the hint stays off because ShouUpdate re-checks the cap.
        StartCoroutine(ShouUpdate());

        if (CurrDayMaxAwardNum >= ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            xShou.SetActive(false);
            return;
        }
    }

    public void HideXshou()
    {
        // Any click sends the hint into its 60-second off phase with both timers reset.
        isGuan = true;
        isKai = false;
        currGuanTime = currKaiTime = 0;
    }




    static bool isCanShow = true;
    public static bool IsCanShow
    {
        get
        {
            return isCanShow;
        }
        set
        {
            // While AdManager.Get.adFeed is false, every assignment is ignored and the stored
            // value stays.
            if (!AdManager.Get.adFeed)
            {
                return;
            }
            if (!value)
            {
                xShou?.SetActive(false);
            }
            isCanShow = value;
        }
    }
    [InitConfig]
    public static void InitInvTime(JsonData jsonData)
    {
        try
        {
            // On a parse failure invTime keeps its default of 1 second.
            ContinuousClickHB.invTime = float.Parse(jsonData["ContinuousClickHBInvTime"].ToString());
            UnityEngine.Debug.Log("获取连续点击红包倒退时间--" + ContinuousClickHB.invTime);

        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("获取连续点击红包倒退时间错误---" + e);
        }
    }
    public static float invTime = 1;
    float currInvTime = 0;
    IEnumerator ShouUpdate()
    {
        while (true)
        {

            // The hint cycles only while rounds remain under the cap, DayCustomsClearance is at
            // least 3 and IsCanShow is true; otherwise its phase timers stop advancing.
            if (CurrDayMaxAwardNum < ContinuousClickHBConfig.EveryDayMaxAwardNum && PlayerPrefs.GetInt("DayCustomsClearance", 0) >= 3 && IsCanShow)
            {
                if (isKai)
                    Kai();
                if (isGuan)
                    Guan();
            }

            yield return new WaitForSeconds(0.2f);
            // Each click and each drain step zero currInvTime, so one slider step is lost per
            // invTime seconds without clicks; with invTime 1 and four clicks, the slider is empty
            // after roughly four idle seconds.
            currInvTime += 0.2f;
            if (currInvTime >= invTime)
            {
                if (currClickNum >= 1)
                {
                    currClickNum--;
                    _slider.value = currClickNum;
                    currInvTime = 0;
                }

            }
        }

    }
    private void Kai()
    {
        if (isKai)
        {
            // Each call adds one 0.2-second tick, so about 150 ticks make the 30-second on phase.
            currKaiTime += 0.2f;
            xShou.SetActive(true);
            if (currKaiTime >= 30)
            {
                isKai = false;
                isGuan = true;
                currGuanTime = currKaiTime = 0;
            }
        }
    }

    private Coroutine guan;
    private Coroutine kai;
    public bool IsStop = false;
    private void Guan()
    {
        if (isGuan)
        {
            currGuanTime += 0.2f;
            xShou.SetActive(false);
            if (currGuanTime >= 60)
            {
                isKai = true;
                isGuan = false;
                currGuanTime = currKaiTime = 0;
            }
        }
    }
    /// <summary>
    /// 点击方法
    /// </summary>
    private void ClickEvent()
    {
        Debug.Log("今日已领取次数" + CurrDayMaxAwardNum);
        if (CurrDayMaxAwardNum > ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            xShou.SetActive(false);
        }
        _effects.Play();
        if (currClickNum == 0)
        {
            // The round's event is drawn once, on its first click, from the row for the current
            // round number.
            awardIndex = GetAward(CurrDayMaxAwardNum, out awardAction, out award);
            iAwardHb = false;
        }

        currInvTime = 0;
        currClickNum++;
        _slider.value = currClickNum;
        if (currClickNum >= ContinuousClickHBConfig.MaxClickNum)
        {
            StatisticsManager.Get.SendEvent(StatisticsConfig.EventId.ContinuousClicksRedNum);
            // When the midway event already paid through the award panel, the end-of-round payout
            // is skipped; otherwise a randHb amount is paid directly while the counter is within
            // the cap.
            if (iThisMidwayRandEvent && iAwardHb)
            {

            }
            else
            {
                if (CurrDayMaxAwardNum <= ContinuousClickHBConfig.EveryDayMaxAwardNum)
                    NotPlane((int)randHb.Range());
            }
            iThisMidwayRandEvent = false;
            currClickNum = 0;
            CurrDayMaxAwardNum += 1;
            _slider.value = currClickNum;
        }
        else
        {
            MidwayRandEvent(currClickNum);
        }
        HideXshou();
    }
    /// <summary>
    /// 获取奖励事件
    /// </summary>
    /// <param name="awardIndex">获取的次数</param>
    /// <param name="action">返回事件</param>
    /// <param name="hbAward">返回红包币</param>
    /// <returns></returns>
    private int GetAward(int awardIndex, out Action<int> action, out int hbAward)
    {
        action = null;
        hbAward = 0;
        if (CurrDayMaxAwardNum > ContinuousClickHBConfig.EveryDayMaxAwardNum)
        {
            return -1;
        }
        // The round number is the key, so it must be 1 to 10 to be found in both tables.
        ArticleScope a = AwardConfig[awardIndex];
        hbAward = (int)a.Range();
        List<int> awardNumEventProbability;
        if (AwardNumEventProbabilityAwardConfig.TryGetValue(awardIndex, out awardNumEventProbability))
        {
            int num = 100;
            // Draws against the remaining mass: for row 2 {0, 50, 50, 0}, column 0 never matches
            // and leaves 100, column 1 matches when z < 50, and otherwise num drops to 50 so
            // column 2 always matches. Each entry is thus the overall percentage for its event;
            // every row here sums to 100.
            for (int i = 0; i < awardNumEventProbability.Count; i++)
            {
                int z = UnityEngine.Random.Range(0, num);
                if (z < awardNumEventProbability[i])
                {
                    action = AwardRandEventList[i];
                    return i;
                }
                num -= awardNumEventProbability[i];
            }
        }
        return -1;
    }
    /// <summary>
    /// 随机中间事件
    /// </summary>
    /// <param name="clickNum">传入当次点击的次数</param>
    private void MidwayRandEvent(int clickNum)
    {
        int iEvent = UnityEngine.Random.Range(0, 3);
        // Rounds whose event is the direct payout get no midway event and are paid only at the
        // round's end.
        if (awardIndex == 2)
        {
            return;
        }
        // Fires at most once per round: on clicks 3 to 6 only when iEvent is 2, a one-in-three
        // chance, and on click 7 (MaxClickNum - 1) whatever iEvent is.
        if (clickNum >= ContinuousClickHBConfig.MidwayRandEventStartIndex && !iThisMidwayRandEvent && !((iEvent == 0 || iEvent == 1) && clickNum != ContinuousClickHBConfig.MaxClickNum - 1))
        {
            if (CurrDayMaxAwardNum > ContinuousClickHBConfig.EveryDayMaxAwardNum)
            {
                // index starts at 1, so over the cap the panels run don't-keep-clicking twice,
                // then upper-limit, and repeat.
                if (index > 2)//修复不出现页面的bug
                {
                    ShowHBUpperLimitPlane();
                    index = 0;
                }
                else
                {
                    ShowDontKeepClickingPlane(0);
                }
                index++;
                iThisMidwayRandEvent = true;
                return;
            }
            // Only the award-panel event gets a randHb amount; the others receive 0, which
            // NotPlane treats as nothing to pay.
            awardAction(awardIndex == 1 ? (int)randHb.Range() : 0);
            if (awardIndex == 1)
            {
                iAwardHb = true;
            }
            iThisMidwayRandEvent = true;
        }
    }
    public class ContinuousClickHBConfig
    {
        public static int EveryDayMaxAwardNum { get {

                // Read from AdManager on every access, so the cap follows any change there.
                return AdManager.Get.adFeedNum;            
            } }
        public static int MaxClickNum = 8;
        public static int MidwayRandEventStartIndex = 3;
        public static float InterstitialAdDelayedTime = 0.4f;
    }
}
