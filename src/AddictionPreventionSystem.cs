/*
 * Holds the real-name status as a static string and a feature switch, both filled from JSON by the
 * InitConfig and InitGameData methods. Check is the gate: with the switch off, or with any status
 * other than "2" or "3", it returns true; otherwise it opens AddictionPreventionPanel and returns
 * false. Certification stores the panel's age result and uploads it.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 防沉迷系统
/// </summary>
public class AddictionPreventionSystem : MonoBehaviour
{
    /// <summary>
    /// 实名认证信息
    /// </summary>
    public static string CertStatus = "";

    static bool ConfigSwitch = false;

    [InitConfig]
    public static void InitSwitch(JsonData jsonData)
    {
        try
        {
            // Only the value 1 turns the feature on; a missing or non-numeric value is logged and
            // leaves the switch as it was, false by default.
            ConfigSwitch = int.Parse(jsonData["AddictionPreventionSwitch"].ToString()) == 1 ? true :false;
            UnityEngine.Debug.Log("获取实名注册开关---" + jsonData["AddictionPreventionSwitch"]);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("获取实名注册开关错误---" + e);
        }
    }

    public static bool IsSwitch { get { return ConfigSwitch; } }

    [InitGameData]
    public static void Init(JsonData jsonData)
    {
        try
        {
            // On failure CertStatus keeps its earlier value, "" at start, which Check lets
            // through.
            CertStatus = jsonData["CertStatus"].ToString();
        }
        catch (Exception)
        {
            UnityEngine.Debug.Log("获取实名信息失败");
        }
    }

    /// <summary>
    /// 进度检测
    /// </summary>
    public static void Certification(bool isfinsh)
    {
        if (isfinsh)
        {
            CertStatus = "4";
        }
        else
        {
            CertStatus = "3";
        }

        JsonData jsonData = new JsonData();
        jsonData["CertStatus"] = CertStatus;
        HttpTool.Get.UploadingGameData(jsonData);
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public static bool Check()
    {
        if (!IsSwitch)
        {
            return true;
        }

        if (CertStatus == "2")
        {
            UIManager.Get.OpenUI<AddictionPreventionPanel>(new AddictionPreventionPanelData());
            return false;
        }
        else if (CertStatus == "3")
        {
            UIManager.Get.OpenUI<AddictionPreventionPanel>(new AddictionPreventionPanelData() {isShibai = true });

            return false;
        }
        else if (CertStatus == "1")
        {
            return true;
        }
        else if (CertStatus == "4")
        {
            return true;
        }
        return true;
    }
}
