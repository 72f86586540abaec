// Stand-in for the AnyThink (TopOn) ad SDK's layout types (AnyThinkAds.Api): ATNativeConfig,
// ATNativeItemProperty, ATNativeAdView, ATRect, ATSize and the loading-extra keys. They only carry
// the values the game gives them; nothing is drawn.
namespace AnyThinkAds.Api
{
    public class ATNativeItemProperty
    {
        public int x;
        public int y;
        public int width;
        public int height;
        public string backgroundColor;
        public string textColor;
        public int textSize;
        public bool usesPixel;

        public ATNativeItemProperty(int x, int y, int width, int height, string backgroundColor, string textColor, int textSize)
            : this(x, y, width, height, backgroundColor, textColor, textSize, false)
        {
        }

        public ATNativeItemProperty(int x, int y, int width, int height, string backgroundColor, string textColor, int textSize, bool usesPixel)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.backgroundColor = backgroundColor;
            this.textColor = textColor;
            this.textSize = textSize;
            this.usesPixel = usesPixel;
        }
    }

    public class ATNativeConfig
    {
        public ATNativeItemProperty parentProperty;
        public ATNativeItemProperty adLogoProperty;
        public ATNativeItemProperty ctaButtonProperty;
        public ATNativeItemProperty descProperty;
        public ATNativeItemProperty mainImageProperty;
        public ATNativeItemProperty appIconProperty;
        public ATNativeItemProperty titleProperty;
        public ATNativeItemProperty dislikeButtonProperty;
    }

    public class ATNativeAdView
    {
        public ATNativeConfig config;

        public ATNativeAdView(ATNativeConfig config)
        {
            this.config = config;
        }
    }

    public class ATRect
    {
        public int x;
        public int y;
        public int width;
        public int height;
        public bool usesPixel;

        public ATRect(int x, int y, int width, int height, bool usesPixel)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.usesPixel = usesPixel;
        }
    }

    public class ATSize
    {
        public int width;
        public int height;
        public bool usesPixel;

        public ATSize(int width, int height) : this(width, height, false)
        {
        }

        public ATSize(int width, int height, bool usesPixel)
        {
            this.width = width;
            this.height = height;
            this.usesPixel = usesPixel;
        }
    }

    public class ATNativeAdLoadingExtra
    {
        public const string kATNativeAdLoadingExtraNativeAdSizeStruct = "native_ad_size_struct";
    }

    public class ATBannerAdLoadingExtra
    {
        public const string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
    }
}
