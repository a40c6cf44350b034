// Stand-in for UnityEngine.SkinnedMeshRenderer: the animated body mesh of a model.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Component
    {
        public Mesh sharedMesh;
        public Material material;
    }
}
