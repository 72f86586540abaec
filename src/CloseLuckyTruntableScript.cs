/*
 * Closes the lucky turntable by calling the static LuckyTruntableControllerScript.Close when the
 * Button on this GameObject is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseLuckyTruntableScript : MonoBehaviour
{
    private Button closeLuckyTruntable_BUT;
    public LuckyTruntableControllerScript LuckTurntableCanvas;
    void Start()
    {
        closeLuckyTruntable_BUT = transform.GetComponent<Button>();
        closeLuckyTruntable_BUT.onClick.AddListener(CloseLuckyTruntable);
    }
    private void CloseLuckyTruntable()
    {
        LuckyTruntableControllerScript.Close();
    }
}
