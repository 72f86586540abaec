/*
 * Holds per-day ad caps and per-network ad constants. The three cap properties choose between a
 * new and an old limit using GameManager.createDay. A createDay of zero or below selects the new
 * limit, and anything above it selects the old one. The nested static classes group app ids and
 * placement ids by network. All six cap fields start at 40000, so the choice only makes a
 * difference once one of these public static fields is reassigned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class AdConfig
{
    /// <summary>
    /// Public, static and not readonly, so any code can overwrite them at run time. The properties
    /// below read them fresh on every access.
    /// </summary>
    public static int oldFeeDayMax = 40000;
    public static int oldIntDayMax = 40000;
    public static int newFeeDayMax = 40000;
    public static int newIntDayMax = 40000;
    public static int newBannerDayMax = 40000;
    public static int oldBannerDayMax = 40000;

    /// <summary>
    /// Example: createDay 0 returns newFeeDayMax, createDay 3 returns oldFeeDayMax.
    /// </summary>
    public static int FeeDayMax
    {
        get
        {
            if (GameManager.createDay <= 0)
            {
                return newFeeDayMax;
            }
            return oldFeeDayMax;
        }
    }

    /// <summary>
    /// Same rule as FeeDayMax, applied to the interstitial caps.
    /// </summary>
    public static int IntDayMax
    {
        get
        {
            if (GameManager.createDay <= 0)
            {
                return newIntDayMax;
            }
            return oldIntDayMax;
        }
    }

    /// <summary>
    /// Same rule again for the banner caps. A negative createDay also counts as new.
    /// </summary>
    public static int BannerDayMax
    {
        get
        {
            if (GameManager.createDay <= 0)
            {
                return newBannerDayMax;
            }
            return oldBannerDayMax;
        }
    }

    public static class Ks
    {
        public const string AppId = "YOUR_KS_APP_ID";
        /// <summary>
        /// Stored as long because 5539000005 exceeds the int maximum of 2147483647.
        /// </summary>
        public const long RewardVideoPosId = 5539000005;
    }

    public static class Klevin
    {
        public const string AppId = "YOUR_KLEVIN_APP_ID";
        /// <summary>
        /// Klevin ids are numeric longs, while most of the other networks use string ids.
        /// </summary>
        public const long RewardVideoPosId = 30560;
        public const long InterstitialPosId = 30561;
    }

    public static class Ylb
    {
        public const string AppId = "YOUR_YLB_APP_ID";
        public const string RewardVideoPosId = "100008842001";

    }
    /// <summary>
    /// 广点通
    /// </summary>
    public static class Ylh
    {
        public const string AppId = "YOUR_YLH_APP_ID";
        public const string RewardVideoPosId = "8051983246871433";

        /// <summary>
        /// 开屏
        /// </summary>
        public const string splashPosId = "2021885236174461";
        /// <summary>
        /// 信息流
        /// </summary>
        public const string FeedAdPosId = "9021288246272452";
    }

    /// <summary>
    /// sigmob
    /// </summary>
    public static class SigMob
    {
        public const string AppId = "YOUR_SIGMOB_APP_ID";
        public const string AppKey = "YOUR_SIGMOB_APP_KEY";
        public const string RewardVideoPosId = "ec0f9f26e5c";
    }

    /// <summary>
    /// chuanshanjia
    /// </summary>
    public static class Csj
    {
        private static bool FeeAdIndex = false;
        /// <summary>
        /// 穿山甲appId
        /// </summary>
        public const string AppId = "YOUR_CSJ_APP_ID";

        public const string RewardVideoPosId = "946230985";
        public const string splashPosId = "887485250";
        
        /// <summary>
        /// 信息流广告
        /// </summary>
        public const string FeedAdPosId = "946182387";
        public const string FeedAdPosId2 = "946182387";
        /// <summary>
        /// 全屏
        /// </summary>
        public const string FullScreenVideoPosId = "946182408";
        /// <summary>
        /// banner
        /// </summary>
        public const string BannerPosId = "946182394";
        
        /// <summary>
        /// 插屏
        /// </summary>
     
        public const string InterstitialPosId = "946182398";
 
       
        /// <summary>
        /// A mutable List rather than a const, so callers can add or remove ids at run time, and
        /// every caller shares this one instance.
        /// </summary>
        public static List<string> Hui_RewardVideoPosIds = new List<string>(){
            "946230987","946230988","946277219"
        };
    }
    public static class OneWay
    {
        public const string AppId = "YOUR_ONEWAY_APP_ID";

        public const string RewardVideoPosId = "0EDO7WGNT3UMQJ5V";

        /// <summary>
        /// 开屏广告
        /// </summary>
        public const string SplashAdId = "EVJXOWP0XT8EBX1X";
    }

    /// <summary>
    /// String constants for app credentials plus rewarded, interstitial, fee, full-scene and banner
    /// placements.
    /// </summary>
    public static class AT
    {
        public const string AppId = "YOUR_AT_APP_ID";

        public const string AppKey = "YOUR_AT_APP_KEY";

        public const string RewardVideoPosId = "b622ede4023bcb";
        
        public const string InterstitialPosId = "b622ede4100d5b";
        
        public const string FeePosId = "b622ede408b775";

        public const string FullScenePosId = "b60d33191d3ebc";

        public const string BannerPosId = "b622ede4165ee0";

    }
}
