// Stand-in for Unity's UnityEngine.Object (Unity is not on this machine).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool dead;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Unity's null: a destroyed object equals null.
        public static bool operator ==(Object x, Object y)
        {
            bool xn = (object)x == null, yn = (object)y == null;
            if (xn && yn)
                return true;
            if (yn)
                return x.dead;
            if (xn)
                return y.dead;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null;
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return dead ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, position, rotation, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Cloner.Instantiate(original, position, rotation, parent);
        }

        // Destroyed at the end of the current frame.
        public static void Destroy(GameObject obj)
        {
            if ((object)obj != null && !Engine.toDestroy.Contains(obj))
                Engine.toDestroy.Add(obj);
        }

        public static void DestroyImmediate(GameObject obj)
        {
            Engine.DestroyNow(obj);
        }

        /// <summary>
        /// Marks the GameObject of any object, child or root, to be kept. Unity applies
        /// DontDestroyOnLoad only to root GameObjects (or components on them) and only logs a
        /// warning for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null)
                go.keep = true;
        }
    }
}
