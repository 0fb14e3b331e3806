// Stand-in for DOTween's tween types and update loop: tweens advanced each frame by a hidden driver component.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    // Numbered as DOTween numbers them: the inspector stores these as ints.
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
    }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        public float timeScale = 1f;
        internal object target;
        internal float duration, delay, time;
        internal int loops = 1, loop, frame;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool unscaled, speedBased, from, started, killed, paused;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypoint;

        internal Tween() { frame = Time.frameCount; TweenDriver.Add(this); }

        // Captures the start value (and applies From); returns the distance to travel, for speed-based tweens.
        internal virtual float Startup() => 0f;
        // Sets the target at eased progress t (0..1; beyond for overshooting eases and incremental loops).
        internal virtual void Apply(float t) { }
        internal bool TargetGone => target is UnityEngine.Object o && o == null;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (!complete) { killed = true; return; }
            if (!started) Begin();
            Finish();
        }
        public void Pause() { paused = true; }
        public void Play() { paused = false; }

        void Begin()
        {
            started = true;
            float dist = Startup();
            if (speedBased) duration = duration > 0f ? dist / duration : float.PositiveInfinity;
        }

        internal void Step(float dt)
        {
            if (!started) Begin();
            if (delay > 0f) { delay -= dt; if (delay > 0f) return; dt = -delay; delay = 0f; }
            time += dt;
            while (time >= duration)
            {
                loop++;
                if (loops >= 0 && loop >= loops) { Finish(); return; }
                if (duration <= 0f) { time = 0f; break; }
                time -= duration;
            }
            Apply(Progress(time));
        }

        float Progress(float tm)
        {
            float f = duration > 0f ? Math.Clamp(tm / duration, 0f, 1f) : 1f;
            if (loopType == LoopType.Yoyo && (loop & 1) == 1) f = 1f - f;
            float e = curve != null ? curve.Evaluate(f) : Eases.Eval(ease, f);
            return loopType == LoopType.Incremental ? e + loop : e;
        }

        void Finish()
        {
            loop = Math.Max(loops, 1) - 1;
            Apply(Progress(duration));
            killed = true;
            onComplete?.Invoke();
        }
    }

    public class Tweener : Tween { internal Tweener() { } }

    public class TweenParams
    {
        internal bool speedBased;
        public TweenParams SetSpeedBased(bool isSpeedBased = true) { speedBased = isSpeedBased; return this; }
    }

    // A tween between two values of T read and written through the target's property.
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> get; readonly Action<T> set; readonly Func<T, T, float, T> lerp; readonly Func<T, T, float> dist;
        T start, end;

        internal ValueTweener(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, float> dist)
        {
            this.target = target; this.get = get; this.set = set; this.end = end; this.duration = duration; this.lerp = lerp; this.dist = dist;
        }
        internal override float Startup()
        {
            start = get();
            if (from) { T s = start; start = end; end = s; }
            return dist(start, end);
        }
        internal override void Apply(float t) => set(lerp(start, end, t));
    }

    // DOPath: moves a transform along its current position followed by the waypoints, at even speed.
    internal sealed class PathTweener : TweenerCore<Vector3, Path, PathOptions>
    {
        readonly Transform tf; readonly Vector3[] wps; readonly PathType type; readonly int resolution;
        Path path; int wp = -1;

        internal PathTweener(Transform tf, Vector3[] wps, float duration, PathType type, PathMode mode, int resolution)
        {
            target = tf; this.tf = tf; this.wps = wps; this.duration = duration; this.type = type; this.resolution = resolution;
            // The path mode is stored but never read: lookAt in Apply always turns with a full 3D
            // LookRotation. DOTween orients by the mode, and TopDown2D and Sidescroller2D keep the
            // rotation to one plane.
            plugOptions.mode = mode;
        }
        internal override float Startup()
        {
            var pts = new List<Vector3> { tf.position };
            pts.AddRange(wps);
            if (plugOptions.isClosedPath) pts.Add(tf.position);
            path = new Path(pts.ToArray(), type, resolution, plugOptions.isClosedPath);
            return path.Length;
        }
        internal override void Apply(float t)
        {
            float len = path.Length, d = Math.Clamp(t, 0f, 1f) * len;
            tf.position = path.At(d);
            if (plugOptions.lookAt)
            {
                float a = Math.Max(plugOptions.lookAhead, 0.0001f) * len, ahead = Math.Min(d + a, len);
                Vector3 dir = path.At(ahead) - path.At(Math.Max(ahead - a, 0f));
                if (dir.magnitude > 1e-6f) tf.rotation = Quaternion.LookRotation(dir);
            }
            int w = 0;
            while (w + 1 < path.wpDist.Length && path.wpDist[w + 1] <= d) w++;
            if (w < wp) wp = w - 1;
            while (wp < w && !killed) { wp++; onWaypoint?.Invoke(wp); }
        }
    }

    // The hidden component whose Update drives every live tween, as DOTween's own does.
    internal sealed class TweenDriver : MonoBehaviour
    {
        static TweenDriver self;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (self == null)
            {
                tweens.RemoveAll(x => x.TargetGone);
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                self = go.AddComponent<TweenDriver>();
            }
            tweens.Add(t);
        }

        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (!t.killed && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
            return n;
        }

        void Update()
        {
            int n = tweens.Count;
            for (int i = 0; i < n; i++)
            {
                Tween t = tweens[i];
                if (t.killed || t.paused || t.frame >= Time.frameCount) continue;
                if (t.TargetGone) { t.killed = true; continue; }
                try { t.Step((t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime) * t.timeScale); }
                catch (Exception e) { Debug.LogError(e.ToString()); }
            }
            tweens.RemoveAll(x => x.killed);
        }
    }

    // Penner's ease curves: each family has an In curve; Out and InOut are derived from it.
    internal static class Eases
    {
        internal static float Eval(Ease e, float t)
        {
            if (e == Ease.Unset) e = Ease.OutQuad;
            int k = (int)e - (int)Ease.InSine;
            if (k < 0 || k >= 30) return t; // Linear, and the Flash family approximated as linear
            int f = k / 3;
            switch (k % 3)
            {
                case 0: return In(f, t);
                case 1: return 1f - In(f, 1f - t);
                default: return t < 0.5f ? In(f, 2f * t) / 2f : 1f - In(f, 2f - 2f * t) / 2f;
            }
        }

        // f: 0 Sine, 1 Quad, 2 Cubic, 3 Quart, 4 Quint, 5 Expo, 6 Circ, 7 Elastic, 8 Back, 9 Bounce.
        static float In(int f, float t)
        {
            const float s = 1.70158f, p = 0.3f;
            switch (f)
            {
                case 0: return 1f - MathF.Cos(t * MathF.PI / 2f);
                case 5: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
                case 6: return 1f - MathF.Sqrt(Math.Max(0f, 1f - t * t));
                case 7: return t <= 0f || t >= 1f ? t : -MathF.Pow(2f, 10f * (t - 1f)) * MathF.Sin((t - 1f - p / 4f) * 2f * MathF.PI / p);
                case 8: return t * t * ((s + 1f) * t - s);
                case 9: return 1f - OutBounce(1f - t);
                default: return MathF.Pow(t, f + 1);
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d; return n * t * t + 0.984375f;
        }
    }
}

namespace DG.Tweening.Core
{
    // The type DOPath returns; callers only chain on it or hold it as Tween.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        internal TPlugOptions plugOptions;
        internal TweenerCore() { }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
        internal PathMode mode;
        internal bool isClosedPath, lookAt;
        internal float lookAhead;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // A path sampled into a polyline (CatmullRom segments subdivided by the resolution), measured along its length.
    public class Path
    {
        readonly List<Vector3> pts = new List<Vector3>();
        readonly List<float> dist = new List<float>();
        internal readonly float[] wpDist;
        internal float Length => dist[dist.Count - 1];

        internal Path(Vector3[] w, PathType type, int resolution, bool closed)
        {
            int n = w.Length, steps = type == PathType.CatmullRom ? Math.Max(resolution, 1) : 1;
            wpDist = new float[n];
            Add(w[0]);
            for (int i = 0; i + 1 < n; i++)
            {
                Vector3 p0 = i > 0 ? w[i - 1] : closed && n > 2 ? w[n - 2] : w[0], p1 = w[i], p2 = w[i + 1];
                Vector3 p3 = i + 2 < n ? w[i + 2] : closed && n > 2 ? w[1] : w[n - 1];
                for (int k = 1; k <= steps; k++)
                {
                    float t = k / (float)steps, t2 = t * t, t3 = t2 * t;
                    Add(steps == 1 ? p2 : (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f);
                }
                wpDist[i + 1] = Length;
            }
        }

        void Add(Vector3 p)
        {
            dist.Add(pts.Count == 0 ? 0f : Length + (p - pts[pts.Count - 1]).magnitude);
            pts.Add(p);
        }

        internal Vector3 At(float d)
        {
            if (pts.Count < 2) return pts[0];
            int k = 1;
            while (k < pts.Count - 1 && dist[k] < d) k++;
            float seg = dist[k] - dist[k - 1], f = seg > 0f ? Math.Clamp((d - dist[k - 1]) / seg, 0f, 1f) : 1f;
            return pts[k - 1] + (pts[k] - pts[k - 1]) * f;
        }
    }
}
