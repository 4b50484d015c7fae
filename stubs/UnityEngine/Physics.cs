// Stand-in for Unity's physics components, kept plain: colliders are boxes around their object (a size, ignoring
// rotation); Rigidbody moves by its velocity and gathered forces, or by its wheels; CharacterController.Move
// stands on solid ground.
namespace UnityEngine
{
    public enum CollisionFlags
    {
        None,
        Below
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal Vector3 Half()
        {
            Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
            return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, h = Half() + other.Half();
            return System.Math.Abs(d.x) < h.x && System.Math.Abs(d.y) < h.y && System.Math.Abs(d.z) < h.z;
        }

        internal bool Moved()
        {
            return attachedRigidbody != null || GetComponentInParent<CharacterController>() != null;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public bool isGrounded;

        /// <summary>
        /// Unlike Unity, walls and ceilings never stop the motion here: the controller only lands
        /// on the top face of a non-trigger BoxCollider without a Rigidbody while not moving up,
        /// and only Below or None is returned.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 before = transform.position, h = Half();
            transform.position = before + motion;
            isGrounded = false;
            foreach (GameObject go in Engine.Live())
            {
                BoxCollider ground = go.GetComponent<BoxCollider>();
                if (ground == null || ground.isTrigger || ground.attachedRigidbody != null || motion.y > 0)
                {
                    continue;
                }
                Vector3 at = transform.position, g = ground.transform.position, gh = ground.Half();
                float top = g.y + gh.y;
                if (System.Math.Abs(at.x - g.x) < h.x + gh.x && System.Math.Abs(at.z - g.z) < h.z + gh.z
                    && before.y - h.y >= top - 1e-3f && at.y - h.y <= top + 1e-3f)
                {
                    transform.position = new Vector3(at.x, top + h.y, at.z);
                    isGrounded = true;
                    if (motion.y < 0)
                    {
                        Engine.Send(gameObject, "OnControllerColliderHit", new ControllerColliderHit { normal = Vector3.up, transform = ground.transform });
                    }
                }
            }
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class ControllerColliderHit
    {
        public Vector3 normal;
        public Transform transform;
    }

    public class Collision
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        Vector3 force;

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 f)
        {
            force = force + f;
        }

        public void AddForce(float x, float y, float z)
        {
            AddForce(new Vector3(x, y, z));
        }

        internal void Integrate()
        {
            WheelCollider.Drive(this);
            if (useGravity)
            {
                velocity.y -= 9.81f * Engine.step;
            }
            velocity = velocity + force * Engine.step;
            force = Vector3.zero;
            transform.position = transform.position + velocity * Engine.step;
        }
    }

    public class WheelCollider : Component
    {
        public float steerAngle;
        public float motorTorque;
        const float grip = 0.02f;

        // The wheels under a body grip the ground: it goes at the mean of their pushes (along each wheel's forward,
        // turned by its steerAngle) and turns by their moment about its centre.
        internal static void Drive(Rigidbody body)
        {
            Vector3 push = Vector3.zero;
            float turn = 0, spread = 0;
            int count = 0;
            for (int i = 0; i < body.transform.childCount; i++)
            {
                WheelCollider wheel = body.transform.GetChild(i).GetComponent<WheelCollider>();
                if (wheel != null)
                {
                    Vector3 r = wheel.transform.position - body.transform.position;
                    Vector3 f = wheel.transform.rotation * Quaternion.Euler(0, wheel.steerAngle, 0) * Vector3.forward * wheel.motorTorque * grip;
                    push = push + f;
                    turn += Vector3.Cross(r, f).y;
                    spread += r.x * r.x + r.z * r.z;
                    count++;
                }
            }
            if (count > 0)
            {
                // Unlike Unity, where motor torque turns the wheels against friction and
                // suspension, a wheeled body's velocity is replaced every step, so zero torque
                // halts it at once and earlier vertical speed is dropped.
                body.velocity = push / count;
                body.rotation = Quaternion.Euler(0, turn / spread * Engine.step * 180 / Mathf.PI, 0) * body.rotation;
            }
        }
    }
}
