/*
 * Resolves a MonoBehaviour singleton lazily. It looks for a GameObject named after T, or creates
 * one and keeps it across scene loads.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour 单例
/// </summary>
/// <typeparam name="T">单例类型</typeparam>
public abstract class UnityDoDesSingle<T> : MonoBehaviour where T : Component
{
    private static T _ins;
    public static T Get
    {

        get
        {/// <summary>
         /// 创建名字为 T 类型的 GameObject或者通过find 找到该GameObject
         /// </summary>
            if (_ins == null)
            {
                // An object found by name supplies its own T component, which is null if it has
                // none.
                GameObject singleGameObject = GameObject.Find(typeof(T).Name);
                if (singleGameObject == null)
                {

                    singleGameObject = new GameObject();
                    singleGameObject.name = typeof(T).Name;
                    _ins = singleGameObject.AddComponent<T>();
                    // Only a newly created object is marked DontDestroyOnLoad.
                    DontDestroyOnLoad(singleGameObject);
                }
                else
                {
                    _ins = singleGameObject.GetComponent<T>();
                }
            }


            return _ins;
        }
    }
}
