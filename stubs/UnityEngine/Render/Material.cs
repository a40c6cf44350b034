// Stand-in for UnityEngine.Material: a blank placeholder known by its name.
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
