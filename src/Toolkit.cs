using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

/// <summary>
/// 工具包
/// </summary>

public static class Toolkit 
{
    /// <summary>
    /// 数字滚动效果(向上取整)
    /// </summary>
    public static Tweener NumWalkCeil(float num, float end, float time, Slider slider=null, Action<float> OnRun = null)
    {
        var index = DOTween.To(delegate (float value)
        {
            float v = Mathf.Ceil(value);
            OnRun?.Invoke(v);

            if (slider != null) slider.value = v;
        }, num, end, time);
        num = end;
        return index;
    }
    /// <summary>
    /// 数字滚动效果(向下取整)
    /// </summary>
    public static Tweener NumWalkFloor(float num, float end, float time, Slider slider=null, Action<float> OnRun = null)
    {
        var index = DOTween.To(delegate (float value)
        {
            float v = Mathf.Floor(value);
            OnRun?.Invoke(v);
            if(slider !=null) slider.value=v;
        }, num, end, time);
        num = end;
        return index;
    }
    /// <summary>
    /// 获取当前活跃安卓Acitvty
    /// </summary>
    public static AndroidJavaObject GetUnityActive()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        return jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// 给一个空的倍数算法用数组添加权重
    /// </summary>
    public static int[] AddWater(this int[] t, int num)
    {
        for (int i = t.Length - 1; i >= 0; i--)
        {
            if (t[i] == 0)
            {
                t[i] = num;
                return t;
            }
        }
        return t;
    }
}
