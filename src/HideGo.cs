/*
 * Deactivates the GameObject it sits on whenever hideGo is called.
 */
using UnityEngine;

public class HideGo : MonoBehaviour
{
    public void hideGo()
    {
        this.gameObject.SetActive(false);
    }
}
