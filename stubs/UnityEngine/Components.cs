// Stand-in for Unity's built-in components and assets. Nothing is rendered or heard: renderers,
// materials, textures and meshes keep their data, audio sources report what they play, particle
// systems count particles that live a while, 2D colliders raise trigger messages, GUILayout and
// Gizmos record what they draw. Written for this project from the calls the scripts make.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    #region Assets
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        [NonSerialized] private Color[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        /// <summary>
        /// There is no frame buffer: the read leaves the pixels clear, only the size counts.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot argument is ignored here, while Unity stores it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];

        public void RecalculateBounds() { }

        /// <summary>
        /// Every normal becomes Vector3.back whatever the triangles, while Unity computes each
        /// normal from the faces around the vertex.
        /// </summary>
        public void RecalculateNormals()
        {
            normals = new Vector3[vertices.Length];
            for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.back;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Material(Shader shader) { name = shader == null ? "Material" : shader.name; }

        public Material(Material source)
        {
            name = source.name;
            _properties = new Dictionary<string, object>(source._properties);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string property, Color value) { _properties[property] = value; }
        public Color GetColor(string property) { return Get(property, Color.clear); }
        public void SetFloat(string property, float value) { _properties[property] = value; }
        public float GetFloat(string property) { return Get(property, 0f); }
        public void SetTexture(string property, Texture value) { _properties[property] = value; }
        public Texture GetTexture(string property) { return Get<Texture>(property, null); }

        private T Get<T>(string property, T defaultValue)
        {
            object value;
            return _properties.TryGetValue(property, out value) ? (T)value : defaultValue;
        }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> _properties = new Dictionary<string, object>();

        public void Clear() { _properties.Clear(); }
        public void AddTexture(string name, Texture value) { _properties[name] = value; }
        public void SetTexture(string name, Texture value) { _properties[name] = value; }
        public void AddFloat(string name, float value) { _properties[name] = value; }
        public void SetFloat(string name, float value) { _properties[name] = value; }
        public float GetFloat(string name) { object v; return _properties.TryGetValue(name, out v) ? (float)v : 0f; }
        public Texture GetTexture(string name) { object v; return _properties.TryGetValue(name, out v) ? v as Texture : null; }
    }
    #endregion

    #region Renderers
    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] private Material _sharedMaterial;
        private Dictionary<string, object> _block = new Dictionary<string, object>();
        [NonSerialized] private bool _ownMaterial;

        public Material sharedMaterial { get { return _sharedMaterial; } set { _sharedMaterial = value; _ownMaterial = false; } }

        /// <summary>
        /// The first read makes this renderer its own copy of the shared material.
        /// </summary>
        public Material material
        {
            get
            {
                // The copy keeps the shared material's name, while Unity adds " (Instance)" to it.
                if (!_ownMaterial)
                {
                    _sharedMaterial = _sharedMaterial == null ? new Material((Shader)null) : new Material(_sharedMaterial);
                    _ownMaterial = true;
                }
                return _sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public void GetPropertyBlock(MaterialPropertyBlock block) { block._properties = new Dictionary<string, object>(_block); }
        public void SetPropertyBlock(MaterialPropertyBlock block) { _block = new Dictionary<string, object>(block._properties); }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        /// <summary>
        /// Both properties are one field here, while in Unity reading mesh makes and keeps an
        /// instance copy of sharedMesh.
        /// </summary>
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllGameObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
    #endregion

    #region Audio
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [NonSerialized] private bool _playing;

        /// <summary>
        /// Stays true after Play until Stop, even for a clip that is not looping and has ended; in
        /// Unity it turns false when the clip finishes.
        /// </summary>
        public bool isPlaying { get { return _playing; } }

        public void Play()
        {
            _playing = clip != null;
            Debug.Log("Music: " + (clip == null ? "none" : clip.name) + (loop ? " (loop)" : "") + " at volume " + volume.ToString("0.##"));
        }

        public void Stop() { _playing = false; }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (oneShot == null) return;
            Debug.Log("Sound: " + oneShot.name + " at volume " + volumeScale.ToString("0.##"));
        }
    }
    #endregion

    #region Particles
    /// <summary>
    /// Particles are ages: emission adds them at the rate while playing, and each lives
    /// startLifetime seconds of its own time (scaled by playbackSpeed).
    /// </summary>
    public class ParticleSystem : Component
    {
        internal static readonly List<ParticleSystem> All = new List<ParticleSystem>();

        public float emissionRate = 10f;
        public float startLifetime = 1f;
        public float playbackSpeed = 1f;
        public bool enableEmission = true;
        public bool playOnAwake = true;
        [NonSerialized] private readonly List<float> _ages = new List<float>();
        [NonSerialized] private bool _stopped;
        [NonSerialized] private float _toEmit;

        public int particleCount { get { return _ages.Count; } }
        public bool isPlaying { get { return playOnAwake ? !_stopped : _played && !_stopped; } }
        [NonSerialized] private bool _played;

        public void Play() { _played = true; _stopped = false; }
        public void Stop() { _stopped = true; }

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++) _ages.Add(0f);
        }

        internal static void StepAll(float deltaTime)
        {
            All.RemoveAll(p => !p);
            foreach (ParticleSystem p in All.ToArray())
                if (p.gameObject.activeInHierarchy && !p.gameObject.InPrefab) p.Step(deltaTime);
        }

        private void Step(float deltaTime)
        {
            float dt = deltaTime * playbackSpeed;
            for (int i = 0; i < _ages.Count; i++) _ages[i] += dt;
            _ages.RemoveAll(a => a >= startLifetime);
            if (!isPlaying || !enableEmission) return;
            _toEmit += emissionRate * dt;
            int whole = (int)_toEmit;
            _toEmit -= whole;
            Emit(whole);
        }
    }
    #endregion

    #region Physics 2D
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Defaults to true here, while Unity defaults to false; this stub also raises trigger
        /// messages whatever this flag holds.
        /// </summary>
        public bool isTrigger = true;
        public Vector2 offset;

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        internal virtual float WorldRadius { get { return 0; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }
    }

    /// <summary>
    /// After each fixed step, pairs of enabled colliders of active objects that start to overlap
    /// send OnTriggerEnter2D to the scripts of both objects.
    /// </summary>
    public static class Physics2D
    {
        private static HashSet<Tuple<Collider2D, Collider2D>> _touching = new HashSet<Tuple<Collider2D, Collider2D>>();

        internal static void Reset() { _touching.Clear(); }

        private static List<Collider2D> Live()
        {
            List<Collider2D> result = new List<Collider2D>();
            foreach (GameObject go in Engine.AllGameObjects())
                if (go.activeInHierarchy)
                    foreach (Collider2D c in go.GetComponents<Collider2D>())
                        if (c.enabled) result.Add(c);
            return result;
        }

        private static bool Overlap(Collider2D a, Vector2 center, float radius)
        {
            return (a.Center - center).sqrMagnitude <= (a.WorldRadius + radius) * (a.WorldRadius + radius);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Live().Where(c => Overlap(c, point, radius)).ToArray();
        }

        /// <summary>
        /// Only OnTriggerEnter2D is sent, with no OnTriggerStay2D or OnTriggerExit2D, and no
        /// Rigidbody2D is needed, while Unity requires one on at least one of the objects.
        /// </summary>
        internal static void Step()
        {
            List<Collider2D> live = Live();
            HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
            List<Tuple<Collider2D, Collider2D>> entered = new List<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (live[i].gameObject == live[j].gameObject || !Overlap(live[i], live[j].Center, live[j].WorldRadius)) continue;
                    Tuple<Collider2D, Collider2D> pair = Tuple.Create(live[i], live[j]);
                    now.Add(pair);
                    if (!_touching.Contains(pair)) entered.Add(pair);
                }
            _touching = now;
            foreach (Tuple<Collider2D, Collider2D> pair in entered)
            {
                if (pair.Item1 && pair.Item1.enabled && pair.Item2) pair.Item1.gameObject.SendMessage("OnTriggerEnter2D", pair.Item2, SendMessageOptions.DontRequireReceiver);
                if (pair.Item2 && pair.Item2.enabled && pair.Item1) pair.Item2.gameObject.SendMessage("OnTriggerEnter2D", pair.Item1, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    #endregion

    #region Immediate drawing
    /// <summary>
    /// Records each frame's labels and buttons; a button named by Click returns true once.
    /// </summary>
    public static class GUILayout
    {
        private static List<string> _drawn = new List<string>();
        private static string _click;
        private static int _depth;

        public static List<string> LastFrame { get; private set; }

        internal static void Reset()
        {
            _drawn = new List<string>();
            LastFrame = new List<string>();
            _click = null;
        }

        internal static void BeginFrame()
        {
            if (_drawn.Count > 0 || LastFrame == null) LastFrame = _drawn;
            _drawn = new List<string>();
            _depth = 0;
        }

        public static void Click(string buttonText) { _click = buttonText; }

        public static void Label(string text) { _drawn.Add(new string(' ', _depth * 2) + "Label: " + text); }

        public static bool Button(string text)
        {
            _drawn.Add(new string(' ', _depth * 2) + "Button: " + text);
            if (_click != text) return false;
            _click = null;
            return true;
        }

        public static void BeginHorizontal() { _drawn.Add("Horizontal:"); _depth++; }
        public static void EndHorizontal() { _depth--; }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<string> Drawn = new List<string>();
        public static void DrawLine(Vector3 from, Vector3 to) { Drawn.Add("Line " + from + " " + to + " " + color); }
    }
    #endregion
}
