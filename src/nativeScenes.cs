/*
 * Loads, lays out and shows self-rendered native feed ads through ATNativeAd, using the placement
 * id from ATSDKManager._getAdId.GetFeeId held in a static field shared by all instances.
 * loadNative registers one static listener on first use and reports each request before loading.
 * showNative checks readiness, builds an ATNativeConfig whose element boxes are fractions of a
 * container sized from the screen, stores the view in ATManager.anyThinkNativeAdView and renders
 * it. cleanView and the close-button callback remove that stored view. The listener starts a new
 * load after each impression and forwards load, show and click reports through
 * ATSDKManager._adEvent.
 */
using AnyThinkAds.Api;
using AnyThinkAds.ThirdParty.MiniJSON;
using AnyThinkAds.Common;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using AnyThinkAds.Demo;
using System;
using System.Collections;
using System.Collections.Generic;

public class nativeScenes : IAdLoad
{
    /// <summary>
    /// This is created in loadNative and set on ATNativeAd only the first time, so later loads
    /// reuse the same listener.
    /// </summary>
    private static ATNativeCallbackListener callbackListener;

    private static string uuid;
    private static string mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID"; //自渲染
    #region unity property

    /// <summary>
    /// Static initializers run in text order, so this copies the initial value of
    /// mPlacementId_native_all when the type initializes. Later assignments in the constructor and
    /// loadNative do not change it.
    /// </summary>
    private static string showingScenario = mPlacementId_native_all;
    /// <summary>
    /// This is the placement id that cleanView passes to cleanAdView. It is set on each load and
    /// show and by the video start and progress callbacks.
    /// </summary>
    public static string closeId = "";
    public static string showid = "";
    #endregion

    public nativeScenes()
    {
        mPlacementId_native_all = (string)ATSDKManager._getAdId.GetFeeId();
    }

    public void loadAd()
    {
        loadNative();
    }

    public void gotoMainScenes()
    {
        Debug.Log("Developer gotoMainScenes");
        ATManager.printLogI("Developer gotoMainScenes....");
        SceneManager.LoadScene("demoMainScenes");
    }

    public void gotoVideoScenes()
    {
        Debug.Log("Developer gotoVideoScenes");
        ATManager.printLogI("Developer gotoVideoScenes....");
        SceneManager.LoadScene("videoMainScenes");
    }

    public void loadNative()
    {
        mPlacementId_native_all = (string)ATSDKManager._getAdId.GetFeeId();
        closeId = mPlacementId_native_all;
        Debug.Log("Developer load native, placementId = " + mPlacementId_native_all);
        if (callbackListener == null)
        {
            callbackListener = new ATNativeCallbackListener();
            ATNativeAd.Instance.setListener(callbackListener);
        }
        Dictionary<string, object> extra = new Dictionary<string, object>();

        ATSize size = new ATSize(Screen.width, Screen.height);
        extra.Add(ATNativeAdLoadingExtra.kATNativeAdLoadingExtraNativeAdSizeStruct, size);
        //超全tokinId 调用信息流请求事件。
        ATSDKManager._adEvent.FeeRequestEvent(mPlacementId_native_all);
        ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all, extra);
    }

    public int ColorToInt(Color c)
    {
        // Packs a Color into one int with red in the top byte and alpha in the bottom byte, each
        // channel scaled to 0..255 and rounded. Opaque red (1,0,0,1) gives 0xFF0000FF, which as an
        // int is -16776961 because the red byte lands in the sign bit.
        return 0
        | Mathf.RoundToInt(c.r * 0xff) << 24
        | Mathf.RoundToInt(c.g * 0xff) << 16
        | Mathf.RoundToInt(c.b * 0xff) << 8
        | Mathf.RoundToInt(c.a * 0xff);
    }

    #region 信息流回调API调用
    public bool showNative(int showEnum = 0)
    {
        Debug.Log("Developer is native ready....");
        string result = ATNativeAd.Instance.checkAdStatus(mPlacementId_native_all);
        Debug.Log("Developer checkAdStatus native...." + result);
        // When no ad is ready, this starts a load and returns false without rendering; the
        // checkAdStatus result above is only logged.
        if (!isAdReady())
        {
            Debug.Log("Developer 信息流没有加载完成 ....");
            loadNative();
            return false;
        }

        Debug.Log("Developer show native....");

        ATNativeConfig config = new ATNativeConfig();
        String backgroundColorStr = "#ffffff";//容器背景色
        String titleColorStr = "#000000";//文案颜色

        int width = Screen.width;
        int height = Screen.height;

        int selfWidth = Screen.width;
        int selfHeight = 0;
        int fontSize = 20;
        // X is always 0 because selfWidth equals the screen width, so the container spans the full
        // width.
        int X = width - selfWidth;
        int Y = 0;
        // showEnum sets the container height and Y. On a 1080x1920 screen, Center gives height 806
        // (1920*0.42=806.4, truncated) and Y 1114, and CenterFull gives 710 and Y 1210.
        // CenterLarge uses 45% of the height and moves Y up by a further ninth of that height. Any
        // other value leaves height and Y at 0, so every child box below also gets zero height.
        switch ((NativeShowEnum)showEnum)
        {
            case NativeShowEnum.Center:
                selfHeight = (int)(Screen.height * 0.42f);
                Y = height - selfHeight;
                break;
            case NativeShowEnum.CenterLarge:
                selfHeight = (int)(Screen.height * 0.45f);
                Y = height - selfHeight - selfHeight / 9;
                break;
            case NativeShowEnum.CenterFull:
                selfHeight = (int)(Screen.height * 0.37f);
                Y = height - selfHeight;
                break;
        }
        config.parentProperty = new ATNativeItemProperty(X, Y, selfWidth, selfHeight, backgroundColorStr, titleColorStr, fontSize);

        // The child boxes below take their offsets and sizes as fractions of selfWidth and
        // selfHeight. With the 806-pixel Center container, the call-to-action button starts at 604
        // (806/1.3333334) and is 201 (806/4) tall, so it fills the bottom quarter.
        X = 0;
        Y = 0;
        int selfWidthAppIconWidth = Screen.width / 10;
        int selfWidthAppIconHeight = selfHeight / 10;
        fontSize = 20;
        config.adLogoProperty = new ATNativeItemProperty(X, Y, selfWidthAppIconWidth, selfWidthAppIconHeight, backgroundColorStr, titleColorStr, fontSize);//广告标识属性

        X = 0;
        Y = (int)(selfHeight / 1.3333334f);
        int selfWidthInstallBtnWidth = selfWidth;
        int selfWidthInstallBtnHeight = (int)(selfHeight / 4.0f);
        fontSize = 20;
        config.ctaButtonProperty = new ATNativeItemProperty(X, Y, selfWidthInstallBtnWidth, selfWidthInstallBtnHeight, "#ff21bcab", "#ffffff", fontSize);//安装按钮属性

        // The description and main image start after a one-fifth column (X = selfWidth/5) and are
        // about seven ninths of the width wide. The icon and title sit in that left column.
        X = (int)(selfWidth / 5.0f);
        Y = (int)(selfHeight / 2.0f);
        int selfWidthDescWidth = (int)(selfWidth / 1.2857143f);
        int selfWidthDescHeight = (int)(selfHeight / 4.285714f);
        fontSize = 15;
        config.descProperty = new ATNativeItemProperty(
            X,
            Y,
            selfWidthDescWidth,
            selfWidthDescHeight,
            backgroundColorStr,
            "#777777",
            fontSize);//描述属性

        X = (int)(selfWidth / 5.0f);
        Y = 0;
        int selfWidthMainImgWidth = (int)(selfWidth / 1.2857143f);
        int selfWidthMainImgHeight = (int)(selfHeight / 2.0689654f);
        fontSize = 20;
        config.mainImageProperty = new ATNativeItemProperty(X, Y, selfWidthMainImgWidth, selfWidthMainImgHeight, backgroundColorStr, titleColorStr, fontSize);//大主图属性

        X = 0;
        Y = (int)(selfHeight / 6.0f);
        int selfWidthIconWidth = (int)(selfWidth / 5.0f);
        int selfWidthIconHeight = (int)(selfHeight / 4.0f);
        fontSize = 20;
        config.appIconProperty = new ATNativeItemProperty(X, Y, selfWidthIconWidth, selfWidthIconHeight, backgroundColorStr, titleColorStr, fontSize);//Icon属性

        X = 0;
        Y = (int)(selfHeight / 3.0f);
        int selfWidthTitleWidth = (int)(selfWidth / 5.0f);
        int selfWidthTitleHeight = (int)(selfHeight / 4.0f);
        fontSize = 17;
        config.titleProperty = new ATNativeItemProperty(X, Y, selfWidthTitleWidth, selfWidthTitleHeight, backgroundColorStr, titleColorStr, fontSize);//标题属性

        // The dislike button is a fixed 75-pixel square at the right screen edge with a fully
        // transparent background, and it reuses the title's font size of 17.
        X = Screen.width - 75;
        Y = 0;
        int selfWidthDisWidth = 75;
        int selfWidthDisHeight = 75;
        config.dislikeButtonProperty = new ATNativeItemProperty(X, Y, selfWidthDisWidth, selfWidthDisHeight, "#00000000", titleColorStr, fontSize, true);

        ATNativeAdView view = new ATNativeAdView(config);
        // The view is stored globally so that cleanView and the close-button callback pass this
        // same view to cleanAdView.
        ATManager.anyThinkNativeAdView = view;

        //native 父布局属性
        Dictionary<string, string> parentViewConfig = new Dictionary<string, string>();
        parentViewConfig.Add("AdaptiveHeight", "1");
        parentViewConfig.Add("Position", "Bottom");
        closeId = mPlacementId_native_all;

        Debug.Log("Developer renderAdToScene--->");
        ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, view);
        return true;
    }

    public AdPlatform get()
    {
        if (!isAdReady())
        {
            return AdPlatform.Null;
        }
        // Gets the ad network from the status JSON. If there is no adInfo key the result is
        // AdPlatform.Null; otherwise adInfo is wrapped in an ATCallbackInfo and its
        // network_firm_id is mapped by ATSDKManager.GetAdType.
        var result = ATNativeAd.Instance.checkAdStatus(mPlacementId_native_all);
        Debug.Log("Developer checkAdStatus native...." + result);
        JsonData status_json = JsonMapper.ToObject(result);
        if (!((IDictionary)status_json).Contains("adInfo"))
        {
            return AdPlatform.Null;
        }
        ATCallbackInfo a_cb = new ATCallbackInfo(status_json["adInfo"].ToString());

        Debug.Log("Developer checkAdStatus native....network_firm_id------" + a_cb.network_firm_id.ToString());
        return ATSDKManager.GetAdType(a_cb.network_firm_id);
    }
    public void cleanView()
    {
        Debug.Log("Developer cleanView native....");
        // Uses closeId, which may hold the id from the last load, show or video callback instead
        // of the current mPlacementId_native_all.
        ATNativeAd.Instance.cleanAdView(closeId, ATManager.anyThinkNativeAdView);
    }

    public bool isAdReady()
    {
        var r = ATNativeAd.Instance.hasAdReady(mPlacementId_native_all);
        Debug.Log("Developer isAdReady native....:" + r);
        return r;
    }

    #endregion

    private class ATNativeCallbackListener : ATNativeAdListener
    {
        public void onAdLoaded(string placementId)
        {
            Debug.Log("Developer onAdLoaded------:" + placementId);
            //超全tokinId 调用信息流片加载成功事件。
            ATSDKManager._adEvent.FeeLoadEvent(placementId);
        }

        public void onAdLoadFail(string placementId, string code, string message)
        {
            // Load failures are only logged. A new load starts only when loadNative runs again,
            // for example from showNative when no ad is ready.
            Debug.Log("Developer onAdLoadFail------:" + placementId + "--code:" + code + "--msg:" + message);
        }

        public void onAdImpressed(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onAdImpressed------:" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            //超级2.0联运打点,成功回调之后重新加载广告
            UnityDoDesSingle<ATSDKManager>.Get.nativeScenes.loadNative();
            //超全tokinId 调用信息流片展示事件。
            ATSDKManager._adEvent.FeeShowEvent(placementId, callbackInfo);
        }

        public void onAdClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onAdClicked------:" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            //超全tokinId 调用信息流片点击事件。
            ATSDKManager._adEvent.FeeClickEvent(placementId, callbackInfo);
        }

        public void onAdVideoStart(string placementId)
        {
            Debug.Log("Developer onAdVideoStart------:" + placementId);
            closeId = placementId;
        }

        public void onAdVideoEnd(string placementId)
        {
            Debug.Log("Developer onAdVideoEnd------:" + placementId);
        }

        public void onAdVideoProgress(string placementId, int progress)
        {
            Debug.Log("Developer onAdVideoProgress------:" + placementId);
            closeId = placementId;
        }

        public void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("Developer onAdCloseButtonClicked------:" + placementId + "->" + Json.Serialize(callbackInfo.toDictionary()));
            Debug.Log("Developer onAdCloseButtonClicked------: cleanView native....");
            // Cleans with mPlacementId_native_all, unlike cleanView, which uses closeId.
            ATNativeAd.Instance.cleanAdView(nativeScenes.mPlacementId_native_all, ATManager.anyThinkNativeAdView);
        }
    }
}
