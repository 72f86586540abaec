// Stand-in for the phone itself (no Java class): the facts the Java-side stand-ins report about this
// device. One static profile; tests may replace it or set its fields.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Android
{
    public class DeviceProfile
    {
        public static DeviceProfile Current = new DeviceProfile();

        /// <summary>Android id; when null, derived from Application.persistentDataPath (one device per data folder).</summary>
        public string DeviceId;
        public string Imei = "";
        public string Imei1 = "";
        /// <summary>When null, derived from the device id.</summary>
        public string Oaid;
        /// <summary>Empty: no channel (the game then says "无渠道").</summary>
        public string ChannelName = "";
        public string UserAgent = "Mozilla/5.0 (Linux; Android 13; Pixel 6 Build/TQ3A.230805.001; wv) AppleWebKit/537.36 (KHTML, like Gecko) Version/4.0 Chrome/116.0.0.0 Mobile Safari/537.36";
        public string Model = "Pixel 6";
        public string Brand = "google";
        public string OsVersion = "Android 13";
        /// <summary>Apps installed before the game's own installs (see com.solrezo.install.Tool.InstalledApks).</summary>
        public int AppCount = 40;
        /// <summary>Whether the app may install packages (com.solrezo.install.Tool.lacksPermission answers this).</summary>
        public bool CanInstallApps = true;
        /// <summary>The anti-cheat service's verdict on this device (com.solrezo.x1.x1Tool.IsRiskUser).</summary>
        public bool IsRiskUser = false;

        public string GetDeviceId()
        {
            if (DeviceId != null) return DeviceId;
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Application.persistentDataPath ?? ""));
            return Convert.ToHexString(hash, 0, 8).ToLowerInvariant();
        }

        public string GetOaid()
        {
            return Oaid ?? "oaid-" + GetDeviceId();
        }
    }
}
