// Stand-in for Unity's UnityEngine.KeyCode (Unity is not on this machine); the key the game reads, with Unity's value.
namespace UnityEngine
{
    public enum KeyCode
    {
        W = 119
    }
}
