// Stand-in for com.sntech.ads.SNADS (the SNMediation ad SDK, Java side): maps the game's X1
// placement numbers to TopOn placement ids.
namespace com.sntech.ads
{
    public class SNADS
    {
        public static string getBannerPlacementId(int id) { return "sn_banner_" + id; }
        public static string getNativePlacementId(int id) { return "sn_native_" + id; }
        public static string getInterstitialPlacementId(int id) { return "sn_interstitial_" + id; }
        public static string getRewardVideoPlacementId(int id) { return "sn_reward_" + id; }
    }
}
