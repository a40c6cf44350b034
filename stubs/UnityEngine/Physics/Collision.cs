// Stand-in for UnityEngine.Collision: the other side of a contact.
namespace UnityEngine
{
    public class Collision
    {
        public Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; }

        // The object of the other side's Rigidbody, else of its collider, as in Unity.
        public GameObject gameObject
        {
            get { return collider.attachedRigidbody != null ? collider.attachedRigidbody.gameObject : collider.gameObject; }
        }
    }
}
