using UnityEngine;

/// <summary>
/// 游戏状态 0=开始，1=胜利，2=失败.
/// </summary>
public enum GameState
{
    Start,
    Victory,
    Failed
}

/// <summary>
/// CurrGameState is static, so it is shared across scenes. Until it is assigned it reads Start (0).
/// </summary>
public class MainSceneManager : MonoBehaviour
{

    /// <summary>
    /// 游戏当前状态.
    /// </summary>
    public static GameState CurrGameState;
}
