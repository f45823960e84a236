// Stand-in for the Unity engine (Unity can't run here): 2D bodies and colliders.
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

    static class Physics2D
    {
        internal static void Step(float dt) { }
        internal static void Clear() { }
    }
}
