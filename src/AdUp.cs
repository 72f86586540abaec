/*
 * Works out a random delay in seconds from four settings that Init reads from the "AdupConfig"
 * entry of a JSON config. Once today's feed count passes a threshold, the delay is sometimes
 * replaced by zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using Newtonsoft.Json;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Adup
{
    private static float ratio = 0.7f;
    private static float updelayedTimeMin = 0.6f;
    private static float updelayedTimeMax = 1f;
    private static int feeIndex = 20;
    /// <summary>
    /// Expects four dash-separated values: feeIndex, ratio, min, max. A parse failure is logged.
    /// Values parsed before it keep their new settings and the rest keep their defaults.
    /// </summary>
    [InitConfig]
    public static void Init(JsonData jsonData)
    {
        try
        {
            string[] adupConfig = jsonData["AdupConfig"].ToString().Split('-');
            feeIndex = int.Parse(adupConfig[0]);
            ratio = float.Parse(adupConfig[1]);
            updelayedTimeMin = float.Parse(adupConfig[2]);
            updelayedTimeMax = float.Parse(adupConfig[3]);
            Debug.Log("获取提拉配置--" + jsonData["AdupConfig"].ToString());
        }
        catch (System.Exception e)
        {
            Debug.LogError("获取提拉配置错误--" + e.Message);
        }
    }

    /// <summary>
    /// Once feeDayNum exceeds feeIndex, it returns 0 with probability 1 - ratio (0.3 by default).
    /// Otherwise it picks a float from min to max + 0.1, which is 0.6 to 1.1 with the defaults.
    /// </summary>
    public static float GetDelayedTime()
    {
      
        if (GameDataManager.Get.GameDataModel.feeDayNum > feeIndex)
        {
            if (UnityEngine.Random.value > ratio)
            {
                return 0;
            }
            return UnityEngine.Random.Range(updelayedTimeMin, updelayedTimeMax + 0.1f);
        }
        return UnityEngine.Random.Range(updelayedTimeMin, updelayedTimeMax+0.1f);
    }
}
