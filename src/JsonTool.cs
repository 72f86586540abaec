using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 存档工具: 每个模型存为 persistentDataPath 下以类型命名的 json 文件
/// </summary>
public static class JsonTool
{
    static string GetPath<T>(string path)
    {
        return string.IsNullOrEmpty(path) ? Application.persistentDataPath + "/" + typeof(T).Name + ".json" : path;
    }

    public static void Save<T>(T model, string path = null)
    {
        FileTool.SaveBytes(GetPath<T>(path), JsonConvert.SerializeObject(model));
    }

    /// <summary>
    /// Gives a new T when nothing has been saved yet.
    /// </summary>
    public static T Read<T>() where T : new()
    {
        string path = GetPath<T>(null);
        if (!File.Exists(path))
        {
            return new T();
        }
        T model = JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
        return model == null ? new T() : model;
    }
}
