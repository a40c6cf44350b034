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

        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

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

        public GameObject gameObject
        {
            get { return this; }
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

        public int layer { get; set; }

        public bool CompareTag(string t)
        {
            return tag == t;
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

        public Component GetComponent(System.Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (GameObject g in Subtree())
                if (includeInactive || g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is T t)
                            list.Add(t);
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(System.Type type)
        {
            var c = (Component)System.Activator.CreateInstance(type, true);
            if (c is Transform t)
            {
                trs.MoveTo(t);
                trs = t;
                components[0] = t;
                return t;
            }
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

        // First active object with that name (a path "a/b" goes down from a root).
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            foreach (GameObject g in Engine.objects)
            {
                if (g.dead || !g.activeInHierarchy)
                    continue;
                if (parts.Length == 1 ? g.name == name : g.trs.parentTrs == null && g.name == parts[0])
                {
                    Transform t = parts.Length == 1 ? g.trs : g.trs.Find(name.Substring(parts[0].Length + 1));
                    if ((object)t != null && t.go.activeInHierarchy)
                        return t.go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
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
