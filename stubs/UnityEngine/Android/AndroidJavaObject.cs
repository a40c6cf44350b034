// Stand-in for UnityEngine.AndroidJavaObject: the Android activity is not here, so calls are written to the log.
namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return default(ReturnType);
        }

        // The game reads only objects (the current activity).
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Dispose()
        {
        }
    }
}
