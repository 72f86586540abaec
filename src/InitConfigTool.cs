using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 通过反射调用带有指定特性的静态方法
/// </summary>
public static class InitConfigTool
{
    /// <summary>
    /// Calls every static method of this assembly marked with attributeType, passing data to a
    /// method that takes a parameter. A method that throws is logged and the others still run.
    /// </summary>
    public static void Init(Type attributeType, object data = null)
    {
        foreach (Type type in typeof(InitConfigTool).Assembly.GetTypes())
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!method.IsDefined(attributeType, false))
                {
                    continue;
                }
                try
                {
                    method.Invoke(null, method.GetParameters().Length == 0 ? null : new object[] { data });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(string.Format("{0}.{1} 初始化失败--{2}", type.Name, method.Name, e.InnerException));
                }
            }
        }
    }
}
