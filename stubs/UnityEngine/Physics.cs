// Stand-in for the Unity engine: plain physics. Colliders are spheres around their transforms,
// bodies move by their velocity, and overlaps send the trigger and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>Moved by its own script, not by velocity or forces.</summary>
        public bool isKinematic;

        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        /// <summary>
        /// Ignores explosionRadius, mode and mass. A non-kinematic body at any distance gains the
        /// full explosionForce away from the point, plus upwardsModifier straight up. Unity scales
        /// the force down with distance, leaves bodies outside a positive radius alone, and uses
        /// upwardsModifier to lower the explosion's apparent position.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            if (!isKinematic)
            {
                velocity = velocity + (transform.position - explosionPosition).normalized * explosionForce + Vector3.up * upwardsModifier;
            }
        }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public struct ContactPoint
    {
        public Collider thisCollider { get; internal set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static Collider[] Active()
        {
            return Engine.components.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToArray();
        }

        static bool Overlap(Collider a, Collider b)
        {
            return Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Active().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
        }

        /// <summary>
        /// Sends only the enter messages and OnTriggerExit; Unity also sends OnTriggerStay,
        /// OnCollisionStay and OnCollisionExit.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Engine.components.OfType<Rigidbody>().ToArray())
            {
                if (!body.isKinematic && body.gameObject.activeInHierarchy)
                {
                    body.transform.position = body.transform.position + body.velocity * deltaTime;
                }
            }
            Collider[] colliders = Active();
            touching.RemoveWhere(pair => !colliders.Contains(pair.Key) || !colliders.Contains(pair.Value));
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if (bodyA == null && bodyB == null || bodyA == bodyB)
                    {
                        continue;
                    }
                    var pair = new KeyValuePair<Collider, Collider>(a, b);
                    bool overlap = Overlap(a, b);
                    if (overlap == touching.Contains(pair) || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (overlap)
                    {
                        touching.Add(pair);
                    }
                    else
                    {
                        touching.Remove(pair);
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                        Send(a, bodyA, message, b);
                        Send(b, bodyB, message, a);
                    }
                    else if (overlap)
                    {
                        Send(a, bodyA, "OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = new[] { new ContactPoint { thisCollider = a } } });
                        Send(b, bodyB, "OnCollisionEnter", new Collision { gameObject = a.gameObject, contacts = new[] { new ContactPoint { thisCollider = b } } });
                    }
                }
            }
        }

        /// <summary>
        /// To the collider's object and, when it differs, to its body's object.
        /// </summary>
        static void Send(Collider self, Rigidbody body, string message, object other)
        {
            var receivers = new List<GameObject> { self.gameObject };
            if (body != null && body.gameObject != self.gameObject)
            {
                receivers.Add(body.gameObject);
            }
            foreach (GameObject receiver in receivers)
            {
                receiver.SendMessage(message, other);
            }
        }
    }
}
