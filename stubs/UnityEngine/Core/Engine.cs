// Host API of the engine stand-in (Unity is not on this machine): scenes, frames, keys, log.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<Behaviour> pending = new List<Behaviour>();
        internal static int defer;
        internal static bool inFrame;
        internal static string pendingScene;
        static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();

        public static System.IO.TextWriter Log = System.Console.Out;

        // Live objects (not destroyed), active or not, in creation order; prefabs are not among them.
        public static IEnumerable<GameObject> AllObjects
        {
            get { return objects.FindAll(g => !g.InAsset); }
        }

        // Makes go (with its children) a prefab, as a prefab asset in Unity: not in the scene (no messages, not found,
        // kept across scene loads); Object.Instantiate(go) gives a live copy, active if go is.
        public static void MakePrefab(GameObject go)
        {
            go.asset = true;
            SyncTree(go);
        }

        public static void RegisterScene(string name, System.Action build)
        {
            scenes[name] = build;
        }

        public static void PressKey(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Step();
        }

        // One frame: Start, Update, physics, animators, LateUpdate, destroys, scene load.
        public static void Step()
        {
            inFrame = true;
            // Time advances by Time.deltaTime each frame, not by the wall clock as in Unity.
            Time.realtimeSinceStartup += Time.deltaTime;
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();

            List<MonoBehaviour> list = Behaviours();
            foreach (MonoBehaviour mb in list)
            {
                if (mb.enabledNow && !mb.dead && !mb.started)
                {
                    mb.started = true;
                    mb.Send("Start", null);
                }
            }
            foreach (MonoBehaviour mb in list)
                if (mb.enabledNow && !mb.dead && mb.started)
                    mb.Send("Update", null);
            Physics.StepFrame();
            Animator.StepFrame(Time.deltaTime);
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.enabledNow && !mb.dead && mb.started)
                    mb.Send("LateUpdate", null);
            while (toDestroy.Count > 0)
            {
                GameObject g = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(g);
            }
            Input.down.Clear();
            inFrame = false;
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour mb)
                        list.Add(mb);
            return list;
        }

        // Destroys every object not kept by DontDestroyOnLoad, then builds the scene; Awake/OnEnable follow the build.
        internal static void LoadScene(string name)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.dead && g.transform.parentTrs == null && !g.keep && !g.asset)
                    DestroyNow(g);
            defer++;
            scenes[name]();
            defer--;
            Flush();
        }

        // Objects made while the lifecycle waited (scene build, Instantiate): all Awake, then all OnEnable.
        internal static void Flush()
        {
            if (defer > 0)
                return;
            Behaviour[] list = pending.ToArray();
            pending.Clear();
            foreach (Behaviour b in list)
                if (b is MonoBehaviour mb)
                    mb.pending = false;
            // Unity runs Awake and OnEnable as a pair for each script; here every Awake in the
            // batch comes before any OnEnable.
            foreach (Behaviour b in list)
            {
                if (b is MonoBehaviour mb && !mb.awoken && !mb.dead && !mb.go.dying && mb.go.activeInHierarchy)
                {
                    mb.awoken = true;
                    mb.Send("Awake", null);
                }
            }
            foreach (Behaviour b in list)
                Sync(b);
        }

        internal static void SyncTree(GameObject root)
        {
            foreach (GameObject g in root.Subtree())
                foreach (Component c in g.components.ToArray())
                    Sync(c);
        }

        internal static void Sync(Component c)
        {
            if (c.dead)
                return;
            (c as MonoBehaviour)?.Sync();
            if (c is Animator a && !pending.Contains(a))
                a.Sync();
        }

        internal static void DestroyNow(GameObject go)
        {
            if ((object)go == null || go.dead || go.dying)
                return;
            List<GameObject> tree = go.Subtree();
            foreach (GameObject g in tree)
                g.dying = true;
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.enabledNow)
                    {
                        mb.enabledNow = false;
                        mb.Send("OnDisable", null);
                    }
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken)
                        mb.Send("OnDestroy", null);
            go.transform.parentTrs?.children.Remove(go.transform);
            go.transform.parentTrs = null;
            foreach (GameObject g in tree)
            {
                g.dead = true;
                foreach (Component c in g.components)
                    c.dead = true;
                objects.Remove(g);
            }
        }

        // For tests: destroys every object and forgets scenes, PlayerPrefs in memory (and its file name), keys and time.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parentTrs == null)
                    DestroyNow(g);
            objects.Clear();
            toDestroy.Clear();
            pending.Clear();
            defer = 0;
            inFrame = false;
            pendingScene = null;
            scenes.Clear();
            PlayerPrefs.Clear();
            Input.pressed.Clear();
            Input.down.Clear();
            Time.realtimeSinceStartup = 0;
        }
    }
}
