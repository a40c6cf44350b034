// Stand-in for Unity's UnityEngine.HeaderAttribute (Unity is not on this machine): an inspector heading.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
