/*
 * Java callback proxy implementing com.sntech.ads.callback.RiskUserCallback. When Java reports a
 * risk user it activates the given GameObject; otherwise it runs the given action.
 */
using System;
using UnityEngine;

public class riskCallback : AndroidJavaProxy
{
    GameObject yichang;
    Action action;
    public riskCallback(GameObject yichang,Action action) : base("com.sntech.ads.callback.RiskUserCallback")
    {
        this.yichang=yichang;
        this.action = action;
    }


    /// <summary>
    /// Java finds this method by name, so renaming it breaks the callback. A null action is
    /// skipped, but a null GameObject throws on a true result.
    /// </summary>
    void callback(bool var1){
        UnityEngine.Debug.Log("是否是作弊的" + var1.ToString());
        if(var1 ==true){
            //风险
            yichang.SetActive(true);
        } else {
            action?.Invoke();
        }
    }
}
