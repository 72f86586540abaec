using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.Android;
using UnityEngine.SceneManagement;

public class AndroidPermissionMgr : MonoBehaviour {

    /// <summary>
    /// Static, so it outlives this object. Each Init call appends the four permissions again.
    /// </summary>
    public static List<string> permissionList = new List<string>();
    int index = 0;

    void Start () {
        Init();
    }

    public void Init()
    {
        // Checked and requested in this order.
        permissionList.Add("android.permission.READ_PHONE_STATE");
        permissionList.Add("android.permission.READ_EXTERNAL_STORAGE");
        permissionList.Add("android.permission.WRITE_EXTERNAL_STORAGE");
        permissionList.Add("android.permission.ACCESS_FINE_LOCATION");
        StartCheckPermission(0.02f);
    }

    public void StartCheckPermission(float time)
    {
        if (permissionList.Count > 0)
        {
            Get(permissionList[index], time);
        }
    }

    private void Get(string type, float time, bool asked = false)
    {
        if (!asked && !Permission.HasUserAuthorizedPermission(type))
        {
            // Each permission is requested once; time seconds later, granted or denied, the next
            // one starts.
            Permission.RequestUserPermission(type);
            StartCoroutine(Check(type, time));
        }
        else
        {
            if (index < permissionList.Count - 1)
            {
                index++;
                Get(permissionList[index], time);
            }
            else
            {
                // Loaded once every listed permission is granted or has been asked for.
                SceneManager.LoadScene("lOAD");
            }
        }
    }

    private IEnumerator Check(string type, float time)
    {
        yield return new WaitForSeconds(time);
        Get(type, time, true);
    }

    
}
