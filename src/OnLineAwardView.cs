/*
 * Presents the online reward button with a countdown text, a remaining-claims text and a red dot
 * on HomeMainPlane. When allowed, a click shows a reward ad and then an AwardPanel; its collect
 * action calls OnLineAward.Receive and restarts the display through InitRefresh. The CountDown
 * coroutine polls OnLineAward.Refresh once a second. It switches the button between enabled with
 * "可领取" and disabled with an m:ss countdown. InitRefresh is also registered on GameDataManager, so
 * other code can restart this display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OnLineAwardView :MonoBehaviour
{

    private Text countDownTime_text;
    private Text residueNum_text;
    private Button get_But;
    private Coroutine downCor;

    private HomeMainPlane mainPlane;
    private void Start()
    {
        UnityDoDesSingle<GameDataManager>.Get.OnlineRefView= InitRefresh;
        countDownTime_text = transform.Find("countDownTime_text").GetComponent<Text>();
        residueNum_text = transform.Find("residueNum_text").GetComponent<Text>();
        // The button is on this object itself, while the two texts are named children.
        get_But = GetComponent<Button>();
        get_But.onClick.AddListener(() =>
        {
            // No ad is shown while a level settlement is pending or when no claims remain.
            if (GameManager.Ins.IsSettlement)
            {
                Tooltip.ShowTooltip("请等待结算本关");
                return;
            }
            if (UnityDoDesSingle<OnLineAward>.Get.GetresidueDegree()>0)
            {

                UnityDoDesSingle<StatisticsManager>.Get.SetEventId(StatisticsConfig.EventId.HBOnlineVideo);
                UnityDoDesSingle<AdManager>.Get.ShowRewardAd((hbNum, fakeAward) =>
                {
                    // More than five claims left picks the max award range; otherwise the min
                    // range is used.
                    if (UnityDoDesSingle<OnLineAward>.Get.GetresidueDegree() >5)
                    {
                        GameManager.OnLineMaxMoneyAward.Range();
                    }
                    else
                    {
                        GameManager.OnLineMinMoneyAward.Range();
                    }
                    UnityDoDesSingle<UIManager>.Get.OpenUI<AwardPanel>(new AwardPanelData()
                    {
                        hbMoney = (int)hbNum,
                        Gold = fakeAward,
                        getEnmu= GetEnmu.Direct,
                        GetAction = (hb,fakehb)=>
                        {
                          
                            // Receive uses up the claim and sets the next wait; InitRefresh then
                            // restarts the countdown from the new getTime.
                            UnityDoDesSingle<OnLineAward>.Get.Receive();
                            InitRefresh(); 
                            
                            if (mainPlane==null)
                            {
                                mainPlane= UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>();
                            }
                            mainPlane.hongdian4.SetActive(false);
                        }
                    });
                  
                }, true);   
            }
        });
        InitRefresh();
    }

    private IEnumerator CountDown()
    {
        
        while (true)
        {
            // With no claims left, the red dot is hidden and the coroutine ends for good.
            if (UnityDoDesSingle<OnLineAward>.Get.GetresidueDegree() <= 0)
            {
               
                if (mainPlane == null)
                {
                    mainPlane = UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>();
                }
                mainPlane.hongdian4.SetActive(false);
                yield break;
            }
            float diff;
            if (UnityDoDesSingle<OnLineAward>.Get.Refresh(out diff))
            {
                get_But.interactable = true;
                countDownTime_text.text = "可领取";
                if (mainPlane == null)
                {
                    mainPlane = UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>();
                }
                mainPlane.hongdian4.SetActive(true);
            }
            else
            {
                get_But.interactable = false;
                countDownTime_text.text = TimeConversion(diff);
                if (mainPlane == null)
                {
                    mainPlane = UnityDoDesSingle<UIManager>.Get.GetPanel<HomeMainPlane>();
                }
                mainPlane.hongdian4.SetActive(false);
                residueNum_text.text =string.Format("今日剩余次数:{0}次", UnityDoDesSingle<OnLineAward>.Get.GetresidueDegree());
            }
            yield return new WaitForSeconds(1);
        }
       
    }
    
    private string TimeConversion(float num)
    {
        // Minutes and zero-padded seconds, so 125 becomes "2:05".
        return string.Format("{0}:{1}", (int)(num / 60), ((int)num % 60).ToString("00"));
    }

    private void InitRefresh()
    {
        if (UnityDoDesSingle<OnLineAward>.Get.GetresidueDegree() <= 0)
        {
            countDownTime_text.text = "今日已领取完毕";
            get_But.interactable = false;
        }
        else
        {
            residueNum_text.text =string.Format("今日剩余次数:{0}次", UnityDoDesSingle<OnLineAward>.Get.GetresidueDegree());
            // Init returns the seconds left, which fills the countdown text before the first tick.
            countDownTime_text.text = TimeConversion(UnityDoDesSingle<OnLineAward>.Get.Init());
            get_But.interactable = false;
        }
        // Stopping the old coroutine keeps a single countdown running; two would each call Refresh
        // and count two seconds per second.
        if (downCor!=null)
        {
            StopCoroutine(downCor);
            downCor = null;
        }
        downCor = StartCoroutine(CountDown());
    }
}
