// Stand-in for the Unity engine (Unity can't run here): the plain 2D physics of bodies and colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
        public bool simulated = true;

        public void AddForce(Vector2 force) => velocity += force * (1 / mass * Engine.FrameTime);
        public void AddTorque(float torque) => angularVelocity += torque / mass * Engine.FrameTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    // One step each frame: bodies fall and move, then pairs of colliders that start to overlap get
    // their messages once, and a body is pushed out of a collider that has no body.
    static class Physics2D
    {
        const float Skin = 0.02f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() => touching.Clear();

        static Rigidbody2D Body(Collider2D c) => c.GetComponent<Rigidbody2D>();
        static bool Moves(Rigidbody2D b) => b != null && b.simulated && !b.isKinematic;

        internal static void Step(float dt)
        {
            GameObject[] live = Engine.objects.Where(g => g.activeInHierarchy).ToArray();
            foreach (Rigidbody2D body in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(Moves))
            {
                body.velocity += Vector2.up * (-9.81f * body.gravityScale * dt);
                body.transform.position += (Vector3)(body.velocity * dt);
                Vector3 angles = body.transform.eulerAngles;
                angles.z += body.angularVelocity * dt;
                body.transform.eulerAngles = angles;
            }
            Collider2D[] colliders = live.SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && (Body(c) == null || Body(c).simulated)).ToArray();
            Rigidbody2D[] bodies = colliders.Select(Body).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((bodies[i] == null && bodies[j] == null) || !Overlap(a, b, Skin, out Vector2 min, out Vector2 max)) continue;
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && bodies[j] == null && Moves(bodies[i])) PushOut(a, b, bodies[i]);
                    if (!trigger && bodies[i] == null && Moves(bodies[j])) PushOut(b, a, bodies[j]);
                    if (touching.Contains((a, b))) continue;
                    if (trigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                        Send(b.gameObject, "OnTriggerEnter2D", a);
                        continue;
                    }
                    ContactPoint2D[] contacts = { new ContactPoint2D { point = (min + max) * 0.5f } };
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, contacts = contacts });
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, contacts = contacts });
                }
            }
            touching = now;
        }

        static void Send(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(m, message, arg);
        }

        // The collider as a box: its size and offset scaled by the object's localScale.
        static void Box(Collider2D c, out Vector2 min, out Vector2 max)
        {
            Vector3 scale = c.transform.localScale;
            Vector2 size = (c as BoxCollider2D)?.size ?? ((CapsuleCollider2D)c).size;
            Vector2 center = c.transform.position + new Vector3(c.offset.x * scale.x, c.offset.y * scale.y);
            Vector2 half = new Vector2(MathF.Abs(size.x * scale.x) / 2, MathF.Abs(size.y * scale.y) / 2);
            min = center + half * -1;
            max = center + half;
        }

        // The overlap of the two boxes, each grown by margin.
        static bool Overlap(Collider2D a, Collider2D b, float margin, out Vector2 min, out Vector2 max)
        {
            Box(a, out Vector2 aMin, out Vector2 aMax);
            Box(b, out Vector2 bMin, out Vector2 bMax);
            min = new Vector2(MathF.Max(aMin.x, bMin.x), MathF.Max(aMin.y, bMin.y));
            max = new Vector2(MathF.Min(aMax.x, bMax.x), MathF.Min(aMax.y, bMax.y));
            return max.x - min.x > -margin && max.y - min.y > -margin;
        }

        // Moves the body's object out along the shallower side, and takes away its speed into the other.
        static void PushOut(Collider2D moving, Collider2D still, Rigidbody2D body)
        {
            Overlap(moving, still, 0, out Vector2 min, out Vector2 max);
            Box(moving, out Vector2 mMin, out Vector2 mMax);
            Box(still, out Vector2 sMin, out Vector2 sMax);
            float sideX = mMin.x + mMax.x < sMin.x + sMax.x ? -1 : 1, sideY = mMin.y + mMax.y < sMin.y + sMax.y ? -1 : 1;
            if (max.x - min.x < max.y - min.y)
            {
                moving.transform.position += new Vector3(sideX * MathF.Max(max.x - min.x, 0), 0);
                if (body.velocity.x * sideX < 0) body.velocity.x = 0;
            }
            else
            {
                moving.transform.position += new Vector3(0, sideY * MathF.Max(max.y - min.y, 0));
                if (body.velocity.y * sideY < 0) body.velocity.y = 0;
            }
        }
    }
}
