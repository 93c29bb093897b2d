// Stand-in for the Unity engine, not the engine: the plainest physics that lets the game's scripts
// run (axis-aligned boxes scaled by the transform), written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    /// <summary>
    /// A box in the world; solid unless it is a trigger.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 Middle
        {
            get { return Vector3.zero; }
        }

        internal virtual Vector3 Extents
        {
            get { return new Vector3(0.5f, 0.5f, 0.5f); }
        }

        internal Vector3 Min
        {
            get { return Bound(-1); }
        }

        internal Vector3 Max
        {
            get { return Bound(1); }
        }

        private Vector3 Bound(int sign)
        {
            Vector3 middle = transform.TransformPoint(Middle);
            Vector3 scale = transform.lossyScale;
            Vector3 extents = Extents;
            return middle + sign * new Vector3(Math.Abs(scale.x * extents.x), Math.Abs(scale.y * extents.y), Math.Abs(scale.z * extents.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Middle
        {
            get { return center; }
        }

        internal override Vector3 Extents
        {
            get { return size / 2; }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 Middle
        {
            get { return center; }
        }

        /// <summary>
        /// Unity's SphereCollider is a true sphere scaled by the largest axis of the transform.
        /// Here it is a box with a half-width of radius on every axis, and Bound scales each axis
        /// by its own lossyScale component.
        /// </summary>
        internal override Vector3 Extents
        {
            get { return new Vector3(radius, radius, radius); }
        }
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    /// <summary>
    /// A box that moves only by Move and slides along the solid colliders it meets.
    /// </summary>
    public class CharacterController : Collider
    {
        private const float Skin = 1e-4f;

        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        public CollisionFlags collisionFlags { get; private set; }
        public Vector3 velocity { get; private set; }

        public bool isGrounded
        {
            get { return (collisionFlags & CollisionFlags.Below) != 0; }
        }

        internal override Vector3 Middle
        {
            get { return center; }
        }

        /// <summary>
        /// Unity's controller is a capsule of this radius and height. Here it is an upright box of
        /// the same width and height, so its corners catch on walls and ledges that a capsule's
        /// rounded ends would slide past.
        /// </summary>
        internal override Vector3 Extents
        {
            get { return new Vector3(radius, height / 2, radius); }
        }

        /// <summary>
        /// Moves along x, then y, then z, each stopped at the first solid collider in the way;
        /// then sets the flags and sends OnControllerColliderHit for each collider touched.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // Unity sweeps the capsule along the whole motion and climbs steps up to stepOffset.
            // Here the motion is split axis by axis, with no step climbing and no slope limit. The
            // hit passed with each message carries only the gameObject, not Unity's point, normal
            // or collider.
            Vector3 start = transform.position;
            List<Collider> solids = Physics.Live().Where(c => !c.isTrigger && c.gameObject != gameObject).ToList();
            List<Collider> hits = new List<Collider>();
            CollisionFlags flags = CollisionFlags.None;
            for (int axis = 0; axis < 3; axis++)
            {
                float wanted = Math.Abs(motion[axis]);
                if (wanted == 0)
                {
                    continue;
                }
                float allowed = wanted;
                Vector3 min = Min, max = Max;
                List<(Collider, float)> gaps = new List<(Collider, float)>();
                foreach (Collider solid in solids)
                {
                    if (!Physics.Overlap(this, solid, axis))
                    {
                        continue;
                    }
                    float gap = motion[axis] > 0 ? solid.Min[axis] - max[axis] : min[axis] - solid.Max[axis];
                    if (gap >= -Skin && gap < wanted)
                    {
                        gaps.Add((solid, gap));
                        allowed = Math.Min(allowed, Math.Max(gap, 0));
                    }
                }
                foreach ((Collider solid, float gap) in gaps.Where(g => g.Item2 <= allowed + Skin))
                {
                    hits.Add(solid);
                    flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
                }
                Vector3 position = transform.position;
                position[axis] += Math.Sign(motion[axis]) * allowed;
                transform.position = position;
            }
            collisionFlags = flags;
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
            foreach (Collider hit in hits.Distinct())
            {
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = hit.gameObject });
            }
            return flags;
        }
    }

    /// <summary>
    /// Finds which controllers touch which triggers and sends the trigger messages.
    /// </summary>
    internal static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Live()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// Whether two boxes overlap on every axis but the one skipped.
        /// </summary>
        internal static bool Overlap(Collider a, Collider b, int skipAxis = -1)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            for (int axis = 0; axis < 3; axis++)
            {
                if (axis != skipAxis && (Math.Min(aMax[axis], bMax[axis]) - Math.Max(aMin[axis], bMin[axis]) <= 1e-4f))
                {
                    return false;
                }
            }
            return true;
        }

        internal static void Triggers()
        {
            List<Collider> live = Live();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (CharacterController controller in live.OfType<CharacterController>())
            {
                foreach (Collider other in live)
                {
                    if (other.gameObject != controller.gameObject && (controller.isTrigger || other.isTrigger) && Overlap(controller, other))
                    {
                        now.Add((controller, other));
                    }
                }
            }
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach ((Collider a, Collider b) in before.Where(pair => !now.Contains(pair)))
            {
                Send(a, b, "OnTriggerExit");
            }
            foreach ((Collider a, Collider b) in now)
            {
                Send(a, b, before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
            }
        }

        internal static void Clear()
        {
            touching.Clear();
        }

        private static void Send(Collider a, Collider b, string message)
        {
            if (!a.destroyed && !b.destroyed)
            {
                a.gameObject.SendMessage(message, b);
                b.gameObject.SendMessage(message, a);
            }
        }
    }
}
