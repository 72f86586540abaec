using UnityEngine;

/// <summary>
/// 生命周期监听 需要挂个GameObject
/// </summary>
public class UmengAndroidLifeCycleCallBack : MonoBehaviour
{
    void Awake()
    {

        DontDestroyOnLoad(transform.gameObject);
    }

    void OnApplicationPause(bool isPause)
    {
        
        if (isPause)
        {
           Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
        
    }
}
