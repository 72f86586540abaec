/*
 * UI screen whose back button hides it through UIManager. Opening it turns off AdManager's home
 * flag and requests an interstitial. Hiding it stops any delayed interstitial, closes the banner
 * and shows the home interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinginCanvas : BaseUI
{
    public Button back;
    public override string UIPrefabName => "SinginCanvas";
    public override string UIDescribe => "签到界面";

    public override void Init()
    {
        base.Init();
        back.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<SinginCanvas>();
        });
    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);
        UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd(false, false, true);
        UnityDoDesSingle<AdManager>.Get.SetOnHome(false);
    }

    public override void Hide()
    {
        base.Hide();
        UnityDoDesSingle<AdManager>.Get.StopInterstitialAdDelayedCoroutine();
        UnityDoDesSingle<AdManager>.Get.CloseBanner();
        UnityDoDesSingle<AdManager>.Get.ShowHomeInterstitialAd();
    }
}
