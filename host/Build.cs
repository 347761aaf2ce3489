// Shared helpers for building scene objects and prefabs in code, as Unity's editor would have saved them.
using System;
using UnityEngine;

namespace Host
{
    static class Build
    {
        // A new GameObject under parent at local position (x, y, 0), scale one.
        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, 0);
            go.transform.localScale = Vector3.one;
            return go;
        }

        public static T Add<T>(GameObject parent, string name, float x = 0, float y = 0) where T : Component
        {
            return Obj(name, parent, x, y).AddComponent<T>();
        }

        // A clickable object: BoxCollider, and a UIButton whose onClick calls target.method (as NGUI's inspector wires it).
        public static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method, float x = 0, float y = 0)
        {
            GameObject go = Obj(name, parent, x, y);
            go.AddComponent<BoxCollider>();
            if (target != null)
            {
                UIButton btn = go.AddComponent<UIButton>();
                EventDelegate del = new EventDelegate();
                del.target = target;
                del.methodName = method;
                btn.onClick.Add(del);
            }
            return go;
        }

        public static void Prefab(string path, Func<GameObject> make)
        {
            EngineHost.RegisterResource(path, () => { using (EngineHost.PrefabScope()) return make(); });
        }

        // Art-only placeholders: an empty GameObject named after the last path part.
        public static void Blank(params string[] paths)
        {
            foreach (string p in paths)
            {
                string name = p.Substring(p.LastIndexOf('/') + 1);
                Prefab(p, () => new GameObject(name));
            }
        }
    }
}
