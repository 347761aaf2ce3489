// Stand-in for Unity's Component, Behaviour and Transform, written for this project's scripts: components reach
// their GameObject; Transform keeps local position, scale and rotation and the parent/child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return ReferenceEquals(gameObject, null) ? base.name : gameObject.name; }
            set { if (ReferenceEquals(gameObject, null)) base.name = value; else gameObject.name = value; }
        }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;

        /// <summary>For a MonoBehaviour on an active scene object, turning it on or off calls OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b == null || gameObject == null || !gameObject.inScene || !gameObject.activeInHierarchy) return;
                if (value) World.Wake(b);
                else World.Sleep(b);
            }
        }
    }

    /// <summary>
    /// Position, scale and rotation relative to the parent; world values go through every parent. Rotation is kept
    /// as Euler angles in [0, 360), as localEulerAngles reads back.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform mParent;
        Vector3 mPos, mScale = Vector3.one, mEuler;

        internal Transform() { }

        public Vector3 localPosition { get { return mPos; } set { mPos = value; } }
        public Vector3 localScale { get { return mScale; } set { mScale = value; } }

        public Vector3 localEulerAngles
        {
            get { return mEuler; }
            // This stub keeps the angles as set, wrapped to [0, 360). Unity stores a quaternion,
            // so a value such as (100, 0, 0) reads back as (80, 180, 180).
            set { mEuler = new Vector3(Mathf.Repeat(value.x, 360f), Mathf.Repeat(value.y, 360f), Mathf.Repeat(value.z, 360f)); }
        }

        public Quaternion localRotation { get { return Quaternion.Euler(mEuler); } set { localEulerAngles = value.eulerAngles; } }

        public Vector3 position
        {
            get { return mParent == null ? mPos : mParent.TransformPoint(mPos); }
            set { mPos = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 lossyScale { get { return mParent == null ? mScale : Vector3.Scale(mParent.lossyScale, mScale); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = mPos + localRotation * Vector3.Scale(mScale, p);
            return mParent == null ? q : mParent.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (mParent != null) p = mParent.InverseTransformPoint(p);
            p = Quaternion.Inverse(localRotation) * (p - mPos);
            return new Vector3(Div(p.x, mScale.x), Div(p.y, mScale.y), Div(p.z, mScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        /// <summary>Setting the parent keeps the local values (as SetParent(p, false)).</summary>
        public Transform parent { get { return mParent; } set { SetParent(value, false); } }

        /// <summary>
        /// In this stub the parent property keeps local values. Unity's parent setter keeps world
        /// values, as this SetParent(p) does.
        /// </summary>
        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, mParent)) return;
            for (Transform x = p; x != null; x = x.mParent)
                if (ReferenceEquals(x, this)) { Debug.LogError("A transform can't be parented under itself"); return; }
            bool was = gameObject.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (mParent != null) mParent.children.Remove(this);
            mParent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                mScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (was && !now) World.DeactivateTree(gameObject);
            else if (!was && now) World.ActivateTree(gameObject);
        }

        internal void CopyLocalTo(Transform t)
        {
            t.mPos = mPos;
            t.mScale = mScale;
            t.mEuler = mEuler;
        }

        public Transform root { get { return mParent == null ? this : mParent.root; } }
        public int childCount { get { return children.Count; } }

        /// <summary>A descendant by name or path "A/B" through direct children (inactive ones too); null if none.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        /// <summary>Over the children as they are when the enumeration starts.</summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
