using DG.Tweening;
using System;
using UnityEngine;

/// <summary>
/// 强更
/// </summary>
public class CoerceUpdate
{

    /// <summary>
    /// 下载链接
    /// </summary>
    public static string DownLoadApkUrl = "http://203.0.113.195/6666.apk";
    /// <summary>
    /// 本地版本
    /// </summary>
    public static string DownLoadVersion = "";
    /// <summary>
    /// 检查更新
    /// </summary>
    public static void Check()
    {
        UnityDoDesSingle<HttpTool>.Get.RefreshApk();
    }

    /// <summary>
    /// 下载更新
    /// </summary>
    public static void DownLoadApk(Action endAction=null, Action<float> proAction = null)
    {
        UnityDoDesSingle<DownLoadTool>.Get.LoadFile(DownLoadApkUrl, DownLoadVersion, (path) =>
        {
            var unityPlayer = new AndroidJavaClass("com.solrezo.install.Tool");
            unityPlayer.CallStatic("InstallAPK", Tool.GetActivity(), path);
            endAction?.Invoke();
        }, proAction);
    }
}
