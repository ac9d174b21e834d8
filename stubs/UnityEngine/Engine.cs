// Not part of Unity's API: the host side of the engine stand-in. It keeps the scene's objects, runs
// the frame (Start, FixedUpdate steps of 0.02 s, Update, coroutines and Invoke timers, LateUpdate,
// tweens, destroys, a pending scene load), and lets a host (the example, the tests) reset the
// engine, step frames and make prefabs that live outside the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        const double Eps = 1e-6;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double at, float rate)> invokes =
            new List<(MonoBehaviour, string, double, float)>();
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;

        /// <summary>Drops every object and puts the engine, time, input, saved prefs and the stand-ins back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
                foreach (Component c in go.components) c.destroyed = go.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            frame = 0;
            Time.Reset();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Screen.Reset();
            Random.InitState(0);
            AudioListener.volume = 1;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Physics2D.autoSyncTransforms = false;
            Physics2D.queriesHitTriggers = Physics2D.queriesStartInColliders = true;
            RenderSettings.skybox = null;
            SceneManager.Reset();
            DG.Tweening.DOTween.Clear();
            AndroidJavaObject.Reset();
            AdsControl.requests = 0;
            AdsControl.Instance = null;
        }

        /// <summary>A prefab: an object outside the scene, copied by Instantiate; children parented to it join it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>Runs one frame of dt seconds (unscaled).</summary>
        public static void Step(float dt = 1f / 60f)
        {
            frame++;
            Time.Advance(dt);
            RunStarts();
            Time.fixedAccum += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (Time.fixedAccum >= FixedStep - Eps)
            {
                Time.fixedAccum -= FixedStep;
                Time.deltaTime = FixedStep;
                CallAll("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            CallAll("Update");
            RunCoroutines();
            RunInvokes();
            CallAll("LateUpdate");
            DG.Tweening.DOTween.Update(Time.deltaTime);
            RunDestroys();
            SceneManager.FinishLoad();
            Input.EndFrame();
        }

        /// <summary>Runs frames of dt seconds until the given unscaled time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            int n = (int)Math.Round(seconds / dt);
            for (int i = 0; i < n; i++) Step(dt);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static GameObject[] SceneObjects() => objects.ToArray();

        internal static void MakeAsset(GameObject go)
        {
            foreach (GameObject g in go.transform.Subtree())
            {
                g.isAsset = true;
                objects.Remove(g);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var pending = Behaviours().Where(b => b.awoken && !b.started && b.isActiveAndEnabled).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour b in pending)
                {
                    if (b.started || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    if (CallMessage(b, "Start", null) is IEnumerator routine) StartCoroutine(b, routine);
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled) CallMessage(b, message, null);
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message method by name, as Unity does; returns what it returned.</summary>
        internal static object CallMessage(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            if (Advance(co)) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner) co.stopped = true;
        }

        /// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
        static bool Advance(Coroutine co)
        {
            if (!co.routine.MoveNext()) return false;
            co.resumeFrame = frame + 1;
            co.resumeTime = co.resumeRealtime = 0;
            // Only WaitForSeconds and WaitForSecondsRealtime are recognised here. Any other
            // yielded value, including a Coroutine returned by StartCoroutine, just resumes on the
            // next frame. In Unity, yielding a coroutine waits until that coroutine finishes.
            if (co.routine.Current is WaitForSeconds w) co.resumeTime = Time.timeD + w.seconds;
            else if (co.routine.Current is WaitForSecondsRealtime r) co.resumeRealtime = Time.unscaledD + r.seconds;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.stopped || co.owner.destroyed) { coroutines.Remove(co); continue; }
                if (frame < co.resumeFrame || Time.timeD < co.resumeTime - Eps || Time.unscaledD < co.resumeRealtime - Eps) continue;
                if (!Advance(co)) coroutines.Remove(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) =>
            invokes.Add((owner, method, Time.timeD + delay, rate));

        static void RunInvokes()
        {
            foreach (var entry in invokes.ToList())
            {
                if (entry.owner.destroyed) { invokes.Remove(entry); continue; }
                if (Time.timeD < entry.at - Eps) continue;
                invokes.Remove(entry);
                if (entry.rate >= 0) invokes.Add((entry.owner, entry.method, entry.at + entry.rate, entry.rate));
                CallMessage(entry.owner, entry.method, null);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add((obj, Time.timeD + delay));

        static void RunDestroys()
        {
            foreach (var d in destroys.ToList())
            {
                if (Time.timeD < d.at - Eps) continue;
                destroys.Remove(d);
                if (d.target) DestroyNow(d.target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                List<GameObject> subtree = go.transform.Subtree().ToList();
                foreach (GameObject g in subtree)
                {
                    bool active = g.activeInHierarchy;
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                        EndBehaviour(b, active);
                }
                foreach (GameObject g in subtree)
                {
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b) EndBehaviour(b, c.gameObject.activeInHierarchy);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void EndBehaviour(MonoBehaviour b, bool active)
        {
            if (b.destroyed) return;
            StopCoroutines(b);
            if (active && b.awoken && b.enabled) CallMessage(b, "OnDisable", null);
            if (b.awoken) CallMessage(b, "OnDestroy", null);
        }

        /// <summary>Instantiate: copies the hierarchy, pointing references inside it at the copy.</summary>
        internal static T Clone<T>(T original, Transform parent, bool worldPose, (Vector3 pos, Quaternion rot)? pose) where T : Object
        {
            // Anything other than a GameObject or a component throws here. In Unity, Instantiate
            // also copies other objects, such as ScriptableObjects and materials.
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new NotSupportedException("Instantiate copies only objects and components");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component src, Component dst)>();
            GameObject copy = CopyObject(srcRoot, null, map, pairs);
            copy.name = srcRoot.name + "(Clone)";
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);

            if (parent != null) copy.transform.SetParent(parent, false);
            if (worldPose)
            {
                copy.transform.position = pose.Value.pos;
                copy.transform.rotation = pose.Value.rot;
            }
            else if (parent == null)
            {
                copy.transform.position = srcRoot.transform.position;
                copy.transform.rotation = srcRoot.transform.rotation;
            }
            foreach (GameObject g in copy.transform.Subtree().ToList())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                        if (!b.destroyed) b.Activate();
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { tag = src.tag };
            dst.SetActiveSilently(src.activeSelf);
            map[src] = dst;
            map[src.transform] = dst.transform;
            if (parent != null) dst.transform.SetParent(parent, false);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledSilently(b.enabled);
                dst.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in src.transform.children.ToList())
                CopyObject(child.gameObject, dst.transform, map, pairs);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Assembly stubs = typeof(Object).Assembly;
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (t.Assembly != stubs && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, MapValue(f.GetValue(src), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
                    Array copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                    return copy;
                case Events.UnityEventBase e:
                    // The copy gets a fresh, empty event of the same type, so listeners on the
                    // original are lost. Unity copies an event's persistent, serialized listeners
                    // along with it.
                    return Activator.CreateInstance(e.GetType());
                default:
                    // Other values are passed through unchanged. A List of objects is not remapped
                    // to the copy, and an instance of a plain serializable class ends up shared by
                    // the original and the copy. Unity serializes both, so the copy gets its own
                    // instance with remapped references.
                    return value;
            }
        }
    }
}
