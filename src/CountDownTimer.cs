using System;
using UnityEngine;

/// <summary>
/// 倒计时 (按游戏时间 Time.time 计算, 需要轮询)
/// </summary>
public class CountDownTimer
{
    private float duration;
    private bool autoCycle;
    private bool isRunning;
    private float elapsed;
    private float lastTime;

    public CountDownTimer(float duration, bool autoCycle = false, bool autoStart = true)
    {
        this.duration = duration;
        this.autoCycle = autoCycle;
        lastTime = Time.time;
        isRunning = autoStart;
    }

    private void UpdateTime()
    {
        if (isRunning)
        {
            elapsed += Time.time - lastTime;
        }
        lastTime = Time.time;
        if (elapsed >= duration)
        {
            // A cycling timer starts over; a single one stays at its end.
            elapsed = autoCycle && duration > 0 ? elapsed % duration : duration;
        }
    }

    /// <summary>
    /// 进度 0-1, 1 表示时间到
    /// </summary>
    public float GetPercent()
    {
        UpdateTime();
        return duration <= 0 ? 1 : Math.Min(1f, elapsed / duration);
    }

    /// <summary>
    /// 剩余时间
    /// </summary>
    public float GetTime()
    {
        UpdateTime();
        return duration - elapsed;
    }

    public void Pause()
    {
        UpdateTime();
        isRunning = false;
    }

    public void Continue()
    {
        UpdateTime();
        isRunning = true;
    }

    /// <summary>
    /// 重新开始计时
    /// </summary>
    public void Reset()
    {
        elapsed = 0;
        lastTime = Time.time;
    }
}
