// Stand-in for the object com.teldalin.game.DeviceCore.getDeviceInfo returns: the fields the game reads.
namespace com.teldalin.game
{
    public class DeviceInfo
    {
        public string osVersion;
        public string brand;
    }
}
