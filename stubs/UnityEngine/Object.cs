// Stand-in for Unity's UnityEngine.Object and the script attributes, written for this project's scripts:
// destroyed objects compare equal to null; Instantiate deep-copies a GameObject hierarchy as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string mName = "";

        public virtual string name { get { return mName; } set { mName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override bool Equals(object other)
        {
            return other == null || other is Object ? this == (Object)other : false;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        internal virtual Object Clone()
        {
            Object copy = (Object)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }

        /// <summary>A copy named "name(Clone)": a GameObject (or a component's whole GameObject) is deep-copied into the scene.</summary>
        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null); }

        public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null); }

        /// <summary>Effective at the end of the frame (or t seconds later).</summary>
        public static void Destroy(Object obj, float t = 0f) { World.Destroy(obj, t); }

        public static void DestroyImmediate(Object obj) { World.DestroyNow(obj); }

        /// <summary>Keeps the object's root GameObject through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            // The flag goes on the hierarchy's root even when target is a child object or its
            // component; Unity applies DontDestroyOnLoad only to root GameObjects and warns for a
            // child.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Objects of type on the active GameObjects of the scene.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in World.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// Unity's serialization rules for Instantiate and new components: serialized fields are public or [SerializeField]
    /// (or auto-property backing fields), not static, const, readonly or [NonSerialized], of a serializable type.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Copies and empty fills stop nesting at depth 7 in this stub, while Unity's serializer
        /// has a depth limit of 10.
        /// </summary>
        const int MaxDepth = 7;
        static readonly Dictionary<Object, Object> NoMap = new Dictionary<Object, Object>();

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (go == null && original is Component) go = ((Component)original).gameObject;
            if (go == null)
            {
                // A non-GameObject asset gets a shallow MemberwiseClone here, so its reference
                // fields are shared with the original; Unity's Instantiate copies the serialized
                // data, giving the copy its own instances of plain serializable classes.
                Object asset = original.Clone();
                asset.name = original.name + "(Clone)";
                return asset;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            World.deferDepth++;
            try
            {
                root = CopyTree(go, map);
                root.name = go.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
                if (parent != null) root.transform.SetParent(parent, false);
            }
            finally { World.deferDepth--; }
            if (World.deferDepth == 0) World.ActivateTree(root);
            Object result;
            return map.TryGetValue(original, out result) ? result : root;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfField = src.activeSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            src.transform.CopyLocalTo(dst.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)copy).enabled = b.enabled;
                World.Attach(dst, copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
                if (!child.gameObject.destroyed) CopyTree(child.gameObject, map).transform.SetParent(dst.transform, false);
            return dst;
        }

        /// <summary>Gives a new component's null serialized fields empty values, as Unity's serializer never leaves them null.</summary>
        internal static void Fill(Component c) { CopyFields(c, c, c.GetType(), NoMap, 0); }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                    if (IsSerialized(f)) f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            // Here every auto-property backing field counts as serialized, whatever its
            // visibility; in Unity a backing field is serialized only when it is marked with
            // field: SerializeField.
            bool visible = f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.Name.EndsWith(">k__BackingField");
            return visible && IsSerializable(f.FieldType);
        }

        static bool IsSerializable(Type t)
        {
            // Every value type passes here, including structs without [Serializable]; Unity
            // serializes a custom struct only when it carries [Serializable].
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return IsPlainSerializable(t);
        }

        static bool IsPlainSerializable(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object Copy(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return depth < MaxDepth ? Empty(declared, depth) : null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (depth >= MaxDepth) return null;
            if (t.IsArray)
            {
                Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return r;
            }
            if (v is IList && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) r.Add(Copy(x, t.GetGenericArguments()[0], map, depth + 1));
                return r;
            }
            object copy = Activator.CreateInstance(t, true);
            CopyFields(v, copy, t, map, depth + 1);
            return copy;
        }

        static object Empty(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (!IsPlainSerializable(t) || t.GetConstructor(Type.EmptyTypes) == null) return null;
            object x = Activator.CreateInstance(t);
            CopyFields(x, x, t, NoMap, depth + 1);
            return x;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// The item name is ignored in this stub; in Unity the editor uses it to add an item to the
        /// component's context menu.
        /// </summary>
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    /// <summary>AddComponent adds the required components that are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type[] types;
        public RequireComponent(Type requiredComponent) { types = new[] { requiredComponent }; }
    }
}
