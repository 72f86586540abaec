// Stand-in for com.test.ad.demo.SplashAdShowTool (the TopOn splash-ad helper, Java side): counts
// splash loads and shows.
using com.unity3d.player;

namespace com.test.ad.demo
{
    public static class SplashAdShowTool
    {
        public static int Loads;
        public static int Shows;

        public static void Load(UnityPlayerActivity activity) { Loads++; }
        public static void ShowSpl(UnityPlayerActivity activity) { Shows++; }
    }
}
