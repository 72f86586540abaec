// Stand-in for com.teldalin.game.DeviceCore (the game's Java device-info helper): the system version
// and brand from Android.DeviceProfile.Current.
using Android;

namespace com.teldalin.game
{
    public static class DeviceCore
    {
        public static DeviceInfo getDeviceInfo()
        {
            return new DeviceInfo { osVersion = DeviceProfile.Current.OsVersion, brand = DeviceProfile.Current.Brand };
        }
    }
}
