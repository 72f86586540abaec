/// <summary>
/// Supplies the TopOn app id and key and one placement id per ad format, each as a fixed string
/// through the IGetAdId interface. Only the placement getters are virtual, so a subclass can
/// replace them and keep the app id and key.
/// </summary>
public class ATSDKGetIdProxy : IGetAdId
{
    public object GetAppId()
    {
        return "YOUR_TOPON_APP_ID";
    }

    public object GetAppKey()
    {
        return "YOUR_TOPON_APP_KEY";
    }

    public virtual object GetRewardId()
    {
        return "YOUR_REWARD_PLACEMENT_ID";
    }

    public virtual object GetBannerId()
    {
        return "YOUR_BANNER_PLACEMENT_ID";
    }

    public virtual object GetFullId()
    {
        return "YOUR_FULLSCREEN_PLACEMENT_ID";
    }

    public virtual object GetFeeId()
    {
        return "YOUR_NATIVE_PLACEMENT_ID";
    }

    public virtual object GetInterstitialId()
    {
        return "YOUR_INTERSTITIAL_PLACEMENT_ID";
    }

    public virtual object GetSplashId()
    {
        return "";
    }

   
}
