// Stand-in for Unity's player loop: the stand-in's own entry that a start program or test steps frame by frame.
// It sends Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable and OnDestroy as Unity does,
// runs coroutines and Invoke, and destroys objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Invocation { public MonoBehaviour target; public string method; public float at, rate; }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public const float DefaultFrameTime = 1f / 30f;

        /// <summary>Runs one frame of dt seconds (unscaled).</summary>
        public static void Step(float dt = DefaultFrameTime)
        {
            Time.BeginFrame(dt);
            Input.BeginFrame();
            SceneManagement.SceneManager.ProcessPending();
            foreach (var mb in behaviours.ToArray())
                if (mb.isOn && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            // FixedUpdate runs exactly once per Step with a nonzero deltaTime, and
            // Time.fixedDeltaTime is never read; Unity runs it zero or more times per frame by
            // fixed steps and reports fixedDeltaTime as deltaTime inside it, which this stub does
            // not.
            if (Time.deltaTime > 0f) SendAll("FixedUpdate");
            SendAll("Update");
            RunCoroutines(false);
            RunInvocations();
            SendAll("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
        }

        public static void Steps(int frames, float dt = DefaultFrameTime)
        {
            for (int i = 0; i < frames; i++) Step(dt);
        }

        /// <summary>Destroys every object, scene or not, and resets time: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in GameObject.all.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            GameObject.all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invocations.Clear();
            pendingDestroys.Clear();
            Time.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
        }

        static void SendAll(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.isOn && mb.started && !mb.destroyed) Send(mb, message);
        }

        internal static object Send(Component c, string message, params object[] args)
        {
            var type = c.GetType();
            if (!messages.TryGetValue((type, message), out var m))
                messages[(type, message)] = m = c is MonoBehaviour ? MonoBehaviour.FindMethod(type, message) : null;
            if (m == null || m.GetParameters().Length != args.Length) return null;
            try { return m.Invoke(c, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        internal static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            if (c is Transform t && go.components.Count == 0) go.components.Add(t);
            else go.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            Refresh(c);
        }

        internal static void ReplaceTransform(GameObject go, RectTransform rt)
        {
            var old = go.transform;
            rt.owner = go;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            foreach (var child in old.children) { child.parentTransform = rt; rt.children.Add(child); }
            go.components[0] = rt;
            old.destroyed = true;
        }

        /// <summary>Brings one component's Awake/OnEnable/OnDisable state in line with its object's.</summary>
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.owner == null) return;
            bool active = c.owner.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed) return;
                active = c.owner.activeInHierarchy;
            }
            bool on = active && (!(c is Behaviour b) || b.enabled);
            if (on == c.isOn) return;
            c.isOn = on;
            if (on) Send(c, "OnEnable");
            else
            {
                Send(c, "OnDisable");
                if (c is Animator animator) animator.Rewind();
                if (!c.owner.activeInHierarchy && c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
        }

        internal static void RefreshTree(Transform root)
        {
            var list = new List<Component>();
            Gather(root, list);
            foreach (var c in list) Refresh(c);
        }

        static void Gather(Transform t, List<Component> list)
        {
            list.AddRange(t.gameObject.components);
            foreach (var child in t.children.ToArray()) Gather(child, list);
        }

        internal static void ScheduleDestroy(Object obj, float delay) => pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));

        static void RunDestroys()
        {
            var due = pendingDestroys.FindAll(p => p.Value <= Time.time);
            pendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (var pair in due)
                if (pair.Key) DestroyNow(pair.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            var list = new List<Component>();
            if (obj is GameObject go) Gather(go.transform, list);
            else if (obj is Component c && !(c is Transform)) list.Add(c);
            else if (obj is Transform) return;
            foreach (var c in list)
                if (c.isOn) { c.isOn = false; Send(c, "OnDisable"); }
            foreach (var c in list)
            {
                if (c.awoken) Send(c, "OnDestroy");
                if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); behaviours.RemoveAll(x => ReferenceEquals(x, mb)); CancelInvoke(mb, null); }
                c.destroyed = true;
                if (!(c is Transform)) c.owner.components.RemoveAll(x => ReferenceEquals(x, c));
                if (c is Transform t) { t.owner.destroyed = true; GameObject.all.RemoveAll(x => ReferenceEquals(x, t.owner)); }
            }
            if (obj is GameObject g)
            {
                var p = g.transform.parentTransform;
                p?.children.RemoveAll(x => ReferenceEquals(x, g.transform));
                g.transform.parentTransform = null;
            }
            obj.destroyed = true;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate) =>
            invocations.Add(new Invocation { target = target, method = method, at = Time.time + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour target, string method) =>
            invocations.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour target, string method) =>
            invocations.Exists(i => i.target == (object)target && i.method == method);

        static void RunInvocations()
        {
            foreach (var i in invocations.ToArray())
            {
                if (i.target.destroyed) { invocations.Remove(i); continue; }
                if (i.at > Time.time) continue;
                if (i.rate >= 0f) i.at += Math.Max(i.rate, 1e-4f); else invocations.Remove(i);
                var m = MonoBehaviour.FindMethod(i.target.GetType(), i.method);
                try { m.Invoke(i.target, null); }
                catch (TargetInvocationException e) { LogException(e.InnerException); }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToArray())
                if (!c.done && c.Ready(endOfFrame)) c.Advance();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This is the sum of the dt values passed to Step, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        static float levelLoadTime;

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // Unlike Unity's deltaTime, which Time.maximumDeltaTime caps, dt is not capped here,
            // so Step(5f) moves time by the whole 5 seconds times timeScale.
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
        }

        internal static void LevelLoaded() => levelLoadTime = time;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = levelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
