/*
 * Plays looping background music and one-shot sounds through AudioSource components added to this
 * singleton's own GameObject. A PlayerPrefs int under "AudioManagerOn_Off" (default 1, meaning on)
 * gates playback: PlayBg, PauseBg and PlaySound read it, and SetAudioOn_Off writes it and pauses
 * or resumes the music. One-shot sources come from a pool and go back to it through a coroutine
 * once their clip has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单例
/// </summary>
public class AudioManager : UnityDoDesSingle<AudioManager>
{

    /// <summary>
    /// 背景音乐播放资源
    /// </summary>
    AudioSource BgAudio;



    /// <summary>
    /// 背景音乐播放
    /// </summary>
    /// <param name="bgname">音乐名称</param>
    public void PlayBg(string bgname)
    {
        PlayBg(Resources.Load<AudioClip>("Audio/" + bgname));
    }

    public void PlayBg(AudioClip bgClip)
    {
        // The clip, loop and playOnAwake settings are applied only when the source is first
        // created, so later calls replay that same source.
        if (null == BgAudio)
        {
            BgAudio = this.gameObject.AddComponent<AudioSource>();
            BgAudio.clip = bgClip;
            BgAudio.loop = true;
            BgAudio.playOnAwake = true;
        }
        BgAudio.Play();

        // Music still starts and is then paused, so a later SetAudioOn_Off(true) can resume it
        // with Play.
        if (PlayerPrefs.GetInt("AudioManagerOn_Off", 1) != 1) //音效关闭
        {
            BgAudio.Pause();
        }
    }



    public void PauseBg() //暂停播放
    {
        if (PlayerPrefs.GetInt("AudioManagerOn_Off", 1) != 1) //音效关闭
        {
            return;
        }
        if (BgAudio != null)
        {
            BgAudio.Pause();
        }
    }

    public void SetBgVolume(float volume)
    {
        if (BgAudio != null)
        {
            BgAudio.volume = volume;
        }
    }


    /// <summary>
    /// With sound switched off, the method returns before taking a source from the pool.
    /// </summary>
    public void PlaySound(AudioClip clip, float delaytime = 0f)
    {
        if (PlayerPrefs.GetInt("AudioManagerOn_Off", 1) != 1) //音效关闭
        {
            return;
        }
        var audio = GetUsableSource();
        audio.clip = clip;
        audio.spatialBlend = 0.4f;
        audio.volume = 1;
        audio.PlayDelayed(delaytime);
        audio.loop = false;
        audio.maxDistance = 0;
        // The source goes back to the pool once the delay and the clip's length in seconds have passed.
        StartCoroutine(Recycle(audio, delaytime + clip.length));

    }

    public void PlaySound(string path,float delaytime=0f)
    {
        AudioClip clip = Resources.Load<AudioClip>("Audio/" + path);
        PlaySound(clip, delaytime);
    }

    public void SetAudioOn_Off(bool or)
    {

        PlayerPrefs.SetInt("AudioManagerOn_Off", or ? 1 : 0);
        if (BgAudio != null)
        {
            if (or) BgAudio.Play();
            else BgAudio.Pause();
        }
    }

    public bool GetAudioOn_Off()
    {
        return PlayerPrefs.GetInt("AudioManagerOn_Off", 1) == 1;
    }

    List<AudioSource> usableSource = new List<AudioSource>();
    IEnumerator Recycle(AudioSource clip, float time)
    {
        yield return new WaitForSeconds(time);
        clip.Stop();
        usableSource.Add(clip);
    }


    /// <summary>
    /// Reuses the first pooled source; an empty pool adds a new component, so the pool grows only
    /// through Recycle.
    /// </summary>
    AudioSource GetUsableSource()
    {
        AudioSource temp;
        if (usableSource.Count <= 0)
            temp = this.gameObject.AddComponent<AudioSource>();
        else
        {
            temp = usableSource[0];
            usableSource.Remove(temp);
        }
        return temp;
    }
}
