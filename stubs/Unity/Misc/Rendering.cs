// Stand-in for UnityEngine.Rendering (Unity engine): the stencil enum values the game names, with
// Unity's numbers.
using System;

namespace UnityEngine.Rendering
{
    public enum StencilOp
    {
        Keep = 0
    }

    public enum CompareFunction
    {
        NotEqual = 6
    }

    [Flags]
    public enum ColorWriteMask
    {
        All = 15
    }
}
