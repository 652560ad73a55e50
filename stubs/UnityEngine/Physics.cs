// Stand-in for the Unity engine: plain physics. Bodies keep a velocity with drag and no gravity;
// box colliders are axis-aligned boxes around their object's position, and a pair that starts to
// overlap gets OnTriggerEnter or OnCollisionEnter on both objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Impulse is not a member here, unlike Unity's ForceMode, so code using it will not compile
    /// against this stub.
    /// </summary>
    public enum ForceMode { Force, Acceleration, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.VelocityChange ? force
                : mode == ForceMode.Acceleration ? force * Time.deltaTime : force * Time.deltaTime / mass;
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * force, mode);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            List<Component> live = Engine.objects.Where(go => go.alive && go.activeInHierarchy).SelectMany(go => go.components).ToList();
            foreach (Rigidbody rb in live.OfType<Rigidbody>())
            {
                rb.velocity *= Mathf.Clamp01(1 - dt * rb.drag);
                rb.transform.position += rb.velocity * dt;
            }
            List<BoxCollider> boxes = live.OfType<BoxCollider>().Where(b => b.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(BoxCollider, BoxCollider, Vector3)> entered = new List<(BoxCollider, BoxCollider, Vector3)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                if (boxes[i].GetComponent<Rigidbody>() is null)
                {
                    continue;
                }
                for (int j = 0; j < boxes.Count; j++)
                {
                    if (j == i || (j < i && !(boxes[j].GetComponent<Rigidbody>() is null)))
                    {
                        continue;
                    }
                    if (Overlap(boxes[i], boxes[j], out Vector3 normal) && now.Add((boxes[i], boxes[j])) && !touching.Contains((boxes[i], boxes[j])))
                    {
                        entered.Add((boxes[i], boxes[j], normal));
                    }
                }
            }
            // Pairs that stop overlapping are dropped without OnTriggerExit or OnCollisionExit,
            // and pairs that stay overlapping get no Stay message. Unity sends all of these.
            touching = now;
            foreach ((BoxCollider a, BoxCollider b, Vector3 normal) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter", Hit(b, normal));
                    Engine.Send(b.gameObject, "OnCollisionEnter", Hit(a, -normal));
                }
            }
        }

        static Collision Hit(Collider other, Vector3 normal)
        {
            return new Collision { collider = other, contacts = new[] { new ContactPoint { normal = normal } } };
        }

        // The normal is the axis of least overlap, pointing from b towards a.
        static bool Overlap(BoxCollider a, BoxCollider b, out Vector3 normal)
        {
            Vector3 d = a.transform.position + a.center - (b.transform.position + b.center);
            Vector3 o = (a.size + b.size) / 2 - new Vector3(Mathf.Abs(d.x), Mathf.Abs(d.y), Mathf.Abs(d.z));
            normal = o.x <= o.y && o.x <= o.z ? new Vector3(Mathf.Sign(d.x), 0, 0)
                : o.y <= o.z ? new Vector3(0, Mathf.Sign(d.y), 0) : new Vector3(0, 0, Mathf.Sign(d.z));
            return o.x > 0 && o.y > 0 && o.z > 0;
        }
    }
}
