using System;

/// <summary>
/// 标记静态方法: 服务器配置下发后调用 (参数: 配置JsonData); 由 InitConfigTool 反射调用
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class InitConfigAttribute : Attribute
{
}
