// Stand-in for Unity's UnityEngine.Input (Unity is not on this machine); keys come from Engine.PressKey.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // True during the frame after Engine.PressKey(key).
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }
}
