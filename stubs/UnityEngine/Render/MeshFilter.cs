// Stand-in for UnityEngine.MeshFilter: the mesh an object shows (mesh and sharedMesh are the same placeholder here).
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
