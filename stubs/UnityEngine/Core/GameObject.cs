// Stand-in for Unity's UnityEngine.GameObject (Unity is not on this machine).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        internal bool dying;
        internal bool asset;
        Transform trs;

        /// <summary>
        /// Any string is accepted here; Unity throws on a tag that is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        internal GameObject(string name, System.Type transformType)
        {
            this.name = name;
            trs = (Transform)System.Activator.CreateInstance(transformType, true);
            trs.go = this;
            components.Add(trs);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return trs; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = trs; (object)t != null; t = t.parentTrs)
                    if (!t.go.active || t.go.asset)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.SyncTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    list.Add(t);
            return list.ToArray();
        }

        // Adding a RectTransform replaces the Transform, as in Unity.
        public T AddComponent<T>() where T : Component
        {
            var c = (T)System.Activator.CreateInstance(typeof(T), true);
            if (c is Transform t)
            {
                trs.MoveTo(t);
                trs = t;
                components[0] = t;
            }
            else
                Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour || c is Animator)
            {
                if (Engine.defer > 0)
                {
                    if (c is MonoBehaviour mb)
                        mb.pending = true;
                    Engine.pending.Add((Behaviour)c);
                }
                else
                    Engine.Sync(c);
            }
        }

        // A prefab (Engine.MakePrefab) or a part of one: not in the scene.
        internal bool InAsset
        {
            get { return asset || (object)trs.parentTrs != null && trs.parentTrs.go.InAsset; }
        }

        // This object and all below it, parents before children.
        internal List<GameObject> Subtree()
        {
            var list = new List<GameObject>();
            AddTree(trs, list);
            return list;
        }

        static void AddTree(Transform t, List<GameObject> list)
        {
            list.Add(t.go);
            foreach (Transform c in t.children)
                AddTree(c, list);
        }

        // Calls the named method (any access, 0 or 1 parameter) on every enabled MonoBehaviour here.
        internal void SendMessageToComponents(string method, object arg)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.on && !mb.dead)
                    mb.Send(method, arg);
        }

        // First active object with that name.
        public static GameObject Find(string name)
        {
            // Only a whole-name match counts here; Unity's Find also takes a path with slashes.
            foreach (GameObject g in Engine.objects)
                if (!g.dead && g.name == name && g.activeInHierarchy)
                    return g;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag just finds nothing here, as it does in FindGameObjectsWithTag;
            // Unity throws.
            foreach (GameObject g in Engine.objects)
                if (!g.dead && g.tag == tag && g.activeInHierarchy)
                    return g;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject g in Engine.objects)
                if (!g.dead && g.tag == tag && g.activeInHierarchy)
                    list.Add(g);
            return list.ToArray();
        }
    }
}
