/*
 * Requests a fixed list of Android permissions one at a time, then loads scene 1. Get asks for the
 * current entry if it is not granted and rechecks it through Check after the given delay.
 * Otherwise it advances index to the next entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.SceneManagement;

public class InitWebData : MonoBehaviour
{

	public static List<string> permissionList = new List<string>();

	void Start()
	{
		Debug.Log("设备id" + Tool.GetAppDevice_id());
		Init();
	}

	public void Init()
	{
		permissionList.Add("android.permission.READ_PHONE_STATE");
		permissionList.Add(Permission.ExternalStorageRead);
		permissionList.Add(Permission.ExternalStorageWrite);
		permissionList.Add(Permission.FineLocation);
		StartCheckPermission(0.02f);
	}

	public void StartCheckPermission(float time)
	{
		if (permissionList.Count > 0)
		{
			Get(permissionList[index], time);
		}
	}
	
	int index = 0;

	int num = 0;

	void Get(string type, float time)
	{
		// num counts both requests and advances. When it reaches 20, the scene loads even if
		// permissions are still missing.
		if (!Permission.HasUserAuthorizedPermission(type) && num < 20)
		{
			Permission.RequestUserPermission(type);
			StartCoroutine(Check(type, time));
			num++;
		}
		else if (index < permissionList.Count - 1 && num < 20)
		{
			index++;
			num++;
			Get(permissionList[index], time);
		}
		else
		{
			SceneManager.LoadScene(1);
		}
	}

	IEnumerator Check(string type, float time)
	{
		yield return new WaitForSeconds(time);
		Get(type, time);
	}
}
