/*
 * A pop-up that leaves the home ad state and shows a feed ad while it is open. On hiding it
 * removes the feed ad and shows the home interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinuousClickData : BaseUIData
{
    public  int planeenum;

}

public class ContinuousClickPanel : BaseUI
{
    public Button hide_button;

    public Transform maxGo;
    public Transform defGo;

    public override string UIPrefabName  { get; }

    public override string UIDescribe  { get; }

    

    public override void Init()
    {
       
        hide_button.onClick.AddListener(() =>
        {
            UnityDoDesSingle<UIManager>.Get.HideUI<ContinuousClickPanel>();          
        });

    }

    public override void Open(BaseUIData data = null)
    {
        base.Open(data);

        UnityDoDesSingle<AdManager>.Get.SetOnHome(false);
        

        // Any non-null data shows the maxGo variant, and opening with no data shows defGo, so
        // exactly one of the two is visible.
        maxGo.gameObject.SetActive(data != null);
        defGo.gameObject.SetActive(data == null);

        UnityDoDesSingle<AdManager>.Get.ShowFeedAd(2);
    }


    public override void Hide()
    {
        base.Hide();
        UnityDoDesSingle<AdManager>.Get.DisFeedAd();
        UnityDoDesSingle<AdManager>.Get.ShowHomeInterstitialAd();
    }


}
