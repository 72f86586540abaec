// Stand-in for DOTween's DOTweenModuleUI (Demigiant, DG.Tweening; the UI source module shipped with
// DOTween): DOColor on Text, DOFade on CanvasGroup and DOValue on Slider, moved over the engine clock.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return Tweener.Create(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = new Color(
                    from.r + (endValue.r - from.r) * t,
                    from.g + (endValue.g - from.g) * t,
                    from.b + (endValue.b - from.b) * t,
                    from.a + (endValue.a - from.a) * t);
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tweener.Create(target, duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = from + (endValue - from) * t;
            });
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, duration, () =>
            {
                float from = target.value;
                return t => target.value = ShortcutExtensions.Snap(from + (endValue - from) * t, snapping);
            });
        }
    }
}
