// A stand-in for the engine: 2D bodies and circle colliders, moved in a plain step with no real physics.
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;

        /// <summary>
        /// Force acts for one 0.02 s step and Impulse at once, on a mass of 1; Kinematic bodies
        /// ignore both.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
            {
                velocity += mode == ForceMode2D.Force ? force * 0.02f : force;
            }
        }

        /// <summary>
        /// Moves each Dynamic body by its velocity; when its path passes within the radius of
        /// another active collider, its scripts get OnTriggerEnter2D.
        /// </summary>
        internal static void Step()
        {
            GameObject[] objects = GameObject.active;
            foreach (GameObject o in objects)
            {
                Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                if (!o.activeSelf || body == null || body.bodyType != RigidbodyType2D.Dynamic)
                {
                    continue;
                }
                Vector3 from = o.transform.position;
                float dx = body.velocity.x * Time.deltaTime, dy = body.velocity.y * Time.deltaTime;
                if (dx == 0 && dy == 0)
                {
                    continue;
                }
                o.transform.position = new Vector3(from.x + dx, from.y + dy, from.z);
                foreach (GameObject other in objects)
                {
                    Collider2D collider = other.GetComponent<Collider2D>();
                    if (other == o || !other.activeSelf || collider == null)
                    {
                        continue;
                    }
                    Vector3 p = other.transform.position;
                    float t = System.Math.Clamp(((p.x - from.x) * dx + (p.y - from.y) * dy) / (dx * dx + dy * dy), 0, 1);
                    float ex = from.x + dx * t - p.x, ey = from.y + dy * t - p.y;
                    if (ex * ex + ey * ey <= collider.radius * collider.radius)
                    {
                        foreach (MonoBehaviour script in o.Components.OfType<MonoBehaviour>().ToArray())
                        {
                            script.Send("OnTriggerEnter2D", collider);
                        }
                    }
                }
            }
        }
    }
}
