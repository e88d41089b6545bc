// Stand-in for Unity's built-in components: physics bodies and colliders (no simulation), the
// Animator (the host stands in for the controller's transitions), audio, camera and UI text.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, angularVelocity;

        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
                velocity += force * (Time.fixedDeltaTime / mass);
        }

        public void AddRelativeTorque(Vector3 torque)
        {
            // Divides by mass, whereas Unity scales angular change by the body's inertia tensor.
            if (!isKinematic)
                angularVelocity += transform.rotation * torque * (Time.fixedDeltaTime / mass);
        }
    }

    public class Collider : Behaviour
    {
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>())
                        return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the full motion with no collision handling and returns nothing, unlike Unity's,
        /// which stops at colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Collision { }

    public static class Physics
    {
        /// <summary>Enabled colliders of active objects on the mask's layers whose position lies within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0
                && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime;
        public bool IsName(string name) => this.name == name;
    }

    /// <summary>Every state's clip lasts one second; activating the object starts it again.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<int, (string name, float start)> states = new Dictionary<int, (string, float)>();
        float activated;

        /// <summary>
        /// Triggers are never cleared, and GetBool reports them. Unity consumes a trigger on its
        /// transition, and its GetBool reads bool parameters.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public bool GetBool(string name) => triggers.Contains(name);
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out var value) ? value : 0;
        public void Play(string stateName, int layer) => states[layer] = (stateName, Time.time);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            (string name, float start) state = states.TryGetValue(layerIndex, out var s) ? s : ("", activated);
            return new AnimatorStateInfo { name = state.name, normalizedTime = Time.time - state.start };
        }

        internal override void Activated()
        {
            states.Clear();
            activated = Time.time;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class Camera : Behaviour { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
