// Stand-in for com.solrezo.x1.x1Tool (the X1 / SNMediation anti-cheat and reporting SDK, Java side):
// logs ("[X1] ...") and keeps the reports it is sent and answers the risk-user check from Android.DeviceProfile.Current.
using System.Collections.Generic;
using Android;
using com.unity3d.player;
using UnityEngine;

namespace com.solrezo.x1
{
    public static class x1Tool
    {
        /// <summary>Every report sent, as "METHOD arg1,arg2,...".</summary>
        public static List<string> Reports = new List<string>();

        private static void Report(string entry)
        {
            Reports.Add(entry);
            Debug.Log("[X1] " + entry);
        }

        public static void Init(UnityPlayerActivity activity) { Report("Init"); }
        public static void SNCCShow(string adId, int adTypeId, string type) { Report("SNCCShow " + adId + "," + adTypeId + "," + type); }
        public static void SNCCClick(string adId, int adTypeId, string type) { Report("SNCCClick " + adId + "," + adTypeId + "," + type); }
        public static void SNCCTopOnShow(int adTypeId, string type, string placementId, string adId, double ecpm) { Report("SNCCTopOnShow " + adTypeId + "," + type + "," + placementId + "," + adId + "," + ecpm); }
        public static void SNCCWithdraw(string id, float amount, string extra) { Report("SNCCWithdraw " + id + "," + amount + "," + extra); }
        public static void SNCCSetUserId(string userId) { Report("SNCCSetUserId " + userId); }
        public static void SNCCLOGIN() { Report("SNCCLOGIN"); }

        /// <summary>Answers through the callback's callback(boolean isRisk).</summary>
        public static void IsRiskUser(AndroidJavaProxy callback)
        {
            callback.Invoke("callback", new object[] { DeviceProfile.Current.IsRiskUser });
        }
    }
}
