// Stand-in for DOTween (Demigiant, DG.Tweening): the DOTween entry points (Sequence, the virtual
// float tween To), the Ease and RotateMode enums and the delegates. Tweens move their value over
// the engine clock (Time.deltaTime), advanced each frame by a runner behaviour (see Tween.cs).
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        OutCirc,
        InOutCirc
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            TweenRunner.Add(sequence);
            return sequence;
        }

        /// <summary>A virtual tween: calls the setter with a value going from startValue to endValue.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Tweener.Create(null, duration, () => t => setter(startValue + (endValue - startValue) * t));
        }
    }
}

// DOTween's sub-namespaces that the game imports (UpdatePanel.cs) but takes nothing from. A namespace
// exists in a built assembly only with a type in it, so each holds one empty internal marker.
namespace DG.Tweening.Core
{
    internal static class NamespaceMarker
    {
    }
}

namespace DG.Tweening.Plugins
{
    internal static class NamespaceMarker
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    internal static class NamespaceMarker
    {
    }
}
