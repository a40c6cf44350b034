// Stand-in for Unity's UnityEngine.SpaceAttribute (Unity is not on this machine).
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : System.Attribute
    {
    }
}
