// Stand-in for UnityEngine.UI.Mask, MaskUtilities, StencilMaterial, CanvasScaler and
// GraphicRaycaster (Unity engine's UI package). No stencil buffer exists: the utilities walk the
// hierarchy as Unity's do, and StencilMaterial hands back the material it is given.
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
    }

    public class CanvasScaler : UIBehaviour
    {
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }

    public class MaskUtilities
    {
        /// <summary>The transform of the outermost Canvas above (or on) start, or null.</summary>
        public static Transform FindRootSortOverrideCanvas(Transform start)
        {
            Transform found = null;
            for (Transform t = start; t != null; t = t.parent)
            {
                if (t.GetComponent<Canvas>() != null)
                    found = t;
            }
            return found;
        }

        /// <summary>How many enabled Masks sit on transform and its parents, up to stopAfter.</summary>
        public static int GetStencilDepth(Transform transform, Transform stopAfter)
        {
            int depth = 0;
            if (transform == stopAfter)
                return depth;
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                Mask mask = t.GetComponent<Mask>();
                if (mask != null && mask.enabled)
                    depth++;
                if (t == stopAfter)
                    break;
            }
            return depth;
        }
    }

    public static class StencilMaterial
    {
        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction,
            ColorWriteMask colorWriteMask, int readMask, int writeMask)
        {
            return baseMat;
        }

        public static void Remove(Material customMat)
        {
        }
    }
}
