/*
 * Plays the gold-flying animation. Each call spawns 5 pooled copies of the "moneyIcon" child at
 * the start point. Each copy then flies over 1 second to the end point, through a randomly offset
 * middle point. Each copy returns to the pool when its tween completes.
 */
using DG.Tweening;
using Lean.Pool;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PropsPanel : BaseUI
{
    private GameObject MoneyIcon;
    public override string UIPrefabName { get; }

    public override string UIDescribe => "金币飞行动画UI";

    private void Start()
    {

    }
    /// <summary>
    /// 金币飞行动画
    /// </summary>
    /// <param name="startTransform">起始位置</param>
    /// <param name="endTransform">终点位置</param>
    /// <param name="money">数量</param>
    public void MoneyCollectionAnimation(RectTransform startTransform, RectTransform endTransform, int money)
    {
        // The template is looked up by name and hidden on every call; the pooled copies are
        // spawned from it under this panel.
        MoneyIcon = transform.Find("moneyIcon").gameObject;
        MoneyIcon.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            GameObject icon = LeanPool.Spawn(MoneyIcon, transform, false);
            icon.GetComponent<RectTransform>().position = startTransform.position;
            Debug.Log(endTransform.position);
            Debug.Log(startTransform.position);
            // The path is in this panel's local space; the middle point is the start point shifted
            // by a random offset of up to 200 units, sideways and downward, so the icons spread
            // before converging.
            icon.GetComponent<RectTransform>().DOLocalPath(new Vector3[]
            {
                transform.InverseTransformPoint(startTransform.position)

                +
                new Vector3(UnityEngine.Random.Range(-200,200),UnityEngine.Random.Range(0,-200))
                ,transform.InverseTransformPoint(endTransform.position)
            }, 1)
                .SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    // Despawning returns the icon to LeanPool, so later calls reuse it.
                    LeanPool.Despawn(icon);
                }
                );

        }
    }

}
