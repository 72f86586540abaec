/*
 * Wraps a lazily created Android Java class whose static encrypte and decrypte methods transform
 * network strings, forwarding each call through JNI, so it works only on an Android player.
 */
using UnityEngine;

/// <summary>
/// 加密解密网络数据
/// </summary>
public class AESTool
{
    private static AndroidJavaClass aES;
    private static AndroidJavaClass AES
    {
        get
        {
            if (aES == null)
            {
                aES = new AndroidJavaClass("com.teldalin.game.gzaxx.NetAes");
            }
            return aES;
        }
    }
    public static string Encrypte(string str)
    {
        return AES.CallStatic<string>("encrypte", str);
    }
    public static string Decrypte(string str)
    {
        return AES.CallStatic<string>("decrypte", str);
    }
}
