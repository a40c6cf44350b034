// Stand-in for UnityEngine.Animator: states with a clip length, events sent at the clip's end, and a next state; the host gives the clips.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;

        Dictionary<string, Clip> states = new Dictionary<string, Clip>();
        Dictionary<string, string> transitions = new Dictionary<string, string>();
        string defaultState;
        Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        bool shown;

        class Clip
        {
            public float Length;
            public string Next;
            public string[] Events;
        }

        class Layer
        {
            public string State;
            public float Time;
            public bool Ended;
        }

        // Host data: a state, its clip length, the state after it (null = stays) and the event methods sent at its end.
        public void AddState(string name, float length, string next, params string[] events)
        {
            states[name] = new Clip { Length = length, Next = next, Events = events };
            if (defaultState == null)
            {
                defaultState = name;
                Enter(0, name);
            }
        }

        // Host data: a trigger (or a bool turning true) named parameter moves layer 0 to toState.
        public void AddTransition(string parameter, string toState)
        {
            transitions[parameter] = toState;
        }

        public void SetTrigger(string name)
        {
            string to;
            if (transitions.TryGetValue(name, out to))
            {
                Enter(0, to);
            }
        }

        public void SetBool(string name, bool value)
        {
            bool old;
            bools.TryGetValue(name, out old);
            bools[name] = value;
            string to;
            if (value && !old && transitions.TryGetValue(name, out to))
            {
                Enter(0, to);
            }
        }

        public void Play(string stateName)
        {
            Play(stateName, 0);
        }

        public void Play(string stateName, int layer)
        {
            Enter(layer, stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Layer layer;
            layers.TryGetValue(layerIndex, out layer);
            return new AnimatorStateInfo(layer?.State);
        }

        void Enter(int layer, string state)
        {
            layers[layer] = new Layer { State = state };
        }

        // Called when its object is activated or deactivated: on activation it goes back to the default state with
        // cleared parameters, as Unity's animator does.
        internal void Sync()
        {
            bool now = enabled && gameObject.activeInHierarchy;
            if (now && !shown)
            {
                Rewind();
            }
            shown = now;
        }

        void Rewind()
        {
            layers.Clear();
            bools.Clear();
            if (defaultState != null)
            {
                Enter(0, defaultState);
            }
        }

        // Called by Engine.Step once a frame: clips advance; at a clip's end its events go to the object's components.
        internal static void StepFrame(float dt)
        {
            List<Animator> all = new List<Animator>();
            foreach (GameObject go in Engine.AllObjects)
            {
                if (go.activeInHierarchy)
                {
                    all.AddRange(go.GetComponents<Animator>());
                }
            }
            foreach (Animator animator in all)
            {
                if (animator.enabled && animator.gameObject.activeInHierarchy)
                {
                    animator.Advance(dt * animator.speed);
                }
            }
        }

        void Advance(float dt)
        {
            foreach (KeyValuePair<int, Layer> pair in new List<KeyValuePair<int, Layer>>(layers))
            {
                // An event that hid the object stops its animator, as in Unity.
                if (!enabled || !gameObject.activeInHierarchy)
                {
                    return;
                }
                Layer layer = pair.Value;
                Clip clip;
                if (layer.Ended || layer.State == null || !states.TryGetValue(layer.State, out clip))
                {
                    continue;
                }
                layer.Time += dt;
                if (layer.Time < clip.Length)
                {
                    continue;
                }
                layer.Ended = true;
                foreach (string method in clip.Events)
                {
                    gameObject.SendMessageToComponents(method, null);
                }
                if (clip.Next != null && layers[pair.Key] == layer)
                {
                    Enter(pair.Key, clip.Next);
                }
            }
        }
    }
}
