// Stand-in for com.solrezo.install.Tool (the game's Java install helper): the install-packages
// permission, installing a downloaded APK, and opening the app's settings page.
using System.Collections.Generic;
using Android;
using com.unity3d.player;

namespace com.solrezo.install
{
    public static class Tool
    {
        /// <summary>Paths of the APKs the game asked to install, in order.</summary>
        public static List<string> InstalledApks = new List<string>();
        /// <summary>How many times the game opened the app's settings page.</summary>
        public static int SettingsVisits;

        /// <summary>True when the app may install packages (despite the name).</summary>
        public static bool lacksPermission(UnityPlayerActivity activity)
        {
            return DeviceProfile.Current.CanInstallApps;
        }

        public static void InstallAPK(UnityPlayerActivity activity, string path)
        {
            InstalledApks.Add(path);
        }

        public static void goAppDetailSettingIntent(UnityPlayerActivity activity)
        {
            SettingsVisits++;
        }
    }
}
