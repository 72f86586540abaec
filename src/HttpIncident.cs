using System;
using UnityEngine;

/// <summary>
/// 请求完成的回调
/// </summary>
public class HttpIncident
{
    /// <summary>
    /// 收到服务器返回的内容
    /// </summary>
    public Action<string> OnCompleted;
    /// <summary>
    /// 图片下载完成 (序号, 图片)
    /// </summary>
    public Action<int, Texture> TextureCompleted;
}
