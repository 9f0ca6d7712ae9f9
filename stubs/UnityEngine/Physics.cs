// Stand-in for Unity's physics and navigation: axis-aligned boxes at each object's position, scaled,
// with triggers, collisions, raycasts, rigidbody motion and agents that walk straight to their goal.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        internal Vector3 center => transform.position;
        internal Vector3 half
        {
            get
            {
                var s = transform.lossyScale * 0.5f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }
        internal bool Holds(Vector3 p) => Physics.Within(p - center, half);
    }
    public class BoxCollider : Collider { }
    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the whole motion with no collision checks and returns nothing, unlike Unity's
        /// CharacterController.Move, which stops at colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Step applies this velocity exactly as set, with no gravity, drag or contact response,
        /// while a Unity Rigidbody falls under gravity by default.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        static Collider[] Colliders(int layerMask = -1) => Engine.objects
            .Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0).SelectMany(o => o.GetComponents<Collider>()).ToArray();

        // Nearest hit, triggers included; a collider that holds the origin is skipped.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            var d = direction.normalized;
            var (o, dv) = (new[] { origin.x, origin.y, origin.z }, new[] { d.x, d.y, d.z });
            foreach (var c in Colliders(layerMask))
            {
                if (c.Holds(origin)) continue;
                float near = 0, far = maxDistance;
                var (lo, hi) = (c.center - c.half, c.center + c.half);
                var (l, h) = (new[] { lo.x, lo.y, lo.z }, new[] { hi.x, hi.y, hi.z });
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(dv[i]) < 1e-9f)
                    {
                        if (o[i] < l[i] || o[i] > h[i]) near = far + 1;
                        continue;
                    }
                    float t1 = (l[i] - o[i]) / dv[i], t2 = (h[i] - o[i]) / dv[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { point = origin + d * near, collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            foreach (var c in Colliders(layerMask))
            {
                var (lo, hi) = (c.center - c.half, c.center + c.half);
                var closest = new Vector3(Math.Clamp(position.x, lo.x, hi.x), Math.Clamp(position.y, lo.y, hi.y), Math.Clamp(position.z, lo.z, hi.z));
                if ((closest - position).sqrMagnitude <= radius * radius) return true;
            }
            return false;
        }

        // Whether an offset lies strictly inside half extents.
        internal static bool Within(Vector3 d, Vector3 s) => Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        static bool Overlap(Collider a, Collider b) => Within(a.center - b.center, a.half + b.half);

        static void Message(Collider a, Collider b, string message, bool collision = false)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var mb in self.gameObject.GetComponents<MonoBehaviour>())
                    if (mb.awake && !self.gameObject.destroyed)
                        Engine.Send(mb, message, collision ? new Collision { gameObject = other.gameObject } : other);
        }

        // One step: bodies and agents move, then overlapping pairs with a trigger get Enter, Stay and
        // Exit on the scripts of both objects, and solid pairs with a Rigidbody get OnCollisionEnter.
        internal static void Step()
        {
            foreach (var o in Engine.objects.Where(o => o.activeInHierarchy).ToArray())
            {
                var rb = o.GetComponent<Rigidbody>();
                if (rb != null) o.transform.position += rb.velocity * Time.deltaTime;
                var agent = o.GetComponent<AI.NavMeshAgent>();
                if (agent != null && agent.enabled && agent.hasDestination)
                    o.transform.position = Vector3.MoveTowards(o.transform.position, agent.destination, agent.speed * Time.deltaTime);
            }
            var all = Colliders();
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    var (a, b) = (all[i], all[j]);
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    if (!trigger && a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    now[(a, b)] = trigger;
                    if (trigger) Message(a, b, touching.ContainsKey((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
                    else if (!touching.ContainsKey((a, b))) Message(a, b, "OnCollisionEnter", true);
                }
            foreach (var ((a, b), trigger) in touching)
                if (trigger && !now.ContainsKey((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && !a.gameObject.destroyed && !b.gameObject.destroyed)
                    Message(a, b, "OnTriggerExit");
            touching = now;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        internal bool hasDestination;
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always returns true and only stores the point. Step then walks the agent straight
            // there at full speed, while a Unity agent plans a navmesh path and accelerates.
            return hasDestination = true;
        }
    }
}
