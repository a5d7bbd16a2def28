// Stand-in for Unity's built-in components and assets (renderers, TextMesh, Camera, 2D colliders
// and rigidbodies, Animator, audio, Canvas, sprites and textures). They hold their data only: nothing
// is drawn, played or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Bounds are those of a one-unit square at the object's position, scaled with it.
    /// </summary>
    public class Renderer : Component
    {
        private bool _enabled = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public int sortingOrder { get; set; }

        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class SpriteRenderer : Renderer
    {
        private Color _color = Color.white;

        public Sprite sprite { get; set; }

        public Color color { get { return _color; } set { _color = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        private Color _color = Color.white;

        public string text { get; set; }

        public int fontSize { get; set; }

        public Color color { get { return _color; } set { _color = value; } }
    }

    /// <summary>
    /// Orthographic camera; its aspect is that of its rect on the screen.
    /// </summary>
    public class Camera : Behaviour
    {
        private Rect _rect = new Rect(0, 0, 1, 1);
        private float _orthographicSize = 5;

        public float orthographicSize { get { return _orthographicSize; } set { _orthographicSize = value; } }

        public Rect rect { get { return _rect; } set { _rect = value; } }

        public float aspect { get { return Screen.width * _rect.width / (Screen.height * _rect.height); } }
    }

    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class BoxCollider2D : Collider2D
    {
        private Vector2 _size = new Vector2(1, 1);

        public Vector2 size { get { return _size; } set { _size = value; } }

        public override Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.Scale(_size, transform.lossyScale)); }
        }
    }

    public class Rigidbody2D : Component
    {
        private float _gravityScale = 1;

        public Vector2 velocity { get; set; }

        public float gravityScale { get { return _gravityScale; } set { _gravityScale = value; } }
    }

    /// <summary>
    /// A contact with another object, as the host reports it.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public class Animator : Behaviour
    {
        private float _speed = 1;
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public float speed { get { return _speed; } set { _speed = value; } }

        public void SetBool(string name, bool value) { _bools[name] = value; }

        public bool GetBool(string name) { return _bools.TryGetValue(name, out var value) && value; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Pause() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    /// <summary>
    /// pause and volume apply to every audio source.
    /// </summary>
    public static class AudioListener
    {
        public static bool pause { get; set; }

        public static float volume { get; set; } = 1;
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }
}
