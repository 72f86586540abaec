/*
 * A red-packet offer dialog. Open shows an interstitial, picks the main sprite from
 * HbNewAwardPaneEnum and binds the main button to a reward ad. The ad's callback hides the panel,
 * adds the ad's hb and gold, runs GetAction and opens AwardPanel to confirm. The back button, and
 * for Surprise a tooltip button sharing its event, hide the panel and run BackAction. On KUAISHOU,
 * presses are refused until FeeIntervalPanel.KuaishouDel passes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HbNewAwardPanelData : BaseUIData
{

    public HbNewAwardPaneEnum HbNewAwardPaneEnum;

    public Action GetAction;

    public Action BackAction;

}

public class HbNewAwardPanel : BaseUI
{
    public Sprite[] main_sprites;

    public Sprite[] bubbleTooltiSprites;

    public Image main_image;

    public GameObject tooltop_go;

    public GameObject moren_go;

    public Button back_button;

    Coroutine downtime;

  
    bool IsKUAISHOU = false;

    public override string UIPrefabName  { get; }

    public override string UIDescribe  { get; }



    public override void Open(BaseUIData data = null)
    {
        base.Open(data);



        HbNewAwardPanelData mydata = data as HbNewAwardPanelData;

     

        UnityDoDesSingle<AdManager>.Get.SetOnHome(false);
        UnityDoDesSingle<AdManager>.Get.ShowInterstitialAd(true,false,true) ;



    


        // Reset on every open. Only on KUAISHOU is it set, and DelayedUtility clears it after
        // FeeIntervalPanel.KuaishouDel.
        IsKUAISHOU = false;
        if (UnityDoDesSingle<AdManager>.Get.GetFeePlatform() == AdPlatform.KUAISHOU)
        {
            IsKUAISHOU = true;

            UnityDoDesSingle<DelayedUtility>.Get.DelayedFunc(() =>
            {
                IsKUAISHOU = false;

            }, FeeIntervalPanel.KuaishouDel);
        }


        back_button.onClick.RemoveAllListeners();
        back_button.onClick.AddListener(()=> {

            if (IsKUAISHOU)
            {
                Tooltip.ShowTooltip("当前操作过于频繁， 请稍后后再试。");
                return;
            }

            UnityDoDesSingle<UIManager>.Get.HideUI<HbNewAwardPanel>();

            mydata.BackAction?.Invoke();
        });

  
        // Assigns the same UnityEvent object, so the tooltip button fires the back handler bound
        // just above, and later rebinding of back_button changes it too.
        tooltop_go.GetComponent<Button>().onClick = back_button.onClick;


        moren_go.gameObject.SetActive(false);
        // The bubble tip appears only for the Bubble kind once BubbleHbItem.GetBubbleHbNum reaches
        // 10, using a random sprite from bubbleTooltiSprites.
        if (BubbleHbItem.GetBubbleHbNum >= 10 && mydata.HbNewAwardPaneEnum == HbNewAwardPaneEnum.Bubble)
        {
            moren_go.gameObject.SetActive(true);
            moren_go.GetComponent<Image>().sprite = bubbleTooltiSprites[UnityEngine.Random.Range(0, bubbleTooltiSprites.Length)];
            moren_go.GetComponent<Image>().SetNativeSize();
        }

        tooltop_go.gameObject.SetActive(mydata.HbNewAwardPaneEnum == HbNewAwardPaneEnum.Surprise);

        // For every kind except Normal, the back button is hidden and then shown after 1.5
        // seconds. Normal never shows it, and its tooltip is hidden too.
        back_button.gameObject.SetActive(mydata.HbNewAwardPaneEnum != HbNewAwardPaneEnum.Normal);
        if (mydata.HbNewAwardPaneEnum!=HbNewAwardPaneEnum.Normal)
        {
            back_button.gameObject.SetActive(false);

            UnityDoDesSingle<DelayedUtility>.Get.DelayedFunc(()=> 
            {
                back_button.gameObject.SetActive(true);
            
            }, 1.5f);

        }

        // The enum's integer value indexes main_sprites, so the array order must follow the enum.
        main_image.sprite = main_sprites[(int)mydata.HbNewAwardPaneEnum];
        main_image.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
      
        main_image.GetComponentInChildren<Button>().onClick.AddListener(()=> 
        {

            if (IsKUAISHOU)
            {
                Tooltip.ShowTooltip("当前操作过于频繁， 请稍后后再试。");
                return;
            }

            // Stops the AdManager's delayed interstitial coroutine before playing the reward ad.
            UnityDoDesSingle<AdManager>.Get.StopInterstitialAdDelayedCoroutine();
            UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hb,fakeAward) =>
            {
                UnityDoDesSingle<UIManager>.Get.HideUI<HbNewAwardPanel>();
    
                // The amount credited is the hb the ad callback returns; this panel's data carries
                // no amount.
                UnityDoDesSingle<GameDataManager>.Get.AddHb((int)hb, true);
                UnityDoDesSingle<GameDataManager>.Get.AddGlod(fakeAward);

                mydata.GetAction?.Invoke();

                UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                {

                    getEnmu = GetEnmu.Confirm,
                    hbMoney = (int)hb,
                    Gold = fakeAward,
                    isOpenTian=true,
                    isUp=true,
                  



                });

            }, true, "def");

        });

    }


    public override void Hide()
    {
        base.Hide();

        if (downtime != null)
        {
            StopCoroutine(downtime);
        }

        UnityDoDesSingle<AdManager>.Get.StopInterstitialAdDelayedCoroutine();
        UnityDoDesSingle<AdManager>.Get.DisFeedAd();
    }


}
