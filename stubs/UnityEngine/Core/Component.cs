// Stand-in for Unity's UnityEngine.Component (Unity is not on this machine).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        /// <summary>
        /// Get only here; Unity's Component.tag can also be set.
        /// </summary>
        public string tag
        {
            get { return go.tag; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (GameObject g in go.Subtree())
                if (includeInactive || g.activeInHierarchy)
                    list.AddRange(g.GetComponents<T>());
            return list.ToArray();
        }
    }
}
