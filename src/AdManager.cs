/*
 * Ad requests go through this singleton (reached as AdManager.Get). It checks the cached ISOPENAD
 * switch and daily caps, then hands the work to an IAdManager proxy, or to ATSDKManager directly
 * for banner close and full-screen video. Successful banner, interstitial and feed shows raise day
 * counters on GameDataManager's model and save it with JsonTool. Rewarded ads keep the caller's
 * callback in RewardAction until a GetReward overload runs and clears it. Interstitials pause the
 * bubble countdown and remember a feed or banner fallback, which CloseInterstitialAdFunc shows
 * before resuming the countdown.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Linq;

public class AdManager : UnityDoDesSingle<AdManager>
{
    /// <summary>
    /// SetOnHome(false) clears this. ShowHomeInterstitialAd sets it back to true. The countdown
    /// check in StartOpenFullSceneTimer opens its panel only while it is true.
    /// </summary>
    bool IsCanOnHome = true;
    bool isShowBanner;
    CountDownTimer _FullScenecountDownTimer;
    /// <summary>
    /// ShowHomeFullScreenVideoAd tries a video on every fifth call; tempfullScreenVideoindex counts
    /// the calls since the last attempt.
    /// </summary>
    int fullScreenVideoindex = 5;
    int tempfullScreenVideoindex;
    /// <summary>
    /// Callback of the full-screen video in progress. It runs once, either on show failure or in
    /// CloseFullScreenAdFunc, and is then cleared so it cannot run twice.
    /// </summary>
    Action fullScreenCallback;
    IAdManager adManager = new ATSDKManagerProxy();
    /// <summary>
    /// Evaluated once when the instance is built, so later changes to the X1Config flags are not
    /// seen. When false, most entry points here return without doing anything.
    /// </summary>
    bool ISOPENAD = X1Config.ISOPENAD || X1Config.IsLoadAd;

    public bool adFeed = true;
    public int adFeedNum = 10;
    /// <summary>
    /// 免广告
    /// </summary>
    public static bool IsExemptAd=X1Config.IsExemptAd;
    /// <summary>
    /// Asks the SDK for a banner, and only a successful show raises and saves bannerDayNum.
    /// showenum is passed straight through; callers pass 2 when a feed ad is involved. No ISOPENAD
    /// check is made here, and AdConfig.BannerDayMax is only logged, not enforced.
    /// </summary>
    public bool ShowBanner(int showenum = 0)
    {
        if (adManager.ShowBanner(showenum))
        {
            GameDataManager.Get.GameDataModel.bannerDayNum++;
            JsonTool.Save(GameDataManager.Get.GameDataModel);
            Debug.Log(string.Format("插屏Banner成功--已展示{0}次--Max{1}", GameDataManager.Get.GameDataModel.bannerDayNum, AdConfig.BannerDayMax));
            isShowBanner = true;
            return true;
        }
        isShowBanner = false;
        Debug.Log("Banner  zan wei jia zai 成功");
        return false;

    }
    public void CloseBanner()
    {
        // The null-conditional call does nothing when ATSDKManager has no banner scene object.
        ATSDKManager.Get.BannerScenes?.removeBannerAd();
    }

    public void SetOnHome(bool onhome)
    {
        IsCanOnHome = onhome;
    }

    #region 全屏广告
    /// <summary>
    /// Builds a 60-second countdown and registers a check through DelayedUtility with an interval
    /// argument of 1. Each time the check finds the countdown at 100% while IsCanOnHome is true, it
    /// restarts the countdown and opens the bubble award panel. The panel therefore opens at most
    /// once per completed countdown.
    /// </summary>
    void StartOpenFullSceneTimer()
    {
        _FullScenecountDownTimer = new CountDownTimer(60, false, true);

        DelayedUtility.Get.DelayedWhileFunc(() =>
        {
            Debug.Log(_FullScenecountDownTimer.GetPercent() + "--展示全屏间隔" + _FullScenecountDownTimer.GetTime());
            if (_FullScenecountDownTimer.GetPercent() == 1 && IsCanOnHome)
            {
                ReStartFullScenecountDownTimer();
                UIManager.Get.OpenUI<HbNewAwardPanel>(new HbNewAwardPanelData() { HbNewAwardPaneEnum = HbNewAwardPaneEnum.Bubble });
            }
        }, 1);
    }
    /// <summary>
    /// Pause, continue and restart do nothing until StartOpenFullSceneTimer has created the
    /// countdown.
    /// </summary>
    public void PasueFullScenecountDownTimer()
    {
        if (_FullScenecountDownTimer != null)
        {
            _FullScenecountDownTimer.Pause();
        }
    }
    public void ContinueFullScenecountDownTimer()
    {

        if (_FullScenecountDownTimer != null)
        {
            _FullScenecountDownTimer.Continue();
        }
        Debug.Log("继续");
    }
    public void ReStartFullScenecountDownTimer()
    {
        if (_FullScenecountDownTimer != null)
        {
            _FullScenecountDownTimer.Reset();
        }
    }
    /// <summary>
    /// Throttles full-screen videos on the home screen. Calls 1 to 4 run callback at once and
    /// return false. The fifth call resets the counter to 0 and tries a video, restarting the
    /// bubble countdown if it shows, and returns true either way; on failure ShowFullScreenVideoAd
    /// has already run callback.
    /// </summary>
    public bool ShowHomeFullScreenVideoAd(Action callback = null)
    {
        // Drops any callback left over from an earlier video before this call decides whether to
        // store a new one.
        fullScreenCallback = null;
        tempfullScreenVideoindex++;
        if (tempfullScreenVideoindex >= fullScreenVideoindex)
        {
            tempfullScreenVideoindex = 0;
            if (ShowFullScreenVideoAd(callback))
            {
                ReStartFullScenecountDownTimer();
            }
            return true;
        }
        else
        {
            callback?.Invoke();
            return false;
        }

    }
    /// <summary>
    /// If the ad shows, the callback waits in fullScreenCallback until CloseFullScreenAdFunc. If it
    /// does not, the callback runs immediately so the caller's flow goes on without an ad.
    /// </summary>
    public bool ShowFullScreenVideoAd(Action callback = null)
    {
        fullScreenCallback = callback;
        if (ATSDKManager.Get.fullScene.showFullSceneAd())
        {
            return true;
        }
        else
        {
            callback?.Invoke();
            fullScreenCallback = null;
            return false;
        }

    }
    /// <summary>
    /// Runs and clears the pending full-screen callback; a second call does nothing.
    /// </summary>
    public void CloseFullScreenAdFunc()
    {
        fullScreenCallback?.Invoke();
        fullScreenCallback = null;
    }

    #endregion

    #region 激励视频
    /// <summary>
    /// ShowRewardAd sets this, and it is cleared 0.5 s later just before the ad is requested, or
    /// when a reward is delivered. While it is true, ShowRewardAd ignores new requests.
    /// </summary>
    public bool isBeReawrd;
    bool isresidue;
    /// <summary>
    /// Receives (award, fakeAward) and is set to null after one call, so each request is rewarded
    /// at most once.
    /// </summary>
    public Action<float, float > RewardAction;
    /// <summary>
    /// Reward path used when IsExemptAd skips the video. It updates the same counters and the "adv"
    /// task as the SDK path, but passes the fixed values 100 and 10 to RewardAction without any
    /// HttpTool request.
    /// </summary>
    public void GetReward()
    {
        RewardShowFullScrenIndex++;
        GameDataManager.Get.Subtract(isresidue);
        TaskManager.Get.RefreshTask(new TaskArgs { sign = "adv", amount = 1 });

        RewardAction?.Invoke(100f,10f);
        RewardAction = null;
        isBeReawrd = false;
    }
    /// <summary>
    /// Reward path carrying the ad's details. After a 0.5 s coroutine delay it updates the local
    /// counters and the "adv" task. It then sends trace id, platform, ecpm and slot to
    /// HttpTool.AdReward, together with the isNeedAddHb and ThisPos_type fields last stored by
    /// ShowRewardAd. RewardAction runs only when that request answers.
    /// </summary>
    public void GetReward(string trace_id, int platform, string pos_type, int ecpm, string slotid)
    {
        RewardShowFullScrenIndex++;
        StartCoroutine(Tool.DelayedAction(() =>
        {
            GameDataManager.Get.Subtract(isresidue);
            TaskManager.Get.RefreshTask(new TaskArgs { sign = "adv", amount = 1 });
            HttpTool.Get.AdReward(isNeedAddHb, trace_id, platform, ThisPos_type, ecpm, slotid, (award, fakeAward) =>
            {
                RewardAction?.Invoke(award, fakeAward);
                RewardAction = null;
                isBeReawrd = false;
                // The ecmp texts are updated only when this first object exists. The other three
                // paths have no null check, so they must exist whenever it does.
                if (GameObject.Find("UIRoot/ecmp/Text (1)/Text") != null)
                {
                    // Shows the user's day (createDay + 1, so 1 on the first day), this ad's ecpm,
                    // UserAdData.first_ecpm and today's ad total.
                    GameObject.Find("UIRoot/ecmp/Text (1)/Text").GetComponent<Text>().text = (GameManager.createDay + 1).ToString() + "天";
                    GameObject.Find("UIRoot/ecmp/Text (2)/Text").GetComponent<Text>().text = ecpm.ToString();
                    GameObject.Find("UIRoot/ecmp/Text (3)/Text").GetComponent<Text>().text = UserAdData.first_ecpm.ToString();
                    GameObject.Find("UIRoot/ecmp/Text (4)/Text").GetComponent<Text>().text = GameDataManager.Get.GameDataModel.DayLookAdSumNum.ToString();
                }
            });
        }, 0.5f));

    }

    /// <summary>
    ///  获取到多少金币看广告才能拿到钱
    ///  ----获得一定的次数的看广告奖励数
    /// </summary>
    public float GetAdIndexToHb()
    {
        // Picks a random amount from the AdIndexToHb row for today's ad count, multiplies it by
        // GameManager.GetCoinFactor and caps the result at OneAdMaxHb.
        float hbnum = 0;
        // With a count of 40 or more (the table length), the last row is reused for every further
        // ad.
        if (GameDataManager.Get.GameDataModel.DayLookAdSumNum >= AdIndexToHb.Count)
        {
            hbnum = UnityEngine.Random.Range(AdIndexToHb[AdIndexToHb.Count - 1].x, AdIndexToHb[AdIndexToHb.Count - 1].y) * GameManager.GetCoinFactor();

        }
        else
        {
            var indexx = 0;

            // Counts 0 and 1 both use row 0; any other count n uses row n-1. Example: count 3 uses
            // row 2, so the integer Random.Range (upper bound excluded) gives 200 to 208, which is
            // then multiplied by the coin factor.
            if (GameDataManager.Get.GameDataModel.DayLookAdSumNum > 0)
            {
                indexx = GameDataManager.Get.GameDataModel.DayLookAdSumNum - 1;


            }
            hbnum = UnityEngine.Random.Range(AdIndexToHb[indexx].x, AdIndexToHb[indexx].y) * GameManager.GetCoinFactor();
        }

        // Example: a coin factor of 5 on row 0 gives 1350 to 1390, which is cut to 1200.
        if (hbnum > OneAdMaxHb)
        {
            return OneAdMaxHb;
        }
        return hbnum;
    }
    public static int OneAdMaxHb = 1200;

    static int StartAdIntervalIndex = 1000;
    static int StartAdIntervalTime = 5;
    /// <summary>
    /// Each row's x and y are the bounds passed to Random.Range for one daily ad count, in order of
    /// the count.
    /// </summary>
    public static List<Vector2Int > AdIndexToHb = new List<Vector2Int>()
    {
         new Vector2Int(270,279),
         new Vector2Int(220,229),
         new Vector2Int(200,209),
         new Vector2Int(191,199),
         new Vector2Int(180,189),
         new Vector2Int(160,169),
         new Vector2Int(150,159),
         new Vector2Int(150,159),
         new Vector2Int(155,165),
         new Vector2Int(140,149),
         new Vector2Int(130,139),
         new Vector2Int(130,139),
         new Vector2Int(140,149),
         new Vector2Int(130,139),
         new Vector2Int(130,139),
         new Vector2Int(140,149),
         new Vector2Int(130,139),
         new Vector2Int(130,139),
         new Vector2Int(140,149),
         new Vector2Int(140,149),
         new Vector2Int(140,149),
         new Vector2Int(140,149),
         new Vector2Int(130,139),
         new Vector2Int(140,149),
         new Vector2Int(140,149),
         new Vector2Int(130,139),
         new Vector2Int(140,149),
         new Vector2Int(130,139),
         new Vector2Int(140,149),
         new Vector2Int(140,149),
         new Vector2Int(150,159),
         new Vector2Int(140,149),
         new Vector2Int(140,149),
         new Vector2Int(130,139),
         new Vector2Int(130,139),
         new Vector2Int(130,139),
         new Vector2Int(130,139),
         new Vector2Int(130,139),
         new Vector2Int(130,139),
         new Vector2Int(130,139),
    };
    #endregion

    #region 显示插屏、 banner、信息流

    private bool xiaoadUp;


    #region 初始化所有广告
    bool isInit;

    /// <summary>
    /// Loads all ad types once. isInit makes repeat calls do nothing, and nothing loads while
    /// ISOPENAD is false.
    /// </summary>
    public void InitializeAllAd()
    {
        if (!ISOPENAD)
        {
            return;
        }
        if (isInit)
        {
            return;
        }
        isInit = true;
        adManager.LoadAllAd();


        
    }
    #endregion

    #region   开屏
    /// <summary>
    /// 展示开屏
    /// </summary>
    public void ShowSplashAd()
    {
        if (!ISOPENAD)
        {
            return;
        }
        adManager.ShowSplash();
    }
    #endregion

    public double GetRewardEcpm()
    {
        return adManager.GetRewardEcpm();
    }

    /// <summary>
    /// ShowRewardAd writes these and GetReward reads them later when reporting, so they always
    /// describe the most recent request.
    /// </summary>
    public bool isNeedAddHb = true;
    public string ThisPos_type= "def";
    public bool isDownLoadTask;
    /// <summary>
    /// The checks run in order: ad switch, network, a request already in progress. A failing check
    /// shows a tooltip or returns before RewardAction is replaced. With IsExemptAd the reward is
    /// granted at once through GetReward() and no video plays.
    /// </summary>
    public void ShowRewardAd(Action<float, float> action = null,bool isneedAddHb=true, string  ThisPos_type="def")
    {
        if (!ISOPENAD)
        {
            Tooltip.ShowTooltip("此功能暂未开启！");
            return;
        }
        if (!GameManager.IsHaveWifi)
        {
            Tooltip.ShowTooltip("网络连接不可用");
            return;
        }
        Debug.Log("可以看广告吗-广告是否在播放--" + !isBeReawrd);
        if (isBeReawrd)
        {
            return;
        }
        isNeedAddHb = isneedAddHb;
        isBeReawrd = true;
        RewardAction = action;
        if (IsExemptAd)
        {
            GetReward();
            Debug.Log("免广告");
            return;
        }
        // Restarting the bubble countdown means its panel cannot open for another full interval.
        ReStartFullScenecountDownTimer();
        StartCoroutine(Tool.DelayedAction(() =>
        {
            isBeReawrd = false;
            // The parameter hides the field of the same name, so this. is needed to store the
            // position type that GetReward later reports.
            this.ThisPos_type = ThisPos_type;
            SelectAd();
        }, 0.5f));
        Debug.Log("选择展示的广告");
    }
    bool IsneedAddHb;
    int currinterval;
    public int RewardShowFullScrenIndex;
    /// <summary>
    /// Counts home visits and tries an interstitial on every intervalIndex-th call. With the
    /// default of 2, the second call shows the ad and resets the counter to 0.
    /// </summary>
    public void ShowHomeInterstitialAd()
    {

        if (!ISOPENAD)
        {
            return;
        }
        IsCanOnHome = true;
        currinterval++;
        Debug.Log("SETT----HOme插屏广告" + currinterval);
        if (currinterval >= intervalIndex)
        {
            ShowInterstitialAd(false, true);
            Debug.Log("SETT----展示插屏广告");
            currinterval = 0;
        }
    }


    /// <summary>
    /// Holds the pending delayed interstitial, so that a newer request or
    /// StopInterstitialAdDelayedCoroutine can cancel it before it shows.
    /// </summary>
    private Coroutine interstitialAdDelayedCoroutine;
    public void StopInterstitialAdDelayedCoroutine()
    {
        if (interstitialAdDelayedCoroutine!=null)
        {
            StopCoroutine(interstitialAdDelayedCoroutine);
        }
        interstitialAdDelayedCoroutine = null;
        // Clears the feed fallback recorded for the cancelled interstitial.
        isShowFee = false;
    }


    bool isShowFee;
    bool isShowBan;
    int intervalIndex = 2;
    /// <summary>
    /// The parameters share names with the isShowFee and isShowBanner fields, so this. marks the
    /// fields. The fallback flags are cleared first, so a capped or unready attempt leaves nothing
    /// for CloseInterstitialAdFunc.
    /// </summary>
    public void ShowInterstitialAd(bool isShowFee=false,bool ishome=false, bool isShowBanner=false)
    {
        if (!ISOPENAD)
        {
            return;
        }
        this.isShowFee = false;
        isShowBan = false;
        // Daily cap reached: the feed and/or banner show immediately instead. The banner branch
        // returns on its own.
        if (GameDataManager.Get.GameDataModel.intDayNum >= AdConfig.IntDayMax)
        {
            if (isShowFee)
            {
                AdManager.Get.ShowFeedAd();
                   Debug.Log(string.Format("每天可展示的插屏次数以达到上限-展示信息流--curr{0}--Max{1}", GameDataManager.Get.GameDataModel.intDayNum, AdConfig.IntDayMax));
            }
            if (isShowBanner)
            {
                AdManager.Get.ShowBanner(isShowFee? 2:0);
                Debug.Log(string.Format("每天可展示的插屏次数以达到上限-展示Banner--curr{0}--Max{1}", GameDataManager.Get.GameDataModel.intDayNum, AdConfig.IntDayMax));
                return;
            }
            Debug.Log(string.Format("每天可展示的插屏次数以达到上限--curr{0}--Max{1}", GameDataManager.Get.GameDataModel.intDayNum, AdConfig.IntDayMax));
            return;
        }
        // Only a ready interstitial uses up a daily slot, and the counter is saved before the
        // delayed show. The fallback flags are kept for CloseInterstitialAdFunc.
        if (adManager.IsReadyInterstitial())
        {
            this.isShowFee = isShowFee;
            isShowBan = isShowBanner;
            GameDataManager.Get.GameDataModel.intDayNum++;
            JsonTool.Save(GameDataManager.Get.GameDataModel);
            Debug.Log(string.Format("插屏展示成功--已展示{0}次--Max{1}", GameDataManager.Get.GameDataModel.intDayNum, AdConfig.IntDayMax));
            // Cancels any earlier scheduled show, so at most one delayed interstitial is pending.
            if (interstitialAdDelayedCoroutine!=null)
            {
                StopCoroutine(interstitialAdDelayedCoroutine);
            }
            interstitialAdDelayedCoroutine = null;
             // The delay length comes from InterstitialAdDelayed, chosen by whether the request
             // came from home.
             interstitialAdDelayedCoroutine = StartCoroutine(Tool.DelayedAction(() =>
             {
                 // The bubble countdown stays paused while the interstitial is up;
                 // CloseInterstitialAdFunc resumes it.
                 PasueFullScenecountDownTimer();
                 adManager.ShowInterstitialAd();
             }, InterstitialAdDelayed.GetInterstitialAdDelayedTime(ishome)));
            return;
        }
        // Interstitial not ready: the fallbacks show right away and no daily slot is used.
        if (isShowFee)
        {
            ShowFeedAd();
        }
        if (isShowBanner)
        {
            ShowBanner(isShowFee ? 2 : 0);
        }

    }
    /// <summary>
    /// Shows the fallbacks remembered by a successful ShowInterstitialAd, clears them and resumes
    /// the bubble countdown.
    /// </summary>
    public void CloseInterstitialAdFunc()
    {
        if (isShowFee)
        {
            ShowFeedAd();
        }
        if (isShowBan)
        {
            ShowBanner(isShowFee ? 2 : 0);
        }
        isShowFee = false;
        isShowBan = false;
        ContinueFullScenecountDownTimer();
    }
    /// <summary>
    /// Reads X1Config.ISOPENAD directly rather than the cached ISOPENAD field, so X1Config.IsLoadAd
    /// alone does not enable it.
    /// </summary>
    public AdPlatform GetFeePlatform()
    {
        if (!X1Config.ISOPENAD)
        {
            return AdPlatform.Null;
        }
        return adManager.GetFeePlatform();
    }
    int showFeeEnum;
    AdPlatform lateAdPlatform;
    DateTimeTimer _dateTimeTimer;
    #region 信息流
    /// <summary>
    /// Past AdConfig.FeeDayMax, or when the SDK cannot show a feed, a banner with the same showEnum
    /// is tried and its result returned. After a successful feed, showEnum 1 also shows a banner
    /// with mode 2.
    /// </summary>
    public bool ShowFeedAd(int showEnum = 0)
    {
        if (!ISOPENAD)
        {
            return false;
        }
        if (GameDataManager.Get.GameDataModel.feeDayNum >= AdConfig.FeeDayMax)
        {
            Debug.Log(string.Format("每天可展示的信息流次数以达到上限--curr{0}--Max{1}", GameDataManager.Get.GameDataModel.feeDayNum, AdConfig.FeeDayMax));
            if (ShowBanner(showEnum))
            {
                return true;
            }
            return false;

        }
        Debug.Log("SHOW----展示信息流");
        if (adManager.ShowFee(showEnum))
        {
            GameDataManager.Get.GameDataModel.feeDayNum++;
            JsonTool.Save(GameDataManager.Get.GameDataModel);
            Debug.Log(string.Format("信息流展示成功--已展示{0}次--Max{1}", GameDataManager.Get.GameDataModel.feeDayNum, AdConfig.FeeDayMax));
            if (showEnum==1)
            {
                ShowBanner(2);
            }
            return true;
        }
        if (ShowBanner(showEnum))
        {
            return true;
        }
        return false;
    }
    #endregion

    #region 关闭信息流
    /// <summary>
    /// Closes both the banner and the feed through the proxy. CloseBanner, by contrast, goes to
    /// ATSDKManager directly.
    /// </summary>
    public void DisFeedAd()
    {
        if (!ISOPENAD)
        {
            return;
        }
        Debug.Log("DIS----关闭信息流");
        adManager.CloseBanner();

        adManager.CloseFeed();
    }
    #endregion




    #region  现在准备接入的广告
    #region 之前广告
    /// <summary>
    /// Last step of the delayed ShowRewardAd path: the proxy shows the rewarded ad.
    /// </summary>
    private void SelectAd()
    {
        adManager.ShowReward();
    }

    #endregion  

    #endregion

    #endregion
}
