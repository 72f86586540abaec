// Stand-in for AnyThinkAds.Api.ATBannerAd (AnyThink/TopOn ad SDK): a load makes the banner ready
// and calls onAdLoad next frame; showing a ready banner at a rect calls onAdImpress next frame.
// Nothing is drawn; hide, re-show and clean only log.
using System.Collections.Generic;
using AnyThinkAds.Common;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATBannerAd
    {
        private const string Format = "Banner";
        private static readonly ATBannerAd instance = new ATBannerAd();
        private ATBannerAdListener listener;

        public static ATBannerAd Instance => instance;

        public void setListener(ATBannerAdListener listener)
        {
            this.listener = listener;
        }

        public void loadBannerAd(string placementId, Dictionary<string, object> pairs)
        {
            ATStandIn.Load(Format, placementId,
                id => listener?.onAdLoad(id),
                (id, code, message) => listener?.onAdLoadFail(id, code, message));
        }

        public string checkAdStatus(string placementId)
        {
            return ATStandIn.Status(Format, placementId);
        }

        public void showBannerAd(string placementId, ATRect rect)
        {
            if (!ATStandIn.Take(Format, placementId))
            {
                Debug.Log("ATBannerAd.showBannerAd: no banner ready for " + placementId);
                return;
            }
            ATCallbackInfo info = ATStandIn.ShowInfo(placementId);
            ATStandIn.Later(() => listener?.onAdImpress(placementId, info));
        }

        /// <summary>Shows again a banner that was hidden.</summary>
        public void showBannerAd(string placementId)
        {
            Debug.Log("ATBannerAd.showBannerAd (re-show) " + placementId);
        }

        public void hideBannerAd(string placementId)
        {
            Debug.Log("ATBannerAd.hideBannerAd " + placementId);
        }

        public void cleanBannerAd(string placementId)
        {
            Debug.Log("ATBannerAd.cleanBannerAd " + placementId);
        }
    }
}
