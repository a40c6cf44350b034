// Instantiate of the engine stand-in (Unity is not on this machine): copies a hierarchy as Unity's serializer would.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly stubs = typeof(Object).Assembly;

        // The game instantiates GameObjects only, at a given world pose.
        internal static GameObject Instantiate(GameObject src, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.defer++;
            GameObject root = CloneTree(src, map);
            foreach (var p in new List<KeyValuePair<object, object>>(map))
            {
                if (p.Key is Behaviour b)
                    ((Behaviour)p.Value).on = b.on;
                if (p.Key is Component)
                    CopyFields(p.Key, p.Value, map);
            }
            root.name = src.name + "(Clone)";
            root.transform.SetParent(parent, false);
            root.transform.position = position;
            root.transform.rotation = rotation;
            Engine.defer--;
            Engine.Flush();
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            go.tag = src.tag;
            go.active = src.active;
            go.transform.CopyPose(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                    continue;
                var copy = (Component)System.Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject g = CloneTree(child.gameObject, map);
                g.transform.parentTrs = go.transform;
                go.transform.children.Add(g.transform);
            }
            return go;
        }

        // Game scripts: public fields of types Unity serializes. Stand-in types: all their fields.
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (System.Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(System.ValueType) && t != typeof(Object)
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool all = t.Assembly == stubs;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (all || f.IsPublic && !f.IsInitOnly && !f.IsDefined(typeof(System.NonSerializedAttribute), false) && Serialized(f.FieldType))
                        f.SetValue(dst, Map(f.GetValue(src), map, all));
            }
        }

        static bool Serialized(System.Type t)
        {
            if (t.IsArray)
                return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            if (t.IsGenericType)
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == stubs
                || t.Assembly != typeof(object).Assembly && !t.IsInterface && !t.IsAbstract && !typeof(System.Delegate).IsAssignableFrom(t)
                   && t.IsDefined(typeof(System.SerializableAttribute), false);
        }

        // Values of the copy: references into the hierarchy point at the clone's own parts; arrays, lists and plain data are copied.
        static object Map(object v, Dictionary<object, object> map, bool all)
        {
            if (v == null || v is string || v.GetType().IsValueType || v is System.Delegate)
                return v;
            // A plain object reached twice maps to one copy, so two fields that shared it still
            // share it; Unity's serializer, without SerializeReference, gives each field its own
            // copy.
            if (map.TryGetValue(v, out object m))
                return m;
            if (v is Object)
                return v;
            return all || Serialized(v.GetType()) ? Copy(v, map, all) : v;
        }

        static object Copy(object v, Dictionary<object, object> map, bool all)
        {
            System.Type t = v.GetType();
            if (v is System.Array a)
            {
                var c = System.Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = c;
                for (int i = 0; i < a.Length; i++)
                    c.SetValue(Map(a.GetValue(i), map, all), i);
                return c;
            }
            if (v is IList list)
            {
                var c = (IList)System.Activator.CreateInstance(t);
                map[v] = c;
                foreach (object e in list)
                    c.Add(Map(e, map, all));
                return c;
            }
            if (v is IDictionary dict)
            {
                var c = (IDictionary)System.Activator.CreateInstance(t);
                map[v] = c;
                foreach (DictionaryEntry e in dict)
                    c[Map(e.Key, map, all)] = Map(e.Value, map, all);
                return c;
            }
            if (t.Assembly == typeof(object).Assembly)
                return v;
            object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            map[v] = copy;
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
