/*
 * Creates an Android Java object named after the app id, building and initializing it on the first
 * LogIn, to open WeChat login. UPWX needs LogIn to have run first.
 */
using UnityEngine;

public class WXTool
{
    static AndroidJavaObject _ajc;
    //goName:传给Unity游戏物体名称，FunName:接受方法
    public static void LogIn(string goName,string funName)
    {
        if (_ajc == null)
        {
            _ajc = new AndroidJavaObject(Application.identifier + ".Ashake");
            _ajc.Call("Init");
        }
        
        _ajc.Call("openWechatLogin",goName, funName);
    }
    public void UPWX()
    {
        _ajc.Call("ClickShake", "sdsfss");
    }

}
