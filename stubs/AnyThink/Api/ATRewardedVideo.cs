// Stand-in for AnyThinkAds.Api.ATRewardedVideo (AnyThink/TopOn ad SDK): a load makes the ad ready
// and calls onRewardedVideoAdLoaded next frame; a show of a ready ad calls, next frame and in the
// SDK's order, onRewardedVideoAdPlayStart, onReward, onRewardedVideoAdPlayEnd and
// onRewardedVideoAdPlayClosed(placement, true, info) on the listener set at that time.
using System.Collections.Generic;
using AnyThinkAds.Common;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATRewardedVideo
    {
        private const string Format = "RewardedVideo";
        private static readonly ATRewardedVideo instance = new ATRewardedVideo();
        private ATRewardedVideoListener listener;

        public static ATRewardedVideo Instance => instance;

        public void setListener(ATRewardedVideoListener listener)
        {
            this.listener = listener;
        }

        public void loadVideoAd(string placementId, Dictionary<string, string> pairs)
        {
            ATStandIn.Load(Format, placementId,
                id => listener?.onRewardedVideoAdLoaded(id),
                (id, code, message) => listener?.onRewardedVideoAdLoadFail(id, code, message));
        }

        public bool hasAdReady(string placementId)
        {
            return ATStandIn.IsReady(Format, placementId);
        }

        public string checkAdStatus(string placementId)
        {
            return ATStandIn.Status(Format, placementId);
        }

        public void showAd(string placementId)
        {
            if (!ATStandIn.Take(Format, placementId))
            {
                Debug.Log("ATRewardedVideo.showAd: no ad ready for " + placementId);
                ATStandIn.Later(() => listener?.onRewardedVideoAdPlayFail(placementId, "-1", "no ad ready"));
                return;
            }
            ATCallbackInfo info = ATStandIn.ShowInfo(placementId);
            ATStandIn.Later(() =>
            {
                ATRewardedVideoListener shown = listener;
                if (shown == null) return;
                shown.onRewardedVideoAdPlayStart(placementId, info);
                shown.onReward(placementId, info);
                shown.onRewardedVideoAdPlayEnd(placementId, info);
                shown.onRewardedVideoAdPlayClosed(placementId, true, info);
            });
        }
    }
}
