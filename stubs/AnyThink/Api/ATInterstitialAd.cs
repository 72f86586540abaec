// Stand-in for AnyThinkAds.Api.ATInterstitialAd (AnyThink/TopOn ad SDK): a load makes the ad ready
// and calls onInterstitialAdLoad next frame; a show of a ready ad calls onInterstitialAdShow and
// then onInterstitialAdClose next frame, on the listener set at that time.
using System.Collections.Generic;
using AnyThinkAds.Common;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATInterstitialAd
    {
        private const string Format = "Interstitial";
        private static readonly ATInterstitialAd instance = new ATInterstitialAd();
        private ATInterstitialAdListener listener;

        public static ATInterstitialAd Instance => instance;

        public void setListener(ATInterstitialAdListener listener)
        {
            this.listener = listener;
        }

        public void loadInterstitialAd(string placementId, Dictionary<string, object> pairs)
        {
            ATStandIn.Load(Format, placementId,
                id => listener?.onInterstitialAdLoad(id),
                (id, code, message) => listener?.onInterstitialAdLoadFail(id, code, message));
        }

        public bool hasInterstitialAdReady(string placementId)
        {
            return ATStandIn.IsReady(Format, placementId);
        }

        public void showInterstitialAd(string placementId)
        {
            if (!ATStandIn.Take(Format, placementId))
            {
                Debug.Log("ATInterstitialAd.showInterstitialAd: no ad ready for " + placementId);
                ATStandIn.Later(() => listener?.onInterstitialAdFailedToShow(placementId));
                return;
            }
            ATCallbackInfo info = ATStandIn.ShowInfo(placementId);
            ATStandIn.Later(() =>
            {
                ATInterstitialAdListener shown = listener;
                if (shown == null) return;
                shown.onInterstitialAdShow(placementId, info);
                shown.onInterstitialAdClose(placementId, info);
            });
        }
    }
}
