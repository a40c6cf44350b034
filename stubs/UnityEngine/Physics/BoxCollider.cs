// Stand-in for UnityEngine.BoxCollider; treated as an axis-aligned box of size x scale around its object.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal Vector3 WorldHalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(System.Math.Abs(size.x * s.x) / 2, System.Math.Abs(size.y * s.y) / 2, System.Math.Abs(size.z * s.z) / 2);
            }
        }
    }
}
