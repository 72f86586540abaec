/*
 * Starts TalkingData with the configured id and group, then sets the profile to the device id.
 */
using UnityEngine;

public class TDAAManager : UnityDoDesSingle<TDAAManager>
{
    private string appid = X1Config.TDAAID;

    public void Init()
    {
        TalkingDataGA.OnStart(appid, UserAdData.group);
        TDGAProfile.SetProfile(TalkingDataGA.GetDeviceId());
    }
}
