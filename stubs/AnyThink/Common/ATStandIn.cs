// Stand-in for the AnyThink (TopOn) ad SDK's native side (AnyThinkAds.Common is the SDK's bridge
// namespace): what the phone's SDK would do behind ATRewardedVideo, ATInterstitialAd, ATNativeAd and
// ATBannerAd. Loads always succeed (an empty placement id fails); the results, and the callbacks a
// show produces, arrive on the next frame through a hidden "[AnyThinkSDK]" runner object, as the
// real SDK calls back later from its own thread. The ready state lives on that object, so
// Engine.Reset (which destroys every object) starts the SDK afresh.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AnyThinkAds.Api;
using UnityEngine;

namespace AnyThinkAds.Common
{
    internal sealed class ATStandIn : MonoBehaviour
    {
        private static ATStandIn instance;
        private readonly HashSet<string> ready = new HashSet<string>();
        private readonly HashSet<string> loading = new HashSet<string>();
        private readonly List<Action> later = new List<Action>();
        private int shows;

        private static ATStandIn Get()
        {
            if (instance == null)
            {
                var go = new GameObject("[AnyThinkSDK]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ATStandIn>();
            }
            return instance;
        }

        /// <summary>Runs the action on the next frame.</summary>
        internal static void Later(Action action)
        {
            Get().later.Add(action);
        }

        /// <summary>Starts a load (one at a time per placement); next frame the ad is ready and loaded runs, or failed runs for an empty id.</summary>
        internal static void Load(string format, string placementId, Action<string> loaded, Action<string, string, string> failed)
        {
            ATStandIn sdk = Get();
            string key = format + "|" + placementId;
            if (!sdk.loading.Add(key)) return;
            sdk.later.Add(() =>
            {
                sdk.loading.Remove(key);
                if (string.IsNullOrEmpty(placementId))
                {
                    failed(placementId, "-1", "placement id is empty");
                    return;
                }
                sdk.ready.Add(key);
                loaded(placementId);
            });
        }

        internal static bool IsReady(string format, string placementId)
        {
            return Get().ready.Contains(format + "|" + placementId);
        }

        /// <summary>Takes the cached ad for a show: true when there was one.</summary>
        internal static bool Take(string format, string placementId)
        {
            return Get().ready.Remove(format + "|" + placementId);
        }

        /// <summary>{"isLoading":..,"isReady":..,"adInfo":"<callback info JSON>"} (adInfo only when ready).</summary>
        internal static string Status(string format, string placementId)
        {
            ATStandIn sdk = Get();
            string key = format + "|" + placementId;
            var status = new JObject
            {
                ["isLoading"] = sdk.loading.Contains(key),
                ["isReady"] = sdk.ready.Contains(key)
            };
            if (sdk.ready.Contains(key)) status["adInfo"] = InfoJson(placementId, "");
            return status.ToString(Formatting.None);
        }

        /// <summary>The callback info of one show of the placement (a new show id each time).</summary>
        internal static ATCallbackInfo ShowInfo(string placementId)
        {
            ATStandIn sdk = Get();
            sdk.shows++;
            return new ATCallbackInfo(InfoJson(placementId, "standin-show-" + sdk.shows));
        }

        private static string InfoJson(string placementId, string showId)
        {
            return new JObject
            {
                ["id"] = showId,
                ["adunit_id"] = placementId,
                ["network_firm_id"] = ATSDKAPI.StandInNetworkFirmId,
                ["network_placement_id"] = "standin_" + placementId,
                ["adsource_price"] = ATSDKAPI.StandInEcpm
            }.ToString(Formatting.None);
        }

        private void Update()
        {
            Action[] batch = later.ToArray();
            later.Clear();
            foreach (Action action in batch)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
