/*
 * Lazily creates one shared T with its parameterless constructor on the first read of Get.
 */
using UnityEngine;

/// <summary>
/// 普通类单例
/// </summary>
/// <typeparam name="T"></typeparam>
public class ClassSingle<T> where T : new()
{
    private static T get;
    public static T Get
    {
        get
        {
            if (get == null)
            {
                get = new T();
            }
            return get;
        }
    }
}
