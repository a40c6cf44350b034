// Stand-in for Unity's UnityEngine.Transform (Unity is not on this machine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTrs;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;

        public Vector3 localPosition
        {
            get { return lp; }
            set { lp = value; }
        }

        public Quaternion localRotation
        {
            get { return lr; }
            set { lr = value.Normalized(); }
        }

        public Vector3 localScale
        {
            get { return ls; }
            set { ls = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return lr.eulerAngles; }
            set { lr = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 position
        {
            get { return parentTrs == null ? lp : parentTrs.TransformPoint(lp); }
            set { lp = parentTrs == null ? value : parentTrs.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTrs == null ? lr : parentTrs.rotation * lr; }
            set { lr = parentTrs == null ? value.Normalized() : Quaternion.Inverse(parentTrs.rotation) * value.Normalized(); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 lossyScale
        {
            get { return parentTrs == null ? ls : Vector3.Scale(parentTrs.lossyScale, ls); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return parentTrs == null ? v : parentTrs.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(lr) * ((parentTrs == null ? p : parentTrs.InverseTransformPoint(p)) - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        static float Div(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        /// <summary>
        /// Read-only here. Unity's Transform.parent also has a setter, which reparents while
        /// keeping the world position, rotation and scale.
        /// </summary>
        public Transform parent
        {
            get { return parentTrs; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == parentTrs)
                return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            parentTrs?.children.Remove(this);
            parentTrs = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = p == null ? ws : new Vector3(Div(ws.x, p.lossyScale.x), Div(ws.y, p.lossyScale.y), Div(ws.z, p.lossyScale.z));
            }
            Engine.SyncTree(go);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Finds a child by name; inactive ones too.
        public Transform Find(string n)
        {
            return children.Find(c => c.go.name == n);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTrs == null)
                return;
            parentTrs.children.Remove(this);
            parentTrs.children.Insert(System.Math.Clamp(index, 0, parentTrs.children.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        // Hands place, pose and children over to t, which replaces this one (AddComponent<RectTransform>).
        internal void MoveTo(Transform t)
        {
            t.go = go;
            t.lp = lp;
            t.lr = lr;
            t.ls = ls;
            t.parentTrs = parentTrs;
            if (parentTrs != null)
                parentTrs.children[parentTrs.children.IndexOf(this)] = t;
            foreach (Transform c in children)
            {
                c.parentTrs = t;
                t.children.Add(c);
            }
            children.Clear();
            parentTrs = null;
            dead = true;
        }

        internal void CopyPose(Transform from)
        {
            lp = from.lp;
            lr = from.lr;
            ls = from.ls;
        }
    }
}
