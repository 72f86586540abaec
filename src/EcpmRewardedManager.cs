/*
 * Chooses which rewarded-video source to show by ranking entries on their ecpm. InitAllPlatform
 * must run first. It builds the list, which here holds only the AT entry with a starting ecpm of
 * 1, raised to the SDK value when a video is ready. ShowEcpmRewarded then tries entries from the
 * highest ecpm down.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class EcpmRewardedManager : UnityDoDesSingle<EcpmRewardedManager>
{
    RewardEcpm AtEcpm;//AT高
    RewardEcpm KvEcpm;//KV高
    RewardEcpm OnewayEcpm;//ONEWAY高
    List<RewardEcpm> rewardEcpms;
    /// <summary>
    /// 设置AT高Ecpm
    /// </summary>
    public void SetAtEcpm(double cpm)
    {
        Debug.Log("Ecpm---设置cpm" + cpm);
        AtEcpm.ecpm = cpm;
    }


    public void InitAllPlatform()
    {
        AtEcpm = new RewardEcpm(ATSDKManager.Get.ShowRewardVideoAd, ATSDKManager.Get.vidoeScenes.loadVideo, 1, "AT");
        rewardEcpms = new List<RewardEcpm>() { AtEcpm};

        if (ATSDKManager.Get.vidoeScenes.isReady())
            SetAtEcpm(ATSDKManager.Get.GetEcpm());
        RefreshEcpm();
    }
    /// <summary>
    /// 播放Ecpm判断视频
    /// </summary>
    public bool ShowEcpmRewarded()
    {
        rewardEcpms.Sort((a, b) =>
        {
            // Negating CompareTo sorts the highest ecpm first.
            return -(a.ecpm.CompareTo(b.ecpm));
        });
        for (int i = 0; i < rewardEcpms.Count; i++)
        {
            Debug.Log("Ecpm---" + rewardEcpms[i].name + "-" + rewardEcpms[i].ecpm);
            if (rewardEcpms[i].name == "KV" && GameDataManager.Get.GameDataModel.ykyRewardNum >= GameDataManager.Get.ykyRewardMaxNum)
            {
                Debug.Log("Klevin--今日可以展示的激励视频已到上限");
            }
            else
            {
                // When show fails, that source is asked to load and the next entry is tried. A
                // result of false means no entry showed a video.
                if (rewardEcpms[i].show())
                {
                    Debug.Log(rewardEcpms[i]);
                    return true;
                }

                rewardEcpms[i].load();
            }
        }
        return false;
    }

    public void RefreshEcpm()
    {
    }

    private void fr(string data)
    {
        JsonData jd = JsonMapper.ToObject(data);
        // Only a reply whose message is "ok" and whose data holds klevinCpm updates the KV entry's
        // ecpm.
        if (jd["message"].ToString() == "ok")
        {
            JsonData jdata = jd["data"];
            if (jdata["klevinCpm"] != null)
            {
                KvEcpm.ecpm = int.Parse(jdata["klevinCpm"].ToString());
            }
        }
    }

    /// <summary>
    /// Ecpm管理中的视频排序节点
    /// </summary>
    class RewardEcpm
    {
        /// <summary>
        /// show returns whether a video was shown, and load requests a new one.
        /// </summary>
        public Func<bool> show;
        public Action load;
        public double ecpm;
        public string name;
        public RewardEcpm(Func<bool> show, Action load, double ecpm,string name)
        {
            this.show = show;
            this.load = load;
            this.ecpm = ecpm;
            this.name = name;
        }
    }
}
