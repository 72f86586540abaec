// Stand-in for AnyThinkAds.Demo.ATManager (the AnyThink/TopOn SDK demo's helper): the native ad
// view it keeps and its log helper.
using AnyThinkAds.Api;
using UnityEngine;

namespace AnyThinkAds.Demo
{
    public class ATManager
    {
        public static ATNativeAdView anyThinkNativeAdView;

        public static void printLogI(string msg)
        {
            Debug.Log(msg);
        }
    }
}
