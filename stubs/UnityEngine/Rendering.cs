// Stand-in for the engine (Unity): camera, renderers, materials, textures, fonts, trails and particle systems (nothing is drawn).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        float aspectValue = 960f / 640f;
        public float aspect { get => aspectValue; set => aspectValue = value; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>The enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main =>
            Engine.LiveObjects().Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy)
                  .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public static Camera[] allCameras =>
            Engine.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
        public static Camera current => main;

        // Camera-space point for a screen point (x, y in pixels, 0,0 bottom left) at depth z.
        Vector3 Local(float sx, float sy, float z)
        {
            float nx = sx / Screen.width * 2f - 1f, ny = sy / Screen.height * 2f - 1f;
            if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(nx * tan * aspect * z, ny * tan * z, z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 l = Local(p.x, p.y, 1f);
            if (orthographic) return new Ray(transform.position + transform.rotation * new Vector3(l.x, l.y, nearClipPlane), transform.forward);
            Vector3 dir = transform.rotation * l;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
        public Ray ViewportPointToRay(Vector3 p) => ScreenPointToRay(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * Local(p.x, p.y, p.z);
        public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float sx, sy;
            if (orthographic) { sx = l.x / (orthographicSize * aspect); sy = l.y / orthographicSize; }
            else
            {
                float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
                sx = l.x / (z * tan * aspect); sy = l.y / (z * tan);
            }
            return new Vector3((sx + 1f) * 0.5f * Screen.width, (sy + 1f) * 0.5f * Screen.height, l.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w) { var s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public Shader shader;
        public Material() { name = "Default-Material"; }
        public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }
        public Material(Material source)
        {
            name = source.name;
            color = source.color; mainTexture = source.mainTexture; shader = source.shader;
            mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale;
        }
        public void SetColor(string prop, Color c) => color = c;
        public Color GetColor(string prop) => color;
        public void SetTexture(string prop, Texture t) => mainTexture = t;
        public Texture GetTexture(string prop) => mainTexture;
        public bool HasProperty(string prop) => prop == "_Color" || prop == "_MainTex";
    }

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public static Texture2D whiteTexture => new Texture2D(4, 4) { name = "white" };
        public void SetPixel(int x, int y, Color c) { }
        public Color GetPixel(int x, int y) => Color.white;
        public void Apply() { }
    }

    public class Font : Object
    {
        public int fontSize;
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        [NonSerialized] bool instanced;
        /// <summary>Like the engine: the first read makes this renderer's own copy of its shared material.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    mat = mat ? new Material(mat) { name = mat.name + " (Instance)" } : new Material();
                    instanced = true;
                }
                return mat;
            }
            set { mat = value; instanced = true; }
        }
        public Material sharedMaterial { get => mat; set { mat = value; instanced = false; } }
        public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
        public Material[] sharedMaterials { get => new[] { mat }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public float startWidth = 1f, endWidth = 1f;
        public bool autodestruct;
        public void Clear() { }
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool playOnAwake = true;
        [NonSerialized] float playStart;
        [NonSerialized] bool playing;

        internal override void EngineAwake() { if (playOnAwake) Play(); }
        public void Play(bool withChildren = true) { playStart = Time.time; playing = true; }
        public void Stop(bool withChildren = true) => playing = false;
        public void Pause(bool withChildren = true) => playing = false;
        public void Clear(bool withChildren = true) { }
        public void Emit(int count) { }
        /// <summary>True from Play until its duration has passed (or Stop).</summary>
        public bool IsAlive(bool withChildren = true) => playing && Time.time - playStart < duration;
        public bool isPlaying => IsAlive();
        public bool isStopped => !IsAlive();
    }
}
