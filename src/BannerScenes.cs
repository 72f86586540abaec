/*
 * Loads, shows, hides and removes the banner for the placement id taken from
 * ATSDKManager._getAdId. The banner is sized at the full screen width and one tenth of the screen
 * height, both when it loads and when it shows. removeBannerAd cleans the current banner and loads
 * a new one straight away, so adReady can turn true again before the next ShowBanner. adReady
 * reads the SDK's JSON status and counts any lookup or parse error as not ready.
 */
using AnyThinkAds.Api;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BannerScenes : IAdLoad
{
    public string mPlacementId_banner_all = "";
    private BannerCallback bannerCallback;
    public static string uuid;
    public static bool isOnShow;
    public BannerScenes()
    {
        mPlacementId_banner_all = ATSDKManager._getAdId.GetBannerId() as string;
    }
    public void loadAd()
    {
        loadBannerAd();
    }
    public void loadBannerAd()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();

        var screenWidthInDP = Screen.width;
        // One tenth of the screen height: on a screen 1920 pixels tall the banner is 192 high.
        var screenHeightInDP = Screen.height / 10;
        ATSize adSize = new ATSize(screenWidthInDP, screenHeightInDP, true);//size需要传入dp值，true为传入原始值
        dictionary.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, adSize); //添加自定义size功能
        // Read again on every load, so a provider replaced on ATSDKManager._getAdId takes effect
        // at the next load.
        mPlacementId_banner_all = ATSDKManager._getAdId.GetBannerId() as string;
        ATSDKManager._adEvent.BannerRequestEvent(mPlacementId_banner_all);//广告加载
        ATBannerAd.Instance.loadBannerAd(mPlacementId_banner_all, dictionary);
    }
    public void showBannerAd(int showenum = 0)
    {
        int height = Screen.height / 10;//底部显示，先计算Y坐标。从下至上为（0，1920），去除一个广告高度（Screen.height / 10）
        // showenum 1 gives y = 1920 - 1920/2.5 = 1152, and 2 gives y = 0. Any other value gives y
        // = 1920 - 192 = 1728, which is one banner height above the bottom.
        int y = showenum == 1 ? (int)(Screen.height - Screen.height / 2.5f) : showenum == 2 ? 0 : Screen.height - height;
        ATRect atRect = new ATRect(0, y, Screen.width, Screen.height / 10, true);

        // A new listener is created and registered before every show.
        bannerCallback = new BannerCallback();
        ATBannerAd.Instance.setListener(bannerCallback);
        ATBannerAd.Instance.showBannerAd(mPlacementId_banner_all, atRect);
    }

    public void removeBannerAd()
    {
        ATBannerAd.Instance.cleanBannerAd(mPlacementId_banner_all);
        loadBannerAd();
    }

    public void hideBannerAd()
    {
        ATBannerAd.Instance.hideBannerAd(mPlacementId_banner_all);
    }

    public void reshowBannerAd()
    {
        ATBannerAd.Instance.showBannerAd(mPlacementId_banner_all);
    }

    public Boolean adReady()
    {
        Boolean ready = false;
        try
        {
            String result = ATBannerAd.Instance.checkAdStatus(mPlacementId_banner_all);
            JsonData jsonData = JsonMapper.ToObject(result);
            // The isReady field is turned back into JSON text and parsed, so true and false map
            // straight to the boolean. A missing field or bad JSON lands in the catch and leaves
            // ready false.
            ready = Boolean.Parse(jsonData["isReady"].ToJson());
        }
        catch (Exception ignore) { };
        Debug.Log("Developer NativeBannerScene::adReady:" + (ready ? "yes" : "no"));
        return ready;
    }
}
