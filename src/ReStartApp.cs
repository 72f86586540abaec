/*
 * A MonoBehaviour with only an empty constructor and no state or behaviour of its own.
 */
using UnityEngine;

public class ReStartApp : MonoBehaviour
{
    public ReStartApp()
    {
    }
}
