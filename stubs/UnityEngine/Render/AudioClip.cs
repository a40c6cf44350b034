// Stand-in for UnityEngine.AudioClip: a blank placeholder with a name and a length in seconds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
