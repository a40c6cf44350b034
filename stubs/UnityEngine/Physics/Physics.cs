// Stand-in for UnityEngine.Physics: overlap queries and contact messages over plain spheres and boxes.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        static readonly HashSet<Pair> ignored = new HashSet<Pair>();
        static Dictionary<Pair, bool> contacts = new Dictionary<Pair, bool>(); // pair -> is a trigger contact

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (ignore)
            {
                ignored.Add(new Pair(collider1, collider2));
            }
            else
            {
                ignored.Remove(new Pair(collider1, collider2));
            }
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            Shape box = new Shape { Center = center, Half = halfExtents };
            List<Collider> hits = new List<Collider>();
            foreach (Shape s in ActiveShapes())
            {
                if (s.Touches(box))
                {
                    hits.Add(s.Collider);
                }
            }
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            Shape sphere = new Shape { Center = position, Radius = radius, IsSphere = true };
            List<Collider> hits = new List<Collider>();
            foreach (Shape s in ActiveShapes())
            {
                if (s.Touches(sphere) && !(s.Collider.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore))
                {
                    hits.Add(s.Collider);
                }
            }
            return hits.ToArray();
        }

        // Called by Engine.Step once a frame after Update: Enter/Stay/Exit messages for touching pairs.
        internal static void StepFrame()
        {
            List<Shape> all = ActiveShapes();
            Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i].Collider;
                    Collider b = all[j].Collider;
                    Pair pair = new Pair(a, b);
                    if (a.gameObject == b.gameObject || ignored.Contains(pair) || !all[i].Touches(all[j]))
                    {
                        continue;
                    }
                    // A message earlier this frame may have moved, hidden or destroyed one of them.
                    if (!IsActive(a) || !IsActive(b) || !new Shape(a).Touches(new Shape(b)))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    now[pair] = trigger;
                    Send(a, b, trigger, contacts.ContainsKey(pair) ? "Stay" : "Enter");
                }
            }
            foreach (KeyValuePair<Pair, bool> old in contacts)
            {
                if (!now.ContainsKey(old.Key))
                {
                    Send(old.Key.A, old.Key.B, old.Value, "Exit");
                }
            }
            contacts = now;
        }

        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            SendTo(a, b, trigger, phase);
            SendTo(b, a, trigger, phase);
        }

        // Tells the collider's object (and the object holding its Rigidbody, if another) about the other collider.
        static void SendTo(Collider self, Collider other, bool trigger, string phase)
        {
            if (self == null)
            {
                return;
            }
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase;
            object arg = trigger ? (object)other : new Collision(other);
            self.gameObject.SendMessageToComponents(method, arg);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                body.gameObject.SendMessageToComponents(method, arg);
            }
        }

        static bool IsActive(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        static List<Shape> ActiveShapes()
        {
            List<Shape> list = new List<Shape>();
            foreach (GameObject go in Engine.AllObjects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (c.enabled && (c is CapsuleCollider || c is BoxCollider))
                    {
                        list.Add(new Shape(c));
                    }
                }
            }
            return list;
        }

        // A collider's plain world shape: a sphere (capsule) or an axis-aligned box.
        struct Shape
        {
            public Collider Collider;
            public Vector3 Center;
            public bool IsSphere;
            public float Radius;
            public Vector3 Half;

            public Shape(Collider c)
            {
                Collider = c;
                IsSphere = c is CapsuleCollider;
                Center = IsSphere ? ((CapsuleCollider)c).WorldCenter : ((BoxCollider)c).WorldCenter;
                Radius = IsSphere ? ((CapsuleCollider)c).WorldRadius : 0f;
                Half = IsSphere ? Vector3.zero : ((BoxCollider)c).WorldHalfSize;
            }

            public bool Touches(Shape o)
            {
                if (IsSphere && o.IsSphere)
                {
                    return Vector3.Distance(Center, o.Center) < Radius + o.Radius;
                }
                if (!IsSphere && !o.IsSphere)
                {
                    return System.Math.Abs(Center.x - o.Center.x) < Half.x + o.Half.x
                        && System.Math.Abs(Center.y - o.Center.y) < Half.y + o.Half.y
                        && System.Math.Abs(Center.z - o.Center.z) < Half.z + o.Half.z;
                }
                Shape sphere = IsSphere ? this : o;
                Shape box = IsSphere ? o : this;
                Vector3 closest = new Vector3(
                    System.Math.Clamp(sphere.Center.x, box.Center.x - box.Half.x, box.Center.x + box.Half.x),
                    System.Math.Clamp(sphere.Center.y, box.Center.y - box.Half.y, box.Center.y + box.Half.y),
                    System.Math.Clamp(sphere.Center.z, box.Center.z - box.Half.z, box.Center.z + box.Half.z));
                return Vector3.Distance(closest, sphere.Center) < sphere.Radius;
            }
        }

        // An unordered pair of colliders, compared by reference.
        struct Pair : System.IEquatable<Pair>
        {
            public readonly Collider A;
            public readonly Collider B;

            public Pair(Collider a, Collider b)
            {
                A = a;
                B = b;
            }

            public bool Equals(Pair o)
            {
                return (ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B)) || (ReferenceEquals(A, o.B) && ReferenceEquals(B, o.A));
            }

            public override bool Equals(object o)
            {
                return o is Pair p && Equals(p);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
            }
        }
    }
}
