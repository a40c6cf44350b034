// Stand-in for UnityEngine.AndroidJavaClass: a Java class of the absent Android host (see AndroidJavaObject).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
