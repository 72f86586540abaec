// Stand-in for DOTween (Demigiant, DG.Tweening): the Transform shortcuts of ShortcutExtensions that
// the game calls (DORotate, DOLocalPath, DOLocalMove, DOLocalMoveX/Y, DOMoveY, DOScale). Each reads
// its start value when the tween starts and writes the transform every frame until the end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>World rotation to the Euler angles: Fast takes the short way round each axis,
        /// FastBeyond360 turns through the full difference (e.g. 1440 = four turns).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Tweener.Create(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 delta = endValue - from;
                if (mode == RotateMode.Fast)
                    delta = new Vector3(ShortAngle(delta.x), ShortAngle(delta.y), ShortAngle(delta.z));
                return t => target.rotation = Quaternion.Euler(from + delta * t);
            });
        }

        private static float ShortAngle(float degrees)
        {
            float d = degrees % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Local position along straight segments from the current position through the
        /// waypoints, at constant speed along the path.</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration)
        {
            return Tweener.Create(target, duration, () =>
            {
                var points = new Vector3[path.Length + 1];
                points[0] = target.localPosition;
                Array.Copy(path, 0, points, 1, path.Length);
                var lengths = new float[points.Length];
                for (int i = 1; i < points.Length; i++)
                    lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
                float total = lengths[points.Length - 1];
                return t =>
                {
                    if (total <= 0f)
                    {
                        target.localPosition = points[points.Length - 1];
                        return;
                    }
                    float at = total * t;
                    int i = 1;
                    while (i < points.Length - 1 && lengths[i] < at) i++;
                    float segment = lengths[i] - lengths[i - 1];
                    float f = segment <= 0f ? 1f : (at - lengths[i - 1]) / segment;
                    target.localPosition = Vector3.LerpUnclamped(points[i - 1], points[i], f);
                };
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return t =>
                {
                    Vector3 p = Vector3.LerpUnclamped(from, endValue, t);
                    target.localPosition = snapping ? new Vector3(Snap(p.x, true), Snap(p.y, true), Snap(p.z, true)) : p;
                };
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, duration, () =>
            {
                float from = target.localPosition.x;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    p.x = Snap(from + (endValue - from) * t, snapping);
                    target.localPosition = p;
                };
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, duration, () =>
            {
                float from = target.localPosition.y;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    p.y = Snap(from + (endValue - from) * t, snapping);
                    target.localPosition = p;
                };
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, duration, () =>
            {
                float from = target.position.y;
                return t =>
                {
                    Vector3 p = target.position;
                    p.y = Snap(from + (endValue - from) * t, snapping);
                    target.position = p;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Create(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = Vector3.LerpUnclamped(from, endValue, t);
            });
        }

        internal static float Snap(float value, bool snapping)
        {
            return snapping ? (float)Math.Round(value) : value;
        }
    }
}
