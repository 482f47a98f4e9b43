// Stand-in for the Unity engine: the built-in components the scripts use. Rigidbody moves by its
// velocity each frame unless kinematic; Animator, AudioSource and ParticleSystem only remember what
// they were told, so a test can read it; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }

        public void MovePosition(Vector3 position) { transform.position = position; }

        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        internal override void HostStep()
        {
            if (!isKinematic) transform.position += velocity * Time.deltaTime;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class CapsuleCollider : Collider { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>Every trigger set, oldest first.</summary>
        public readonly List<string> triggers = new List<string>();

        public bool applyRootMotion { get; set; }

        public void SetTrigger(string name) { triggers.Add(name); }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the first active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(transform.position, transform.forward); }
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class SkinnedMeshRenderer : Component
    {
        public Material sharedMaterial { get; set; }
    }
}
