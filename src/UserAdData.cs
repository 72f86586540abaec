/*
 * Static store for per-user ad values. aid and group persist in PlayerPrefs and default to an
 * empty string.
 */
using UnityEngine;
using LitJson;

public class UserAdData
{
    /// <summary>
    /// 设置首次ecpm
    /// </summary>
    /// <param name="ecpm"></param>
    public static void SetFirst_ecpm(int ecpm)
    {
        Debug.Log("设置首次ecpm ");
        // Only the first nonzero ecpm is kept, and later calls change nothing. It is sent to the
        // server only once the guide is finished, and order data is then initialized.
        if (first_ecpm == 0 && ecpm!=0)
        {
            first_ecpm = ecpm;
            if (GameDataManager.Get.GameDataModel.IsFinishGuide)
                HttpTool.Get.SetEcpm(first_ecpm);
            OrderDataConfig.InitOrderData(null);
        }
    }

    //首次ecpm，第一次获取到时为空将返回0
    public static int first_ecpm;
    //aid
    public static string aid
    {
        get
        {
            return PlayerPrefs.GetString("aid","");
        }
        set
        {
            PlayerPrefs.SetString("aid", value);
        }
    }
    //设置是否晋升
    public static bool promotion;
    //微信登录
    public static bool wechat_binded;

    //用户分组
    public static string group
    {
        get
        {
            return PlayerPrefs.GetString("usergroup", "");
        }
        set
        {
            PlayerPrefs.SetString("usergroup", value);
        }
    }
}
