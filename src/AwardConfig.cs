/*
 * Plain data holder for one award entry, with no behavior.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AwardConfig
{
    public float probability;
    public float angle;
    public int glod;
    public int hb;
    public int tooltip;

    
}
