/*
 * Sends TalkingData ad events named "<ad>_<behaviour>", with a device-info dictionary built once
 * and cached. Load success and request events never take the user flag; show, load error and
 * complete must pass it, and click defaults it to false. When the flag is set, a second event adds
 * an old_user or new_user suffix.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// TD广告统计事件入口
/// </summary>

public class TDAdEventManager
{

    /// <summary>
    /// Stays null until the first GetParameters call, and is then reused for every event.
    /// </summary>
    private static Dictionary<string, object> parameters;

    public static void Show(TDEventAdEnum adEnum, bool IsUserEnum)
    {
        Send(adEnum, TDEventBehaviorEnum.show, IsUserEnum);
    }

    public static void LoadSucceed(TDEventAdEnum adEnum)
    {
        Send(adEnum, TDEventBehaviorEnum.load);
    }

    public static void LoadError(TDEventAdEnum adEnum, bool IsUserEnum)
    {
        Send(adEnum, TDEventBehaviorEnum.uncomplete, IsUserEnum);
    }

    public static void Click(TDEventAdEnum adEnum, bool IsUserEnum = false)
    {
        Send(adEnum, TDEventBehaviorEnum.click, IsUserEnum);
    }

    public static void Complete(TDEventAdEnum adEnum, bool IsUserEnum)
    {
        Send(adEnum, TDEventBehaviorEnum.complete, IsUserEnum);
    }

    public static void Request(TDEventAdEnum adEnum)
    {
        Send(adEnum, TDEventBehaviorEnum.start_request);
    }

    private static void Send(TDEventAdEnum adEnum, TDEventBehaviorEnum behaviorEnum, bool IsUserEnum = false)
    {
        string EventName = adEnum.ToString();
        // For an ad value named A and the click behaviour this gives "A_click".
        EventName += "_" + behaviorEnum.ToString();
        Debug.Log("TD广告统计事件名字：" + EventName);
        TalkingDataGA.OnEvent(EventName, GetParameters());

        if (!IsUserEnum)
        {
            return;
        }
        // The second event extends the first name, as in "A_click_old_user"; old_user is chosen
        // when GameManager.createDay is above zero.
        EventName += "_" + (GameManager.createDay > 0 ? TDEventUserEnum.old_user : TDEventUserEnum.new_user).ToString();
        Debug.Log("TD广告统计事件名字：" + EventName);
        TalkingDataGA.OnEvent(EventName, GetParameters());
    }

    private static Dictionary<string, object> GetParameters()
    {
        if (parameters == null)
        {
            // Reads osVersion and brand from the Android Java class on first use only, so the
            // parameters assume an Android runtime.
            AndroidJavaObject obj = new AndroidJavaClass("com.teldalin.game.DeviceCore").CallStatic<AndroidJavaObject>("getDeviceInfo");
            parameters = new Dictionary<string, object>()
            {
                {"appcode",GameManager.WXID},
                {"appver",Application.version},
                {"imei",Tool.GetAppImei_id()},
                {"imei2",Tool.GetAppImei1_id()},
                {"oaid",Tool.GetAppOaid()},
                {"idfa",""},
                {"os",1},
                {"osv",obj.Get<string>("osVersion")},
                {"td_device_id",Tool.GetAppDevice_id()},
                {"brand",obj.Get<string>("brand")}
            };
        }
        return parameters;
    }
}
