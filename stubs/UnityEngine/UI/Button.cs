// Stand-in for UnityEngine.UI.Button: onClick holds the calls of the button's OnClick list in the scene.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // Each call is a component's public method with the argument the scene fixes (or none); a copy of the
        // button (Instantiate) calls the copy's own components.
        public class ButtonClickedEvent
        {
            List<Object> targets = new List<Object>();
            List<MethodInfo> methods = new List<MethodInfo>();
            List<object> arguments = new List<object>();

            public void AddPersistentListener(System.Action call)
            {
                Add(call, null);
            }

            public void AddPersistentListener<T>(System.Action<T> call, T argument)
            {
                Add(call, argument);
            }

            void Add(System.Delegate call, object argument)
            {
                targets.Add((Object)call.Target);
                methods.Add(call.Method);
                arguments.Add(argument);
            }

            public void Invoke()
            {
                for (int i = 0; i < methods.Count; i++)
                {
                    methods[i].Invoke(targets[i], arguments[i] == null ? null : new[] { arguments[i] });
                }
            }
        }
    }
}
