// Stand-in for AnyThinkAds.Api.ATSDKAPI (AnyThink/TopOn ad SDK): SDK start-up calls, which only log.
// StandInEcpm and StandInNetworkFirmId are the stand-in's own settings (no SDK counterpart): the
// price and network that every ad's callback info and status report, read when they are made.
using UnityEngine;

namespace AnyThinkAds.Api
{
    public class ATSDKAPI
    {
        /// <summary>adsource_price of every ad (the ecpm); tests may change it.</summary>
        public static double StandInEcpm = 30.0;

        /// <summary>network_firm_id of every ad (15 = Pangle/CSJ); tests may change it.</summary>
        public static int StandInNetworkFirmId = 15;

        public static void initSDK(string appId, string appKey)
        {
            Debug.Log("ATSDKAPI.initSDK appId=" + appId);
        }

        public static void setChannel(string channel)
        {
            Debug.Log("ATSDKAPI.setChannel " + channel);
        }

        public static void setLogDebug(bool isDebug)
        {
            Debug.Log("ATSDKAPI.setLogDebug " + isDebug);
        }
    }
}
