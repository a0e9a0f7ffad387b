// Stand-in for the engine (Unity): camera, renderers, materials, textures, fonts, trails and particle systems (nothing is drawn).
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public bool orthographic;
        public float orthographicSize = 5f;
        /// <summary>
        /// The aspect is fixed at 960/640 and never follows Screen.width and Screen.height, while a
        /// Unity camera takes the screen's aspect ratio by default.
        /// </summary>
        float aspectValue = 960f / 640f;
        public float aspect { get => aspectValue; set => aspectValue = value; }

        /// <summary>The enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main =>
            Engine.LiveObjects().Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy)
                  .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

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
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity's Shader.Find returns null for a shader it
        /// can't find.
        /// </summary>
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
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Font : Object
    {
        public int fontSize;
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
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool playOnAwake = true;
        [NonSerialized] float playStart;
        [NonSerialized] bool playing;

        internal override void EngineAwake() { if (playOnAwake) Play(); }
        public void Play(bool withChildren = true) { playStart = Time.time; playing = true; }
        /// <summary>True from Play until its duration has passed.</summary>
        public bool IsAlive(bool withChildren = true) => playing && Time.time - playStart < duration;
    }
}
