// Stand-in for DOTween's shortcut (DO*) and settings (chained Set*/On*) extension methods.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly Func<Vector3, Vector3, float, Vector3> V3 = (a, b, t) => a + (b - a) * t;
        static readonly Func<Vector3, Vector3, float> D3 = (a, b) => (b - a).magnitude;
        static readonly Func<float, float, float, float> F1 = (a, b, t) => a + (b - a) * t;
        static readonly Func<float, float, float> D1 = (a, b) => Math.Abs(b - a);

        static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            new ValueTweener<Vector3>(target, get, set, end, duration, V3, D3);
        static Tweener To(object target, Func<float> get, Action<float> set, float end, float duration) =>
            new ValueTweener<float>(target, get, set, end, duration, F1, D1);
        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;

        // Euler tween: Fast turns each axis the shortest way; FastBeyond360 interpolates the raw euler values.
        static Tweener Rotate(Transform tf, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, RotateMode mode)
        {
            // Only FastBeyond360 is handled apart here. WorldAxisAdd and LocalAxisAdd fall through
            // to the shortest-way turn to endValue. DOTween instead treats endValue in those modes
            // as a rotation added to the current one around world or local axes.
            if (mode == RotateMode.FastBeyond360) return To(tf, get, set, end, duration);
            Func<Vector3, Vector3, Vector3> delta = (a, b) => new Vector3(Wrap(b.x - a.x), Wrap(b.y - a.y), Wrap(b.z - a.z));
            return new ValueTweener<Vector3>(tf, get, set, end, duration, (a, b, t) => a + delta(a, b) * t, (a, b) => delta(a, b).magnitude);
        }
        static float Wrap(float d) { d %= 360f; return d > 180f ? d - 360f : d < -180f ? d + 360f : d; }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            To(t, () => t.position.x, x => { Vector3 p = t.position; p.x = x; t.position = p; }, endValue, duration);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            To(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue, duration);
        public static Tweener DOMoveZ(this Transform t, float endValue, float duration) =>
            To(t, () => t.position.z, z => { Vector3 p = t.position; p.z = z; t.position = p; }, endValue, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            To(t, () => t.localPosition, v => t.localPosition = Snap(v, snapping), endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            To(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            To(t, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            DOScale(t, new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            To(t, () => t.localScale.x, x => { Vector3 s = t.localScale; s.x = x; t.localScale = s; }, endValue, duration);
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, () => t.localEulerAngles, v => t.localRotation = Quaternion.Euler(v), endValue, duration, mode);

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform t, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10) =>
            new PathTweener(t, path, duration, pathType, pathMode, resolution);

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
            To(t, () => new Vector3(t.anchoredPosition.x, t.anchoredPosition.y, 0f), v => { v = Snap(v, snapping); t.anchoredPosition = new Vector2(v.x, v.y); },
                new Vector3(endValue.x, endValue.y, 0f), duration);
        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration, bool snapping = false) =>
            To(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = Snap(v, snapping), endValue, duration);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            new ValueTweener<Color>(target, () => target.color, c => target.color = c, endValue, duration,
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t),
                (a, b) => MathF.Sqrt((b.r - a.r) * (b.r - a.r) + (b.g - a.g) * (b.g - a.g) + (b.b - a.b) * (b.b - a.b) + (b.a - a.a) * (b.a - a.a)));

        // Kills the tweens of this target; with complete, each jumps to its end and fires OnComplete first.
        public static int DOKill(this Component target, bool complete = false) => TweenDriver.Kill(target, complete);
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { t.onWaypoint = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.curve = animCurve; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        /// <summary>
        /// This copies only speedBased, the one setting this stub's TweenParams holds. DOTween's
        /// SetAs copies every setting of a TweenParams.
        /// </summary>
        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween { t.speedBased = tweenParams.speedBased; return t; }
        /// <summary>
        /// In this stub, start and end are swapped only when the tween first steps. Until then,
        /// including any delay, the target keeps its current value. DOTween's From sets the target
        /// to the from value at once.
        /// </summary>
        public static T From<T>(this T t) where T : Tweener { t.from = true; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath)
        {
            t.plugOptions.isClosedPath = closePath;
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead)
        {
            t.plugOptions.lookAt = true;
            t.plugOptions.lookAhead = lookAhead;
            return t;
        }
    }
}
