// Stand-in for Unity's engine loop (not Unity API), written for this project's scripts: EngineHost is the
// host's handle on the stand-in world; World keeps the scene objects and runs Unity's script messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>Not Unity API: the host's handle on the stand-in world.</summary>
    public static class EngineHost
    {
        static EngineHost() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }

        /// <summary>Debug.Log* output (warnings and errors are prefixed); default Console.WriteLine.</summary>
        public static Action<string> LogSink = Console.WriteLine;

        /// <summary>PlayerPrefs file path; PlayerPrefs keeps nothing on disk while it is null.</summary>
        public static string PrefsFile { get; set; }

        public static string ActiveScene { get { return World.activeScene; } }

        /// <summary>All live scene GameObjects (inactive ones too), in creation order.</summary>
        public static IEnumerable<GameObject> SceneObjects { get { return World.objects.ToArray(); } }

        /// <summary>Fresh world: every object is dropped (without OnDisable/OnDestroy), registrations, time, input and prefs cache cleared.</summary>
        public static void Reset()
        {
            foreach (GameObject go in World.objects.ToArray()) World.Drop(go);
            World.objects.Clear();
            World.behaviours.Clear();
            World.pending.Clear();
            World.timed.Clear();
            World.scenes.Clear();
            World.resources.Clear();
            World.loaded.Clear();
            World.pendingScene = null;
            World.activeScene = "";
            World.prefabDepth = World.deferDepth = 0;
            Scheduler.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
        }

        public static void RegisterScene(string name, Action build) { World.scenes[name] = build; }

        /// <summary>factory runs at the first Resources.Load of path, inside a PrefabScope; the result is cached.</summary>
        public static void RegisterResource(string path, Func<Object> factory) { World.resources[path] = factory; }

        /// <summary>Immediate: destroys the roots not kept by DontDestroyOnLoad, then builds the scene.
        /// Awake/OnEnable of the built objects run after build returns, as after Unity's scene load.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!World.scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (GameObject go in World.objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) World.DestroyNow(go);
            World.activeScene = name;
            World.deferDepth++;
            try { build(); }
            finally
            {
                World.deferDepth--;
                if (World.deferDepth == 0)
                    foreach (GameObject go in World.objects.ToArray())
                        if (go.transform.parent == null) World.ActivateTree(go);
            }
        }

        /// <summary>One frame: Start, Update, coroutines and invokes, LateUpdate, end of frame
        /// (WaitForEndOfFrame, pending Destroy, pending scene load).</summary>
        public static void Frame(float realDeltaTime)
        {
            Time.Advance(realDeltaTime);
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in World.behaviours.ToArray())
                {
                    if (b.started || !b.isOn) continue;
                    b.started = any = true;
                    IEnumerator e = World.Call(b, "Start") as IEnumerator;
                    if (e != null) b.StartCoroutine(e);
                }
            }
            World.Broadcast("Update");
            Scheduler.Run(false);
            Scheduler.RunInvokes();
            World.Broadcast("LateUpdate");
            Scheduler.Run(true);
            World.EndOfFrame();
        }

        /// <summary>GameObjects made inside the using block are prefab assets: outside the scene, no messages, not found.</summary>
        public static IDisposable PrefabScope()
        {
            World.prefabDepth++;
            return new Scope();
        }

        sealed class Scope : IDisposable
        {
            bool done;
            public void Dispose() { if (!done) { done = true; World.prefabDepth--; } }
        }

        public static void SetMouseButton(int button, bool down) { Input.Set(button, down); }
    }

    /// <summary>The stand-in's scene: objects, behaviours, destroy queue, scenes, resources and message calls.</summary>
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static readonly List<KeyValuePair<double, Object>> timed = new List<KeyValuePair<double, Object>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static string activeScene = "", pendingScene;
        internal static int prefabDepth, deferDepth;

        // .xls files need the code pages that Unity's runtime has; whichever of World and EngineHost is used first registers them.
        static World() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }

        internal static void Register(GameObject go)
        {
            go.inScene = prefabDepth == 0;
            if (go.inScene) objects.Add(go);
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && go.inScene) behaviours.Add(b);
            if (go.inScene && go.activeInHierarchy)
            {
                if (b != null) Wake(b);
                else if (c is AudioSource && deferDepth == 0) ((AudioSource)c).Activate(true);
            }
        }

        /// <summary>Awake once, then OnEnable when enabled; the GameObject is active in the scene.</summary>
        internal static void Wake(MonoBehaviour b)
        {
            if (deferDepth > 0 || b.destroyed) return;
            if (!b.awakened)
            {
                b.awakened = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.isOn && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.isOn = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Sleep(MonoBehaviour b)
        {
            if (!b.isOn) return;
            b.isOn = false;
            Call(b, "OnDisable");
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.inScene || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour) Wake((MonoBehaviour)c);
                else if (c is AudioSource && deferDepth == 0) ((AudioSource)c).Activate(true);
            }
            foreach (Transform t in go.transform.children.ToArray()) ActivateTree(t.gameObject);
        }

        internal static void DeactivateTree(GameObject go)
        {
            if (!go.inScene || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is AudioSource) ((AudioSource)c).Activate(false);
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null) continue;
                Sleep(b);
                Scheduler.StopAll(b);
            }
            foreach (Transform t in go.transform.children.ToArray()) DeactivateTree(t.gameObject);
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isOn && !b.destroyed) Call(b, message);
        }

        internal static void Destroy(Object o, float t)
        {
            if (o == null) return;
            if (t > 0f) timed.Add(new KeyValuePair<double, Object>(Time.now + t, o));
            else if (!pending.Contains(o)) pending.Add(o);
        }

        internal static void EndOfFrame()
        {
            for (int i = timed.Count - 1; i >= 0; i--)
                if (timed[i].Key <= Time.now) { pending.Add(timed[i].Value); timed.RemoveAt(i); }
            while (pending.Count > 0)
            {
                Object o = pending[0];
                pending.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                EngineHost.LoadScene(name);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            GameObject go = o as GameObject;
            Component c = o as Component;
            if (go != null)
            {
                if (go.activeInHierarchy) DeactivateTree(go);
                Transform p = go.transform.parent;
                Kill(go);
                if (p != null) p.children.Remove(go.transform);
            }
            else if (c is Transform) Debug.LogError("Destroying the transform component is not allowed");
            else if (c != null)
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null)
                {
                    Sleep(b);
                    Scheduler.StopAll(b);
                    Scheduler.CancelInvokes(b, null);
                    if (b.awakened) Call(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                c.destroyed = true;
                if (c.gameObject != null) c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>OnDestroy for the woken behaviours of go and below, then marks them all destroyed.</summary>
        static void Kill(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.destroyed)
                {
                    Scheduler.StopAll(b);
                    Scheduler.CancelInvokes(b, null);
                    if (b.awakened) Call(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
        }

        /// <summary>Marks go and below destroyed without calling any script.</summary>
        internal static void Drop(GameObject go)
        {
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            foreach (Transform t in go.transform.children) Drop(t.gameObject);
        }

        // ---- calling script methods by name (any visibility, declared on the class or a base class) ----

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>The method name on type t taking no argument (withArg false) or, preferably, one (withArg true).</summary>
        internal static MethodInfo Find(Type t, string name, bool withArg)
        {
            var key = (t, name, withArg);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type x = t; x != null && found == null && x.Namespace != "UnityEngine"; x = x.BaseType)
            {
                foreach (MethodInfo m in x.GetMethods(Flags))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name != name || n > 1 || m.ContainsGenericParameters) continue;
                    if (found == null || n == (withArg ? 1 : 0)) found = m;
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a parameterless message; exceptions are logged, as Unity does.</summary>
        internal static object Call(Component c, string name)
        {
            MethodInfo m = Find(c.GetType(), name, false);
            return m == null ? null : Invoke(c, m, null, false);
        }

        internal static object Invoke(object target, MethodInfo m, object arg, bool hasArg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (!hasArg || (arg == null && pt.IsValueType)) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                args = new object[] { arg };
            }
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        /// <summary>SendMessage on one GameObject: every component that has the method gets it (inactive objects get nothing).</summary>
        internal static void Send(GameObject go, string name, object arg, bool hasArg, bool require)
        {
            if (go == null || !go.activeInHierarchy) return;
            bool any = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                MethodInfo m = Find(c.GetType(), name, hasArg);
                if (m == null) continue;
                any = true;
                Invoke(c, m, arg, hasArg);
            }
            if (!any && require) Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
        }
    }
}
