/*
 * UI data for the addiction-prevention panel, extending BaseUIData with the single boolean
 * isShibai.
 */
using UnityEngine;

public class AddictionPreventionPanelData : BaseUIData
{
    public bool isShibai;
}
