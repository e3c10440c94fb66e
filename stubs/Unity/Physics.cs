// Stand-in for Unity's physics and navigation (not Unity's code). Each collider is an axis-aligned
// box of its size around its object; a ray finds the nearest box that it enters, not one that it
// starts in. The whole ground is walkable, and an agent walks straight to its destination.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;
    }

    public class CapsuleCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            Vector3 d = direction / direction.magnitude;
            float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z };
            foreach (Collider c in Engine.ActiveComponents<Collider>())
            {
                Vector3 min = c.transform.position - c.size / 2, max = c.transform.position + c.size / 2;
                float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (v[i] == 0)
                    {
                        far = o[i] < lo[i] || o[i] > hi[i] ? -1 : far;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near <= hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
                }
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        private Vector3 target;
        private bool hasPath;

        public Vector3 destination
        {
            get { return target; }
            set { target = value; hasPath = true; }
        }

        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, target) : 0; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        // Each frame: turn toward the destination and walk to it at speed, up to the stopping distance.
        void Update()
        {
            Vector3 way = target - transform.position;
            float distance = way.magnitude;
            if (!hasPath || distance < 0.001f)
            {
                return;
            }
            // The agent snaps to face the destination each frame and then moves at a constant
            // speed, whereas Unity's agent turns at its angularSpeed and accelerates up to its
            // speed.
            transform.rotation = Quaternion.Euler(new Vector3(0, (float)(Math.Atan2(way.x, way.z) * 180 / Math.PI), 0));
            if (distance > stoppingDistance)
            {
                transform.position += way / distance * Math.Min(speed * Time.deltaTime, distance - stoppingDistance);
            }
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        /// <summary>
        /// This always succeeds with the source position itself and ignores maxDistance and
        /// areaMask, whereas Unity returns false when no NavMesh point lies within maxDistance.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
