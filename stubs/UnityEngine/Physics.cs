// Stand-in for the Unity engine: 2D bodies and colliders. No simulation runs: bodies keep their
// velocity and mass, and the host reports the contacts.
namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None,
        FreezeAll
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force / mass * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public struct ContactPoint2D
    {
        public Vector2 normal;
    }

    public class Collision2D
    {
        readonly ContactPoint2D contact;

        internal Collision2D(GameObject other, Vector2 normal)
        {
            gameObject = other;
            contact.normal = normal;
        }

        public GameObject gameObject { get; }

        public ContactPoint2D GetContact(int index)
        {
            return contact;
        }
    }

    public static class Physics2D
    {
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
        }
    }
}
