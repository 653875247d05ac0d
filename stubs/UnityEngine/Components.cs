// Stand-in for the Unity engine (not Unity's code): the built-in components the scripts use. They hold data and
// nothing is drawn or simulated; sounds and animator triggers are printed so a run shows them.
using System;
using System.Linq;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }   // host: a blank sprite
    }

    public sealed class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length)   // host: a silent clip of that length
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];

        public Material material { get; set; }
        public int numCornerVertices { get; set; }
        public int numCapVertices { get; set; }
        public int positionCount { get { return positions.Length; } set { Array.Resize(ref positions, value); } }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    // Plays for its duration, one second, from the moment it is made.
    public class ParticleSystem : Component
    {
        [NonSerialized] readonly double started = Time.now;

        public Color startColor { get; set; } = Color.white;
        public bool isPlaying { get { return Time.now - started < 1; } }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    // Nothing moves by itself: forces only add to the velocity.
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType { get; set; }
        public float gravityScale { get; set; } = 1;
        public Vector2 velocity { get; set; }

        /// <summary>
        /// Unity applies a force divided by the body's mass over the physics step. Here the whole
        /// force lands on the velocity at once, so AddForce((0, 200)) on a body at rest gives a
        /// velocity of (0, 200).
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        internal abstract bool Holds(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override bool Holds(Vector2 point)
        {
            Vector2 d = point - (Vector2)transform.position;
            float r = radius * Math.Abs(transform.localScale.x);
            return d.x * d.x + d.y * d.y <= r * r;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        internal override bool Holds(Vector2 point)
        {
            Vector3 c = transform.position, scale = transform.localScale;
            return Math.Abs(point.x - c.x) <= size.x * Math.Abs(scale.x) / 2 && Math.Abs(point.y - c.y) <= size.y * Math.Abs(scale.y) / 2;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other, Vector2 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }

        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint2D[] contacts { get; }
    }

    public class DistanceJoint2D : Behaviour
    {
        public Vector2 connectedAnchor { get; set; }
    }

    public class HingeJoint2D : Behaviour
    {
        public Vector2 connectedAnchor { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play() { Engine.Log("sound " + name); }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Engine.Log("anim " + this.name + " " + name); }
    }

    public class Canvas : Behaviour { }

    // Orthographic, size 5, on a 1080 x 1920 screen: the view is 5.625 units wide and 10 high.
    public class Camera : Behaviour
    {
        const float width = 5.625f, height = 10, screenWidth = 1080, screenHeight = 1920;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / screenWidth - 0.5f) * width, c.y + (position.y / screenHeight - 0.5f) * height, c.z + position.z);
        }

        // host: the inverse of ScreenToWorldPoint.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / width + 0.5f) * screenWidth, ((position.y - c.y) / height + 0.5f) * screenHeight, position.z - c.z);
        }
    }
}
