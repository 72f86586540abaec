using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CountDownBut: MonoBehaviour
{
    

    public float intervalTime;
    public Action ClickAction;
    
     
    public Text downTime_tete;
    /// <summary>
    /// DateTime.MinValue means no countdown is running.
    /// </summary>
    DateTime targetTime = DateTime.MinValue;



    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Click);
    }




    
    void Click()
    {
        // Clicks during a countdown are ignored, whatever the interactable state.
        if (targetTime==DateTime.MinValue)
        {
            ClickAction?.Invoke();
        }

    }

    /// <summary>
    /// 开始倒计时 要在点击成功后在调用此
    /// </summary>
    public void StartDown()
    {
        
        GetComponent<Button>().interactable = false;
        downTime_tete.gameObject.SetActive(true);
        // Ends intervalTime seconds from now by the device clock.
        targetTime = DateTime.Now.AddSeconds(intervalTime);
    }




    void Update()
    {
        if (targetTime!=DateTime.MinValue)
        {
            var a =  (float)targetTime.Subtract(DateTime.Now).TotalSeconds;
            downTime_tete.text = Tool.TimeConversion(a)??"";
            // The remaining time is shown before the end check, and a value of 0 or less ends the
            // countdown.
            if (a<=0)
            {
                //倒计时结束
                GetComponent<Button>().interactable = true;
                downTime_tete.gameObject.SetActive(false);
                targetTime = DateTime.MinValue;
                return;
            }
        }
        else
        {
            // With no countdown, the button is re-enabled every frame, so disabling it elsewhere
            // does not last.
            downTime_tete.gameObject.SetActive(false);
            GetComponent<Button>().interactable = true;
        }
    }
}
