/*
 * Holds delay ranges for showing interstitials, loaded from a config string and used to draw a
 * random delay for each show.
 */
using LitJson;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 插屏延时显示
/// </summary>
public class InterstitialAdDelayed
{
    private static float ratio = 1;//随机值
    private static float delayedTimeMin = 0.5f;//最小延时
    private static float delayedTimeMax = 1f;//最大延时
    private static float homeDelayedTimeMin = 0.1f;//最小延时
    private static float homeDelayedTimeMax = 0.5f;//最大延时

    [InitConfig]
    public static void Init(JsonData jsonData)
    {
        try
        {
            // Expects five dash-separated numbers: ratio, min, max, home min and home max, for
            // example "0.8-0.5-1-0.1-0.5". Because of the dash separator, no value can be
            // negative. On any error, fields already parsed keep their new values and the rest
            // keep theirs.
            string[] str = jsonData["InterstitialAdDelayedConfig"].ToString().Split('-');
            ratio = float.Parse(str[0], CultureInfo.InvariantCulture);
            delayedTimeMin = float.Parse(str[1], CultureInfo.InvariantCulture);
            delayedTimeMax = float.Parse(str[2], CultureInfo.InvariantCulture);

            homeDelayedTimeMin = float.Parse(str[3], CultureInfo.InvariantCulture);
            homeDelayedTimeMax = float.Parse(str[4], CultureInfo.InvariantCulture);

            Debug.Log("插屏延时配置获取--" + jsonData["InterstitialAdDelayedConfig"].ToString());
        }
        catch (System.Exception e)
        {
            Debug.LogError("插屏延时配置获取失败--" + e.Message);
        }
    }

    /// <summary>
    /// 返回插屏出现延时时间,为0则不延时
    /// </summary>
    /// <param name="ishome">是否是主界面</param>
    /// <returns></returns>
    public static float GetInterstitialAdDelayedTime(bool ishome=false)
    {
        if (ishome)
        {
            // Float Random.Range includes both ends, so the home delay runs from min to max plus
            // 0.1, which is 0.1 to 0.6 by default. ratio is not used for home.
            return UnityEngine.Random.Range(homeDelayedTimeMin, homeDelayedTimeMax + 0.1f);
        }
        if (Random.value <= ratio)
        {
            return UnityEngine.Random.Range(delayedTimeMin, delayedTimeMax + 0.1f);
        }
        else
        {
            return 0;
        }
    }
}
