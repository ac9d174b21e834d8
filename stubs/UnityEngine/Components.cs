// Stand-in for UnityEngine's built-in components and assets. Nothing is drawn, played or simulated:
// each keeps what it was told (velocity and forces added, material and colour, animator state,
// clip played, particles playing) for the host to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
        public float drag;
        /// <summary>The sum of the forces and torques added (there is no simulation).</summary>
        public Vector3 addedForce, addedTorque;

        public void AddForce(Vector3 force) => addedForce += force;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddTorque(float x, float y, float z) => addedTorque += new Vector3(x, y, z);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class BoxCollider : Collider { }

    public class CapsuleCollider : Collider { }

    /// <summary>A contact that the host delivers with SendMessage("OnCollisionEnter", new Collision(other)).</summary>
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }

        public Material(Material source)
        {
            color = source.color;
            name = source.name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;

        /// <summary>
        /// The first read makes a new white Material in this stub, where Unity returns a copy of
        /// the renderer's shared material.
        /// </summary>
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            // Grows the point list to fit the index in this stub, where Unity's LineRenderer needs
            // positionCount set first and rejects an index past it.
            if (index >= points.Length) System.Array.Resize(ref points, index + 1);
            points[index] = position;
        }

        public Vector3 GetPosition(int index) => points[index];
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public Color startColor = Color.white;
        /// <summary>The time simulated so far.</summary>
        public float time;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last asked for with Play.</summary>
        public string stateName;
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void Play(string state) => stateName = state;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// A trigger stays set in this stub, as nothing consumes it, unlike Unity, where the
        /// transition that uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;
        /// <summary>Every clip played with PlayOneShot, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip shot) => oneShots.Add(shot);
    }
}
