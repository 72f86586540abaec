using UnityEngine;
/// <summary>
/// 音频配置
/// </summary>
public class AudioClipConfig
{
    /// <summary>
    /// 背景音乐
    /// </summary>
    public static AudioClip BgClip { get => Resources.Load<AudioClip>("AudioClip/果汁爱消消音效/背景音乐1"); }
    /// <summary>
    /// 胜利音乐
    /// </summary>
    public static AudioClip WinClip { get => Resources.Load<AudioClip>("AudioClip/果汁爱消消音效/通关"); }
    /// <summary>
    /// 一杯完成音乐
    /// </summary>
    public static AudioClip CupMaxClip { get => Resources.Load<AudioClip>("AudioClip/果汁爱消消音效/单个管成功"); }
    /// <summary>
    /// 倒出果汁音乐
    /// </summary>
    public static AudioClip CupDaoClip { get => Resources.Load<AudioClip>("AudioClip/果汁爱消消音效/倒水"); }
}
