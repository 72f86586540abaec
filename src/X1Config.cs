/// <summary>
/// Static settings: ad SDK app identifiers and keys, numeric ad placement ids for each ad format,
/// analytics and WeChat app ids, a channel name, and bool switches. The const strings are fixed at
/// compile time, while the static fields can be changed at runtime.
/// </summary>
public class X1Config
{
    public const string TopOnAppId = "YOUR_TOPON_APP_ID";

    public const string TopOnAppKey = "YOUR_TOPON_APP_KEY";

    public const string UmAppId = "YOUR_UMENG_APP_KEY";

    public static int RewardVideoPlacementId = 100220;
    public static int NativePlacementId = 100218;
    public static int InterstitialPlacementId = 100219;
    public static int FullScreenPlacementId = 0;
    public static int BannerPlacementId = 100216;
    public static string TDAAID = "YOUR_TD_APP_ID";  //游戏ID

    public static bool ISX1Banned = true;
    public static bool IsWithdraw = true;
    public static bool ISOPENAD = true;
    public static bool IsExemptAd = false;
    public static bool IsLoadAd = false;

    public static bool IsWX = true;
    public static string WXID = "YOUR_WECHAT_APP_ID";
    public static string ChannelBaseName = "YQLSD";
}
