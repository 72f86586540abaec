/*************************************************
* 描述：运行游戏步骤
*************************************************/

using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

public class RunGame : MonoBehaviour
{
    /// <summary>
    /// Start and Update are empty, so this component does nothing at runtime.
    /// </summary>
    void Start()
    {

    }


    void Update()
    {

    }

}
