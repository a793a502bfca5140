// Stand-in for Unity's physics (Rigidbody, Collider, BoxCollider, WheelCollider, Collision, RaycastHit, Physics): a plain box world, written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    /// <summary>
    /// A body that moves by its velocity each physics step. No gravity, no rotation dynamics;
    /// frozen position axes do not move.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public RigidbodyConstraints constraints;
        public Vector3 centerOfMass;

        /// <summary>Changes the velocity by force / mass over one physics step.</summary>
        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }

        /// <summary>Stops the body.</summary>
        public void Sleep()
        {
            velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// A collider. Unlike Behaviour it has its own enabled flag, as in Unity.
    /// </summary>
    public class Collider : Component
    {
        private static int _count;

        public bool enabled = true;
        public bool isTrigger;

        /// <summary>Tells colliders apart in the physics' pair set.</summary>
        internal readonly int Id = ++_count;

        /// <summary>The Rigidbody on this object or a parent.</summary>
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        /// <summary>The axis-aligned world box of this collider; false when it has none.</summary>
        internal virtual bool GetBox(out Vector3 min, out Vector3 max)
        {
            min = max = Vector3.zero;
            return false;
        }
    }

    /// <summary>
    /// A box: center and size in the object's local space.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box scaled by the object's scale, turned by its rotation and bounded by an axis-aligned
        /// box in world space.
        /// </summary>
        internal override bool GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 scale = Vector3.one;
            for (Transform t = transform; t != null; t = t.parent)
            {
                scale = Vector3.Scale(scale, t.localScale);
            }
            Quaternion rotation = transform.rotation;
            Vector3 mid = transform.position + rotation * Vector3.Scale(center, scale);
            Vector3 half = Vector3.Scale(size, scale) * 0.5f;
            Vector3 ex = Abs(rotation * new Vector3(half.x, 0f, 0f));
            Vector3 ey = Abs(rotation * new Vector3(0f, half.y, 0f));
            Vector3 ez = Abs(rotation * new Vector3(0f, 0f, half.z));
            Vector3 extent = ex + ey + ez;
            min = mid - extent;
            max = mid + extent;
            return true;
        }

        private static Vector3 Abs(Vector3 v)
        {
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    /// <summary>
    /// A wheel of its rigidbody: motorTorque pushes the body forward, brakeTorque slows it; always
    /// grounded. It takes no part in overlaps or ray casts.
    /// </summary>
    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1f };

        public bool isGrounded => true;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    /// <summary>
    /// What a collision tells the receiver about the other side.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        /// <summary>The receiver's velocity minus the other's.</summary>
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform => collider != null ? collider.transform : null;
    }

    /// <summary>
    /// The physics step, ray casts and overlap tests over the colliders' world boxes.
    /// </summary>
    public static class Physics
    {
        private class Pair
        {
            public Collider A;
            public Collider B;
            public bool Trigger;
        }

        private static Dictionary<long, Pair> _pairs = new Dictionary<long, Pair>();
        private static int[] _ignoredLayers = new int[32];

        /// <summary>Sets whether colliders on the two layers pass through each other (the project's layer matrix).</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                _ignoredLayers[layer1] |= 1 << layer2;
                _ignoredLayers[layer2] |= 1 << layer1;
            }
            else
            {
                _ignoredLayers[layer1] &= ~(1 << layer2);
                _ignoredLayers[layer2] &= ~(1 << layer1);
            }
        }

        /// <summary>
        /// Casts a ray against the boxes of colliders on layerMask and gives the nearest hit within
        /// maxDistance. A ray that starts inside a box does not hit it.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
            int layerMask, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (Collider collider in Candidates(layerMask, queryTriggerInteraction))
            {
                collider.GetBox(out Vector3 min, out Vector3 max);
                float near = float.NegativeInfinity;
                float far = float.PositiveInfinity;
                if (!Slab(origin.x, dir.x, min.x, max.x, ref near, ref far)
                    || !Slab(origin.y, dir.y, min.y, max.y, ref near, ref far)
                    || !Slab(origin.z, dir.z, min.z, max.z, ref near, ref far))
                {
                    continue;
                }
                if (near < 0f || near > maxDistance || (found && near >= hitInfo.distance))
                {
                    continue;
                }
                found = true;
                hitInfo = new RaycastHit { point = origin + dir * near, distance = near, collider = collider };
            }
            return found;
        }

        /// <summary>Colliders on layerMask whose boxes touch the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask,
            QueryTriggerInteraction queryTriggerInteraction)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider collider in Candidates(layerMask, queryTriggerInteraction))
            {
                collider.GetBox(out Vector3 min, out Vector3 max);
                Vector3 closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x),
                    Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if ((closest - position).sqrMagnitude <= radius * radius)
                {
                    result.Add(collider);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// One physics step: wheels drive and brake their bodies, bodies move by their velocity,
        /// then overlapping pairs get their trigger and collision messages.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (WheelCollider wheel in Engine.Active<WheelCollider>())
            {
                Rigidbody body = wheel.attachedRigidbody;
                if (wheel.enabled && body != null)
                {
                    Drive(wheel, body, dt);
                }
            }

            foreach (Rigidbody body in Engine.Active<Rigidbody>())
            {
                Vector3 step = body.velocity * dt;
                RigidbodyConstraints frozen = body.constraints;
                step.x = (frozen & RigidbodyConstraints.FreezePositionX) != 0 ? 0f : step.x;
                step.y = (frozen & RigidbodyConstraints.FreezePositionY) != 0 ? 0f : step.y;
                step.z = (frozen & RigidbodyConstraints.FreezePositionZ) != 0 ? 0f : step.z;
                body.transform.position += step;
            }

            UpdatePairs();
        }

        /// <summary>
        /// A wheel's torque acts as a force of torque / radius along the body's forward: the motor
        /// adds to the speed, the brake takes forward (or backward) speed towards zero, never past it.
        /// </summary>
        private static void Drive(WheelCollider wheel, Rigidbody body, float dt)
        {
            Vector3 forward = body.transform.rotation * Vector3.forward;
            body.velocity += forward * (wheel.motorTorque / wheel.radius / body.mass * dt);

            float speed = Vector3.Dot(body.velocity, forward);
            float slowed = Mathf.MoveTowards(speed, 0f, wheel.brakeTorque / wheel.radius / body.mass * dt);
            body.velocity += forward * (slowed - speed);
        }

        private static void UpdatePairs()
        {
            List<Collider> colliders = new List<Collider>();
            Dictionary<Collider, Vector3[]> boxes = new Dictionary<Collider, Vector3[]>(ReferenceEqualityComparer.Instance);
            Dictionary<Collider, Rigidbody> bodies = new Dictionary<Collider, Rigidbody>(ReferenceEqualityComparer.Instance);
            foreach (Collider collider in Engine.Active<Collider>())
            {
                if (collider.enabled && collider.GetBox(out Vector3 min, out Vector3 max))
                {
                    colliders.Add(collider);
                    boxes[collider] = new[] { min, max };
                    bodies[collider] = collider.attachedRigidbody;
                }
            }

            Dictionary<long, Pair> current = new Dictionary<long, Pair>();
            List<Pair> entered = new List<Pair>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    Rigidbody bodyA = bodies[a];
                    Rigidbody bodyB = bodies[b];
                    if ((bodyA == null && bodyB == null) || (bodyA != null && ReferenceEquals(bodyA, bodyB))
                        || (_ignoredLayers[a.gameObject.layer] & (1 << b.gameObject.layer)) != 0
                        || !Overlap(boxes[a], boxes[b]))
                    {
                        continue;
                    }
                    long key = a.Id < b.Id ? ((long)a.Id << 32) | (uint)b.Id : ((long)b.Id << 32) | (uint)a.Id;
                    if (!_pairs.TryGetValue(key, out Pair pair))
                    {
                        pair = new Pair { A = a, B = b, Trigger = a.isTrigger || b.isTrigger };
                        entered.Add(pair);
                    }
                    current[key] = pair;
                }
            }

            // A pair that ended because a side was destroyed, disabled or deactivated ends silently,
            // as in Unity; only a pair whose sides moved apart gets OnTriggerExit.
            List<Pair> exited = new List<Pair>();
            foreach (KeyValuePair<long, Pair> old in _pairs)
            {
                if (!current.ContainsKey(old.Key) && old.Value.Trigger
                    && boxes.ContainsKey(old.Value.A) && boxes.ContainsKey(old.Value.B))
                {
                    exited.Add(old.Value);
                }
            }
            _pairs = current;

            foreach (Pair pair in exited)
            {
                Send(pair.A, "OnTriggerExit", pair.B);
                Send(pair.B, "OnTriggerExit", pair.A);
            }
            foreach (Pair pair in entered)
            {
                if (pair.Trigger)
                {
                    Send(pair.A, "OnTriggerEnter", pair.B);
                    Send(pair.B, "OnTriggerEnter", pair.A);
                }
                else
                {
                    Vector3[] boxA = boxes[pair.A];
                    Vector3[] boxB = boxes[pair.B];
                    Send(pair.A, "OnCollisionEnter", Hit(pair.A, boxA, bodies[pair.A], pair.B, boxB, bodies[pair.B]));
                    Send(pair.B, "OnCollisionEnter", Hit(pair.B, boxB, bodies[pair.B], pair.A, boxA, bodies[pair.A]));
                }
            }
        }

        /// <summary>
        /// The collision as self sees it: one contact in the middle of the overlap, its normal along
        /// the axis of least overlap, pointing from the other towards self.
        /// </summary>
        private static Collision Hit(Collider self, Vector3[] selfBox, Rigidbody selfBody,
            Collider other, Vector3[] otherBox, Rigidbody otherBody)
        {
            Vector3 low = new Vector3(Math.Max(selfBox[0].x, otherBox[0].x), Math.Max(selfBox[0].y, otherBox[0].y),
                Math.Max(selfBox[0].z, otherBox[0].z));
            Vector3 high = new Vector3(Math.Min(selfBox[1].x, otherBox[1].x), Math.Min(selfBox[1].y, otherBox[1].y),
                Math.Min(selfBox[1].z, otherBox[1].z));
            Vector3 depth = high - low;
            Vector3 apart = (selfBox[0] + selfBox[1]) * 0.5f - (otherBox[0] + otherBox[1]) * 0.5f;
            Vector3 normal;
            if (depth.x <= depth.y && depth.x <= depth.z)
            {
                normal = new Vector3(apart.x < 0f ? -1f : 1f, 0f, 0f);
            }
            else if (depth.y <= depth.z)
            {
                normal = new Vector3(0f, apart.y < 0f ? -1f : 1f, 0f);
            }
            else
            {
                normal = new Vector3(0f, 0f, apart.z < 0f ? -1f : 1f);
            }

            Vector3 selfVelocity = selfBody != null ? selfBody.velocity : Vector3.zero;
            Vector3 otherVelocity = otherBody != null ? otherBody.velocity : Vector3.zero;
            return new Collision
            {
                gameObject = other.gameObject,
                collider = other,
                rigidbody = otherBody,
                relativeVelocity = selfVelocity - otherVelocity,
                contacts = new[] { new ContactPoint { point = (low + high) * 0.5f, normal = normal } }
            };
        }

        /// <summary>Sends to the collider's object and, when it is another, its rigidbody's object.</summary>
        private static void Send(Collider collider, string message, object value)
        {
            GameObject own = collider.gameObject;
            Rigidbody body = collider.attachedRigidbody;
            own.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            if (body != null && !ReferenceEquals(body.gameObject, own))
            {
                body.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        private static bool Overlap(Vector3[] a, Vector3[] b)
        {
            return a[0].x <= b[1].x && b[0].x <= a[1].x
                && a[0].y <= b[1].y && b[0].y <= a[1].y
                && a[0].z <= b[1].z && b[0].z <= a[1].z;
        }

        /// <summary>Enabled colliders with a box, on a layer in the mask; triggers unless ignored.</summary>
        private static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction query)
        {
            foreach (Collider collider in Engine.Active<Collider>())
            {
                if (collider.enabled && (layerMask & (1 << collider.gameObject.layer)) != 0
                    && !(collider.isTrigger && query == QueryTriggerInteraction.Ignore)
                    && collider.GetBox(out Vector3 min, out Vector3 max))
                {
                    yield return collider;
                }
            }
        }

        /// <summary>Narrows [near, far] to where the ray is inside the slab; false when it misses.</summary>
        private static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-8f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / dir;
            float t2 = (max - origin) / dir;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
