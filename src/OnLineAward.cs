/*
 * Tracks a timed online reward with a limited number of claims, persisted through JsonTool in
 * OnLineNumModel. Init works out the remaining seconds from the stored getTime. Refresh counts
 * down one second per call and reports when a claim is ready. Receive uses up a claim and sets the
 * next getTime. OnLineAwardView calls Init, then Refresh once a second, and Receive after the
 * player collects.
 */
using System;
using UnityEngine;

[System.Serializable]
public class OnLineNumModel
{
    public int currTime;
    /// <summary>
    /// Claims left; the default of 8 also marks the first claim, which has no wait.
    /// </summary>
    public int residueDegree = 8;
    public string getTime = "2020-11-18 11:13:36";

}
public class OnLineAward :UnityDoDesSingle<OnLineAward>
{
    private OnLineNumModel onLineNumModel;
    public bool IsAccomplish;
    public OnLineNumModel OnLineNumModel
    {
        get
        {
            if (onLineNumModel == null)
            {
                onLineNumModel =JsonTool.Read<OnLineNumModel>();
            }
            return onLineNumModel;
        }
        set
        {
            onLineNumModel = value;
            JsonTool.Save(OnLineNumModel);
        }
    }
    private int residueDegree
    {
        get { return OnLineNumModel.residueDegree; }
        set
        {
            OnLineNumModel.residueDegree = value;
            JsonTool.Save(OnLineNumModel);
        }
    }
    private int intervalTime
    {
        get
        {
            // The first claim waits 0 seconds; every later one waits 60 seconds.
            if (residueDegree== 8)
            {
                return 0;
            }
            return 60;
        }
    }
    /// <returns>当前时间点</returns>
    public float Init()
    {
        if (OnLineNumModel.currTime <= 0)
        {
            OnLineNumModel.currTime = intervalTime;
            IsAccomplish = false;
        }
        else
        {
           // If getTime has passed, the reward is ready now; otherwise currTime becomes the
           // seconds left until getTime, truncated to an int.
           if(Convert.ToDateTime(OnLineNumModel.getTime) < DateTime.Now)
           {
                IsAccomplish = true;
                onLineNumModel.currTime = 0;
           }
           else
           {
              Debug.Log(Convert.ToDateTime(OnLineNumModel.getTime));
                var dateDiff=Convert.ToDateTime(OnLineNumModel.getTime).Subtract(DateTime.Now);
                IsAccomplish = false;
                Debug.Log(dateDiff.TotalSeconds);
                onLineNumModel.currTime = (int)dateDiff.TotalSeconds;
           }
        }

        return OnLineNumModel.currTime;
    }

    public bool Refresh(out float time)
    {
        time = 0;
        if (IsAccomplish)
        {
            return IsAccomplish;
        }
        // Reaching zero marks the reward ready and reloads the interval for the next round. The
        // model is saved on every tick, and with no claims left this always reports false.
        OnLineNumModel.currTime--;
        if (OnLineNumModel.currTime <= 0)
        {
            OnLineNumModel.currTime = intervalTime;
            IsAccomplish = true;
        }
        time = OnLineNumModel.currTime;

        JsonTool.Save(OnLineNumModel);
        if (residueDegree <= 0)
        {
            return false;
        }
        return IsAccomplish;
    }
    /// <summary>
    /// 领取
    /// </summary>
    public void Receive()
    {
        if (IsAccomplish)
        {
            Init();
            if (residueDegree > 0)
            {
                // Decrementing before intervalTime is read matters: on the first claim
                // residueDegree goes from 8 to 7, so the next getTime is 60 seconds away rather
                // than 0. With no claims left, getTime is set to DateTime.MaxValue instead.
                residueDegree--;
                onLineNumModel.getTime = DateTime.Now.AddSeconds(intervalTime).ToString();
                Debug.Log("保存的结束事件"+onLineNumModel.getTime);
                JsonTool.Save(onLineNumModel);
            }
            else
            {
                onLineNumModel.getTime = DateTime.MaxValue.ToString();
                JsonTool.Save(onLineNumModel);
            }
        }
    }

    public int GetresidueDegree()
    {
        return residueDegree;
    }
}
