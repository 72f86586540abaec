// Stand-in for com.example.game.Ashake (<Application.identifier>.Ashake: the WeChat sign-in service,
// Java side): a sign-in answers the named GameObject and method with an auth code, or with
// "取消了" when the user cancels (the setting WECHAT_SIGN_IN=cancel, or a test, sets that).
using Android;
using com.unity3d.player;

namespace com.example.game
{
    public class Ashake
    {
        /// <summary>When set, the user cancels the WeChat sign-in.</summary>
        public static bool UserCancels = System.Environment.GetEnvironmentVariable("WECHAT_SIGN_IN") == "cancel";
        /// <summary>How many codes were handed out; a code is "wxcode-&lt;device id&gt;-&lt;count&gt;".</summary>
        public static int Codes;

        public void Init() { }

        public void openWechatLogin(string goName, string funName)
        {
            if (UserCancels)
            {
                UnityPlayer.UnitySendMessage(goName, funName, "取消了");
                return;
            }
            Codes++;
            UnityPlayer.UnitySendMessage(goName, funName, "wxcode-" + DeviceProfile.Current.GetDeviceId() + "-" + Codes);
        }
    }
}
