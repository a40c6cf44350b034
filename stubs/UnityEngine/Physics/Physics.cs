// Stand-in for UnityEngine.Physics: overlap queries, contact messages and solid stops over plain spheres and boxes.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        // Pairs are (earlier, later) collider in creation order; ignored pairs are kept both ways.
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>(); // pair -> is a trigger contact

        // The game only turns collisions off.
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            return Overlap(new Shape { Center = center, Half = halfExtents });
        }

        // Triggers are hit too (UseGlobal, Unity's default).
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Overlap(new Shape { Center = position, Radius = radius, IsSphere = true });
        }

        static Collider[] Overlap(Shape query)
        {
            List<Collider> hits = new List<Collider>();
            foreach (Shape s in ActiveShapes())
            {
                if (s.Touches(query))
                {
                    hits.Add(s.Collider);
                }
            }
            return hits.ToArray();
        }

        // Called by Engine.Step once a frame after Update: solid stops and Enter/Stay/Exit messages for touching pairs.
        internal static void StepFrame()
        {
            List<Shape> all = ActiveShapes();
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i].Collider;
                    Collider b = all[j].Collider;
                    // A message earlier this frame may have moved, hidden or destroyed one of them.
                    if (a.gameObject == b.gameObject || ignored.Contains((a, b)) || !all[i].Touches(all[j])
                        || !IsActive(a) || !IsActive(b) || !new Shape(a).Touches(new Shape(b)))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger)
                    {
                        Stop(a, b);
                    }
                    now[(a, b)] = trigger;
                    Send(a, b, trigger, contacts.ContainsKey((a, b)) ? "Stay" : "Enter");
                }
            }
            foreach (KeyValuePair<(Collider, Collider), bool> old in contacts)
            {
                if (!now.ContainsKey(old.Key))
                {
                    Send(old.Key.Item1, old.Key.Item2, old.Value, "Exit");
                }
            }
            contacts = now;
        }

        // A body (the sphere of a Rigidbody) that ran into a solid collider with no Rigidbody is pushed back
        // out along the line between them, to overlap by a hair: it stops there and the two still touch.
        static void Stop(Collider a, Collider b)
        {
            Collider mover = a.attachedRigidbody != null ? a : b;
            Collider wall = mover == a ? b : a;
            if (mover.attachedRigidbody == null || wall.attachedRigidbody != null)
            {
                return;
            }
            Shape m = new Shape(mover);
            Shape w = new Shape(wall);
            Vector3 away = m.Center - w.Closest(m.Center);
            float d = away.magnitude;
            float reach = m.Radius + w.Radius - 0.001f;
            if (d > 0 && d < reach)
            {
                Transform body = mover.attachedRigidbody.transform;
                body.position = body.position + away * ((reach - d) / d);
            }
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
                if (go.activeInHierarchy)
                {
                    foreach (Collider c in go.GetComponents<Collider>())
                    {
                        if (c.enabled)
                        {
                            list.Add(new Shape(c));
                        }
                    }
                }
            }
            return list;
        }

        // A collider's plain world shape: a sphere (capsule) or an axis-aligned box, centred on its object.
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
                Center = c.transform.position;
                IsSphere = c is CapsuleCollider;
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
                return Vector3.Distance(box.Closest(sphere.Center), sphere.Center) < sphere.Radius;
            }

            // A sphere's centre, or the point of a box nearest to p.
            public Vector3 Closest(Vector3 p)
            {
                return IsSphere ? Center : new Vector3(
                    System.Math.Clamp(p.x, Center.x - Half.x, Center.x + Half.x),
                    System.Math.Clamp(p.y, Center.y - Half.y, Center.y + Half.y),
                    System.Math.Clamp(p.z, Center.z - Half.z, Center.z + Half.z));
            }
        }
    }
}
