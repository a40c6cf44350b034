// Stand-in for Unity's UnityEngine.Behaviour (Unity is not on this machine).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool on = true;

        // Turning a MonoBehaviour on or off sends OnEnable/OnDisable when its object is active.
        public bool enabled
        {
            get { return on; }
            set
            {
                on = value;
                (this as MonoBehaviour)?.Sync();
            }
        }
    }
}
