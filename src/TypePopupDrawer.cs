using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;

#endif
//类型选择器特性
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
public class TypePopupDrawer : PropertyAttribute
{
    public Type m_Type; //公开 选取器 m_type
    public bool havethis;
    public string lableStr = "类型";

    //构造类型选择器
    public TypePopupDrawer(Type type)
    {
        m_Type = type;
    }
	public TypePopupDrawer(Type type,string lableStr)
	{
	    m_Type = type;
		this.lableStr = lableStr;
	}
}
