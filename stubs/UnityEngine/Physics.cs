// Plain stand-in for Unity's physics types: Rigidbody, Collision, ContactPoint, Physics, Ray and
// RaycastHit. There is no simulation: a rigidbody only keeps the spin torques give it, collisions are
// made and delivered by the host, and a raycast hits only box colliders.
namespace UnityEngine
{
    public enum ForceMode { Acceleration = 5 }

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
            if (mode == ForceMode.Acceleration) change *= FixedStep;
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

        internal Vector3 origin { get; }
        internal Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    // A box in its object's own space (position, rotation and scale apply), for raycasts only.
    public class BoxCollider : Component
    {
        internal Vector3 center = Vector3.zero;
        internal Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        // The nearest box collider of an active object along the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                // The ray in the box's space; a point's distance along it stays the same.
                Vector3 o = box.transform.InverseTransformPoint(ray.origin) - box.center;
                Vector3 d = box.transform.InverseTransformPoint(ray.origin + ray.direction) - box.center - o;
                float[] from = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, half = { box.size.x / 2f, box.size.y / 2f, box.size.z / 2f };
                float enter = 0f, exit = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    if (dir[i] == 0f)
                    {
                        if (from[i] < -half[i] || from[i] > half[i]) exit = -1f;
                        continue;
                    }
                    float a = (-half[i] - from[i]) / dir[i], b = (half[i] - from[i]) / dir[i];
                    enter = Mathf.Max(enter, Mathf.Min(a, b));
                    exit = Mathf.Min(exit, Mathf.Max(a, b));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }
}
