using System;

/// <summary>
/// 标记静态方法: 登录拿到游戏数据后调用 (参数: game_data JsonData); 由 InitConfigTool 反射调用
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
public class InitGameDataAttribute : Attribute
{
}
