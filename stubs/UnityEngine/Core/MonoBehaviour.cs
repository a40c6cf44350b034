// Stand-in for Unity's UnityEngine.MonoBehaviour (Unity is not on this machine).
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool pending, awoken, enabledNow, started;

        static readonly Dictionary<(System.Type, string, System.Type), MethodInfo> methods = new Dictionary<(System.Type, string, System.Type), MethodInfo>();

        // Brings Awake/OnEnable/OnDisable in line with the object's active state and `enabled`.
        internal void Sync()
        {
            if (pending || dead || go.dying)
                return;
            if (!awoken && go.activeInHierarchy)
            {
                awoken = true;
                Send("Awake", null);
            }
            bool want = awoken && on && !dead && go.activeInHierarchy;
            if (want && !enabledNow)
            {
                enabledNow = true;
                Send("OnEnable", null);
            }
            else if (!want && enabledNow)
            {
                enabledNow = false;
                Send("OnDisable", null);
            }
        }

        // Calls a message method (public or not, in this class or a base) with 0 or 1 parameter; an exception is logged, as Unity does.
        internal void Send(string method, object arg)
        {
            MethodInfo m = Lookup(GetType(), method, arg?.GetType());
            if (m == null)
                return;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg != null && ps[0].ParameterType.IsInstanceOfType(arg) ? arg : null };
            try
            {
                // A message that returns IEnumerator, such as an IEnumerator Start, is called but
                // its result is dropped, so none of its body runs; Unity starts it as a coroutine.
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (System.Exception e)
            {
                string trace = e.StackTrace ?? "";
                int cut = trace.IndexOf("   at System.Reflection.");
                Engine.Log.WriteLine(e.GetType().Name + ": " + e.Message + System.Environment.NewLine + (cut < 0 ? trace : trace.Substring(0, cut).TrimEnd()));
            }
        }

        static MethodInfo Lookup(System.Type type, string name, System.Type argType)
        {
            var key = (type, name, argType);
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            MethodInfo match = null, none = null, any = null;
            for (System.Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0)
                        none = none ?? m;
                    else if (ps.Length == 1)
                    {
                        any = any ?? m;
                        if (match == null && argType != null && ps[0].ParameterType.IsAssignableFrom(argType))
                            match = m;
                    }
                }
            }
            MethodInfo pick = match ?? none ?? any;
            methods[key] = pick;
            return pick;
        }
    }
}
