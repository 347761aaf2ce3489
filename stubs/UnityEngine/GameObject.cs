// Stand-in for Unity's GameObject, written for this project's scripts: a named node of the hierarchy with its
// components, active state, tag and layer, found by name and reached by SendMessage/BroadcastMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, keepOnLoad, activeSelfField = true;

        public GameObject() : this("New Game Object") { }

        /// <summary>A new root object: in the scene, or a prefab asset inside EngineHost.PrefabScope.</summary>
        public GameObject(string name)
        {
            this.name = name;
            World.Register(this);
            transform = new Transform();
            World.Attach(this, transform);
        }

        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfField; } }

        public bool activeInHierarchy
        {
            get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>OnEnable/OnDisable for the behaviours whose hierarchy state changes; deactivation stops their coroutines.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was == activeInHierarchy) return;
            if (value) World.ActivateTree(this);
            else World.DeactivateTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Awake and OnEnable run at once when the object is active in the scene; Start comes before its first Update.</summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in r.types)
                    if (GetComponent(t) == null) AddComponent(t);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Cloner.Fill(c);
            World.Attach(this, c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return Collect<T>(false, true); }

        /// <summary>This object's and its descendants' components, depth first; inactive objects only with includeInactive.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(includeInactive, false); }

        T[] Collect<T>(bool includeInactive, bool selfOnly)
        {
            List<T> found = new List<T>();
            Collect(this, typeof(T), includeInactive || selfOnly, selfOnly, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, Type type, bool includeInactive, bool selfOnly, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (!c.destroyed && type.IsInstanceOfType(c)) found.Add((T)(object)c);
            if (selfOnly) return;
            foreach (Transform t in go.transform.children) Collect(t.gameObject, type, includeInactive, false, found);
        }

        /// <summary>An active scene object by name, or by path "A/B" (a leading '/' means A is a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in World.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!name.StartsWith("/") || t == null)) return go;
            }
            return null;
        }

        /// <summary>Calls methodName (any visibility) on every component here; missing receivers are ignored.</summary>
        public void SendMessage(string methodName) { World.Send(this, methodName, null, false, false); }
        public void SendMessage(string methodName, SendMessageOptions options) { World.Send(this, methodName, null, false, options == SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            World.Send(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);
        }

        /// <summary>SendMessage to this object and every active descendant.</summary>
        public void BroadcastMessage(string methodName, object parameter) { Broadcast(this, methodName, parameter, true); }

        static void Broadcast(GameObject go, string name, object arg, bool hasArg)
        {
            if (!go.activeInHierarchy) return;
            World.Send(go, name, arg, hasArg, false);
            foreach (Transform t in go.transform.children.ToArray()) Broadcast(t.gameObject, name, arg, hasArg);
        }
    }
}
