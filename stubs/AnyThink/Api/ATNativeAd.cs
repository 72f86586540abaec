// Stand-in for AnyThinkAds.Api.ATNativeAd (AnyThink/TopOn ad SDK): a load makes the ad ready and
// calls onAdLoaded next frame; rendering a ready ad to the scene calls onAdImpressed next frame.
// Nothing is drawn; cleaning a view only logs.
using System.Collections.Generic;
using AnyThinkAds.Common;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATNativeAd
    {
        private const string Format = "Native";
        private static readonly ATNativeAd instance = new ATNativeAd();
        private ATNativeAdListener listener;

        public static ATNativeAd Instance => instance;

        public void setListener(ATNativeAdListener listener)
        {
            this.listener = listener;
        }

        public void loadNativeAd(string placementId, Dictionary<string, object> pairs)
        {
            ATStandIn.Load(Format, placementId,
                id => listener?.onAdLoaded(id),
                (id, code, message) => listener?.onAdLoadFail(id, code, message));
        }

        public bool hasAdReady(string placementId)
        {
            return ATStandIn.IsReady(Format, placementId);
        }

        public string checkAdStatus(string placementId)
        {
            return ATStandIn.Status(Format, placementId);
        }

        public void renderAdToScene(string placementId, ATNativeAdView anyThinkNativeAdView)
        {
            if (!ATStandIn.Take(Format, placementId))
            {
                Debug.Log("ATNativeAd.renderAdToScene: no ad ready for " + placementId);
                return;
            }
            ATCallbackInfo info = ATStandIn.ShowInfo(placementId);
            ATStandIn.Later(() => listener?.onAdImpressed(placementId, info));
        }

        public void cleanAdView(string placementId, ATNativeAdView anyThinkNativeAdView)
        {
            Debug.Log("ATNativeAd.cleanAdView " + placementId);
        }
    }
}
