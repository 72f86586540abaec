/*
 * Carries two flags to a panel when it is opened.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CheatsPanelData : BaseUIData
{
    public bool IHave = false;
    public bool isopenins=true;

}
