// Plain stand-in for Unity's physics types: Rigidbody, Collision, ContactPoint, Physics, Ray and
// RaycastHit. There is no simulation: a rigidbody only keeps the spin torques give it, collisions are
// made and delivered by the host, and a raycast hits nothing.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        // Unity's fixed step, over which a force or acceleration acts.
        const float FixedStep = 0.02f;

        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;

        // The torque, in this body's own axes, changes the spin at once as one fixed step would
        // (mass and inertia taken as 1); nothing else is simulated.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 change = transform.rotation * torque;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) change *= FixedStep;
            angularVelocity += change;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 point, Vector3 normal)
        {
            this.point = point;
            this.normal = normal;
        }

        public Vector3 point { get; }
        public Vector3 normal { get; }
    }

    // Made by the host and sent as OnCollisionEnter/Exit to the scripts it concerns.
    public class Collision
    {
        public Collision(GameObject gameObject, params ContactPoint[] contacts)
        {
            this.gameObject = gameObject;
            this.contacts = contacts;
        }

        // The other object.
        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; }
    }

    public static class Physics
    {
        // No colliders are simulated, so nothing is ever hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
