// Stand-in for the Umeng analytics SDK's Unity API (Umeng.Analytics and Umeng.GA): every call is
// logged and kept, as one line, in the public static list Analytics.Events, so a test can see that
// the event reached the SDK.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        /// <summary>What reached the SDK, in order, e.g. "Event TaskWin" or "Event RewardedVideo CSJ".</summary>
        public static readonly List<string> Events = new List<string>();

        internal static void Record(string entry)
        {
            Events.Add(entry);
            Debug.Log("[Umeng] " + entry);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Record("StartWithAppKeyAndChannelId " + appKey + " " + channelId);
        }

        public static void Event(string eventId)
        {
            Record("Event " + eventId);
        }

        public static void Event(string eventId, string label)
        {
            Record("Event " + eventId + " " + label);
        }

        public static void onPause()
        {
            Record("onPause");
        }

        public static void onResume()
        {
            Record("onResume");
        }

        public static void onKillProcess()
        {
            Record("onKillProcess");
        }
    }

    public class GA : Analytics
    {
        public static void StartLevel(string level)
        {
            Record("StartLevel " + level);
        }

        public static void FinishLevel(string level)
        {
            Record("FinishLevel " + level);
        }

        public static void FailLevel(string level)
        {
            Record("FailLevel " + level);
        }
    }
}
