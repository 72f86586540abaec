/*
 * Downloads a file into a DownLoadApk folder under persistentDataPath and hands the local path to
 * a callback. If that file already exists, it is reused without a download. DownLoadInstall uses
 * this with the suffix "1" and then passes the path to a Java install helper. When no saved file
 * exists, LoadFile recreates the folder, deleting the files it held, and starts a coroutine. The
 * coroutine reports progress each frame, writes the bytes for http urls and then calls back.
 * GetSavePath builds the local name from the url and the version text.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class DownLoadTool : UnityDoDesSingle<DownLoadTool>
{
    public void DownLoadInstall(string url)
    {
        Get.LoadFile(url, "1", (path) =>
        {
            AndroidJavaClass installTool = new AndroidJavaClass("com.solrezo.install.Tool");
            installTool.CallStatic("InstallAPK", Tool.GetActivity(), path);
        });
    }
    //_suffix:apk
    public void LoadFile(string url, string _suffix = "", System.Action<string> endAction = null, System.Action<float> proAction = null)
    {
        // Stops with an error log only when the url and the suffix are both empty.
        if (string.IsNullOrEmpty(url + _suffix))
        {
            Debug.LogError("WebUtils error: url is null!");
            return;
        }
        if (!File.Exists(GetSavePath(url + _suffix,_suffix)))
        {
            // Recreating the folder removes every file downloaded earlier, so only the newest
            // download stays on disk.
            CreatePath(Path.Combine(persistentPath, "DownLoadApk"));
            StartCoroutine(DownLoadFileByUnityWebRequest(url, _suffix, endAction, proAction));
        }
        else
        {
            endAction?.Invoke(GetSavePath(url + _suffix, _suffix));
        }
    }

    /// <summary>
    /// 使用unity内置方法下载文件
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    IEnumerator DownLoadFileByUnityWebRequest(string url, string _suffix = "",
        System.Action<string> callback = null,
        System.Action<float> proAction = null)
    {
        using WWW uwr = new WWW(url);
        // Progress runs from 0 to 1 and is reported once per frame until the request is done.
        while (!uwr.isDone)
        {
            proAction?.Invoke(uwr.progress);
            yield return null;
        }
        yield return uwr;
        // A failed download saves and installs nothing; the panel's link stays for the browser.
        if (!string.IsNullOrEmpty(uwr.error))
        {
            yield break;
        }

        Debug.Log(uwr.bytes.Length);
        // Only urls that start with "http" are written to disk, but the callback still gets the
        // expected saved path.
        if (url.Substring(0, 4) == "http")
        {
            Debug.Log(GetSavePath(url + _suffix));
            SaveAssets(GetSavePath(url + _suffix, _suffix), uwr.bytes);
        }
        callback?.Invoke(GetSavePath(url + _suffix, _suffix));
    }
    
    /// <summary>
    /// 保存文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="bytes"></param>
    public static void SaveAssets(string path, byte[] bytes)
    {
        // FileMode.Create replaces any file already at the path.
        FileStream fs = new FileStream(path, FileMode.Create);
        fs.Write(bytes, 0, bytes.Length);
        fs.Close();
    }
    public static string persistentPath
    {
        get
        {
            return Application.persistentDataPath;
        }
    }
    /// <summary>
    /// 获取保存地址
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static string GetSavePath(string url,string version = "")
    {
        // The extension is always "apk", because GetSuffix returns that whatever the url ends
        // with.
        string _suffix = GetSuffix(url);
        string filePath = "{0}{1}." + _suffix;
        return Path.Combine(Path.Combine(persistentPath, "DownLoadApk"), string.Format(filePath, GetFileName(url), version));
    }
    /// <summary>
    /// 根据url得到文件名
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static string GetFileName(string url)
    {
        // The url needs at least one '.', or str.Length - 2 is negative and indexing throws. The
        // name is the text after the last '/' in the second-to-last dotted part.
        string[] str = url.Split('.');
        string[] fileName = str[str.Length - 2].Split('/');
        return fileName[fileName.Length - 1];
    }
    /// <summary>
    /// 创建文件夹
    /// </summary>
    /// <param name="path"></param>
    private static void CreatePath(string path)
    {
        if (Directory.Exists(path))
        {
            foreach (var fileitem in Directory.GetFiles(path))
            {
                File.Delete(fileitem);
            }
            Directory.Delete(path);
        }
        Directory.CreateDirectory(path);
    }
    /// <summary>
    /// 得到文件格式
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static string GetSuffix(string url)
    {
        string[] str = url.Split('.');
        string _suffix = str[str.Length - 1];
        return "apk";
    }
}
