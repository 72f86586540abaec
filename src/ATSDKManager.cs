/*
 * Sets up the TopOn ad SDK and holds one scene object per ad format for the game. Init must run
 * first: it starts the SDK with ids from the static _getAdId provider, passes the user group as
 * the channel, and turns on SDK debug logging only when Tool.GetChannelName matches the no-channel
 * text. LoadAllAd then creates the five scene objects. The interstitial, native, fullscreen and
 * banner loads sit inside the reward video object's initAction. The show and eCPM methods use
 * vidoeScenes without a null check, so they need LoadAllAd to have run.
 */
using AnyThinkAds.Api;
using UnityEngine;
public class ATSDKManager : UnityDoDesSingle<ATSDKManager>
{
    /// <summary>
    /// Static, so the scene classes can read their placement ids without an instance. BannerScenes
    /// reads its id here on every load.
    /// </summary>
    public static IGetAdId _getAdId = new ATSDKGetX1IdProxy();
    public static IAdEvent _adEvent = new ATSDKAdX1AndMyEventProxy();
    public bool TopOnOptimize_SW = true;
    public interstitialScenes interstitial;
    public nativeScenes nativeScenes;
    public vidoeScenes vidoeScenes;
    public fullScene fullScene;
    public BannerScenes BannerScenes;
    /// <summary>
    /// Maps a network firm id to an ad platform. Any id without its own case maps to
    /// AdPlatform.Null, and so does the listed group from 102 to 126. For example, 15 gives CSJ and
    /// 7 gives Null.
    /// </summary>
    public static AdPlatform GetAdType(int var0)
    {
        switch (var0)
        {
            case 6:
                return AdPlatform.MTG;
            case 15:
                return AdPlatform.CSJ;
            case 8:
                return AdPlatform.YLH;
            case 22:
                return AdPlatform.BQT;
            case 28:
                return AdPlatform.KUAISHOU;
            case 29:
                return AdPlatform.SIGMOB;
            case 46:
                return AdPlatform.GROMORE;
            case 102:
            case 103:
            case 104:
            case 105:
            case 108:
            case 112:
            case 113:
            case 114:
            case 115:
            case 116:
            case 117:
            case 126:
                return AdPlatform.Null;
        }
        return AdPlatform.Null;
    }
    public void Init()
    {
        // The app key is read through an as-cast to ATSDKGetX1IdProxy. _getAdId must hold that
        // type, because otherwise the cast yields null and calling GetAppKey throws.
        ATSDKAPI.initSDK(_getAdId.GetAppId() as string, (_getAdId as ATSDKGetX1IdProxy).GetAppKey() as string);
        Debug.Log("userGroup:" + UserAdData.group);
        setChannel();
        ATSDKAPI.setLogDebug((Tool.GetChannelName() == "无渠道"));
    }
    public void setChannel()
    {
        if (!string.IsNullOrEmpty(UserAdData.group))
        {
            string group;
            // The channel is capped at 10 characters: a 14-character group keeps its first 10, and
            // a 6-character group passes whole. A null or empty group sets no channel at all.
            if (UserAdData.group.Length < 10)
            {
                group = UserAdData.group;
            }
            else
            {
                group = UserAdData.group.Substring(0, 10);
            }
            Debug.Log("ATSDK.setChannel:" + group);
            ATSDKAPI.setChannel(group);
        }
    }

    public void LoadAllAd()
    {
        vidoeScenes = new vidoeScenes();
        interstitial = new interstitialScenes();
        nativeScenes = new nativeScenes();
        fullScene = new fullScene();
        BannerScenes = new BannerScenes();
        // The other formats wait for this callback, so they start loading only after the reward
        // video object invokes initAction.
        vidoeScenes.initAction = () =>
        {
            interstitial.loadAd();
            nativeScenes.loadAd();
            fullScene.loadAd();
            BannerScenes.loadAd();
            Debug.Log("其他广告开始加载！");
        };
    }
    /// <summary>
    /// Returns true only when a ready video was shown. Otherwise it starts a new load so that a
    /// later call can succeed.
    /// </summary>
    public bool ShowRewardVideoAd()
    {
        if (vidoeScenes.isReady())
        {
            vidoeScenes.showVideo();
            return true;
        }
        else
        {
            vidoeScenes.loadVideo();
            return false;
        }
    }
    /// <summary>
    /// Reports 0 while no video is ready and starts a load in the same call.
    /// </summary>
    public double GetEcpm()
    {
        if (vidoeScenes.isReady())
        {
            return vidoeScenes.GetEcpm();
        }
        else
        {
            vidoeScenes.loadVideo();
            return 0;
        }
    }


}
