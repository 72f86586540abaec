/*
 * Subclass of BaseGOPool that adds no members, so all its behaviour comes from BaseGOPool.
 */
using UnityEngine;
using UnityEngine.UI;
using ARPG.EventSystem;
using DG.Tweening;

public class WeaponPool : BaseGOPool
{

}
