// Stand-in for UnityEngine.Purchasing.GooglePlay (the Google Play store's name).
namespace UnityEngine.Purchasing
{
    public class GooglePlay
    {
        public const string Name = "GooglePlay";
    }
}
