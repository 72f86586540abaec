/*
 * Sets one color on every SpriteRenderer found under this object.
 */
using UnityEngine;

public class PlayerSwitchWeapons : MonoBehaviour
{
    public  GameObject[] head;
    SpriteRenderer[] renderers;

    /// <summary>
    /// Each get rescans the children, so SetColor repeats the search on every loop step.
    /// </summary>
    SpriteRenderer[] Renderers
    {

        get
        {
            renderers = transform.GetComponentsInChildren<SpriteRenderer>();
            return renderers;
        }
    }
    public void SetColor(Color color)
    {
        for (int i = 0; i < Renderers.Length; i++)
        {
            Renderers[i].color = color;
        }
    }
}
