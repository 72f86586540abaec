/*
 * Makes an Image that draws only where the stencil of enclosing masks does not match, which is the
 * reverse of a normal masked Image, so it can cut a hole in an overlay. GetModifiedMaterial
 * recomputes the stencil depth when flagged. Then, if the image sits under a mask and has no Mask
 * of its own, it swaps in a stencil material that uses a NotEqual comparison.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// 挖孔镜子方案
/// </summary>
public class RevertMask : Image
{
    /// <summary>
    /// 获取改变后的材质
    /// </summary>
    public override Material GetModifiedMaterial(Material baseMaterial)
    {
        Material resultMaterial = baseMaterial;

        if (m_ShouldRecalculateStencil)
        {
            Transform rootCanvas = UnityEngine.UI.MaskUtilities.FindRootSortOverrideCanvas(transform);
            m_StencilValue = maskable ? UnityEngine.UI.MaskUtilities.GetStencilDepth(transform, rootCanvas) : 0;
            m_ShouldRecalculateStencil = false;
        }

        // if we are to be using stencil masking, then get the stencil material from the StencilMaterial.cs
        if (m_StencilValue > 0 && GetComponent<UnityEngine.UI.Mask>() == null)
        {
            // The reference and read mask (1 << depth) - 1 cover every mask level above this one:
            // depth 2 gives 3, which is bits 0 and 1. Write mask 0 leaves the stencil unchanged.
            Material maskMaterial = UnityEngine.UI.StencilMaterial.Add(resultMaterial, (1 << m_StencilValue) - 1, StencilOp.Keep,
                CompareFunction.NotEqual, ColorWriteMask.All, (1 << m_StencilValue) - 1, 0);
            // Releasing the previous material keeps StencilMaterial's reference counts balanced.
            StencilMaterial.Remove(m_MaskMaterial);
            m_MaskMaterial = maskMaterial;
            resultMaterial = m_MaskMaterial;
        }
        return resultMaterial;
    }
}
