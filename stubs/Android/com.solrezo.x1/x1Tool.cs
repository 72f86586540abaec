// Stand-in for com.solrezo.x1.x1Tool (the X1 / SNMediation anti-cheat and reporting SDK, Java side):
// keeps the reports it is sent and answers the risk-user check from Android.DeviceProfile.Current.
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

        public static void Init(UnityPlayerActivity activity) { Reports.Add("Init"); }
        public static void SNCCShow(string adId, int adTypeId, string type) { Reports.Add("SNCCShow " + adId + "," + adTypeId + "," + type); }
        public static void SNCCClick(string adId, int adTypeId, string type) { Reports.Add("SNCCClick " + adId + "," + adTypeId + "," + type); }
        public static void SNCCTopOnShow(int adTypeId, string type, string placementId, string adId, double ecpm) { Reports.Add("SNCCTopOnShow " + adTypeId + "," + type + "," + placementId + "," + adId + "," + ecpm); }
        public static void SNCCWithdraw(string id, float amount, string extra) { Reports.Add("SNCCWithdraw " + id + "," + amount + "," + extra); }
        public static void SNCCSetUserId(string userId) { Reports.Add("SNCCSetUserId " + userId); }
        public static void SNCCLOGIN() { Reports.Add("SNCCLOGIN"); }

        /// <summary>Answers through the callback's callback(boolean isRisk).</summary>
        public static void IsRiskUser(AndroidJavaProxy callback)
        {
            callback.Invoke("callback", new object[] { DeviceProfile.Current.IsRiskUser });
        }
    }
}
