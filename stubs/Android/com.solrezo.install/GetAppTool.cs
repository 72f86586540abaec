// Stand-in for com.solrezo.install.GetAppTool (the game's Java device helper): device facts from
// Android.DeviceProfile.Current and the installed-app count.
using Android;
using com.unity3d.player;

namespace com.solrezo.install
{
    public static class GetAppTool
    {
        public static string GetDevice_id(UnityPlayerActivity activity) { return DeviceProfile.Current.GetDeviceId(); }
        public static string GetImei(UnityPlayerActivity activity) { return DeviceProfile.Current.Imei; }
        public static string GetImei1(UnityPlayerActivity activity) { return DeviceProfile.Current.Imei1; }
        public static string GetOaid(UnityPlayerActivity activity) { return DeviceProfile.Current.GetOaid(); }
        public static string GetchannelName(UnityPlayerActivity activity) { return DeviceProfile.Current.ChannelName; }
        public static string getProductUserAgent(UnityPlayerActivity activity) { return DeviceProfile.Current.UserAgent; }
        public static string getSystemModel() { return DeviceProfile.Current.Model; }

        public static int GetAllAppNum(UnityPlayerActivity activity)
        {
            return DeviceProfile.Current.AppCount + Tool.InstalledApks.Count;
        }
    }
}
