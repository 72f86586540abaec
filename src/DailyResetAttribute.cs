using System;

/// <summary>
/// 标记静态方法: 每日重置时调用 (无参数); 由 InitConfigTool 反射调用
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class DailyResetAttribute : Attribute
{
}
