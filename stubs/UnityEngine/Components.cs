// Stand-in for Unity's built-in components and assets: rendering (which draws nothing), text, GUI, colliders, rigidbodies, audio, animation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
        public Material sharedMaterial;
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

        // From the object's position and scale; a TextMesh's from its text, font size and character size.
        public Bounds bounds
        {
            get
            {
                TextMesh text = GetComponent<TextMesh>();
                if (!text) return new Bounds(transform.position, transform.lossyScale);
                string[] lines = (text.text ?? "").Split('\n');
                int longest = 0;
                foreach (string line in lines) longest = Math.Max(longest, line.Length);
                float lineHeight = text.fontSize * text.characterSize * 0.1f;
                Vector3 size = Vector3.Scale(new Vector3(longest * lineHeight * 0.5f, lines.Length * lineHeight, 0), transform.lossyScale);
                string anchor = text.anchor.ToString();
                Vector3 offset = new Vector3(anchor.EndsWith("Left") ? size.x / 2 : anchor.EndsWith("Right") ? -size.x / 2 : 0,
                    anchor.StartsWith("Upper") ? -size.y / 2 : anchor.StartsWith("Lower") ? size.y / 2 : 0, 0);
                return new Bounds(transform.position + offset, size);
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class MeshFilter : Component
    {
        [NonSerialized] private Mesh ownMesh;
        public Mesh mesh { get { if (ownMesh == null) ownMesh = new Mesh(); return ownMesh; } }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];
        public Color32[] colors32 = new Color32[0];
        public Vector2[] uv = new Vector2[0];
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material(Shader shader) { name = shader != null ? shader.name : ""; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Color[] GetPixels()
        {
            if (pixels == null) { pixels = new Color[width * height]; for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white; }
            return (Color[])pixels.Clone();
        }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// Does nothing in this stub, where Unity's Compress converts the texture to a compressed
        /// format.
        /// </summary>
        public void Compress(bool highQuality) { }

        private static int NextPowerOfTwo(int n) { int p = 1; while (p < n) p *= 2; return p; }

        // Shelf packing in the order given, rows no wider than maximumAtlasSize, in a power-of-two atlas; returns each texture's rect in atlas UV space.
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
        {
            Rect[] placed = new Rect[textures.Length];
            int x = 0, y = 0, rowHeight = 0, atlasWidth = 0;
            for (int i = 0; i < textures.Length; i++)
            {
                if (x > 0 && x + textures[i].width > maximumAtlasSize) { x = 0; y += rowHeight + padding; rowHeight = 0; }
                placed[i] = new Rect(x, y, textures[i].width, textures[i].height);
                x += textures[i].width + padding;
                rowHeight = Math.Max(rowHeight, textures[i].height);
                atlasWidth = Math.Max(atlasWidth, x - padding);
            }
            width = NextPowerOfTwo(atlasWidth);
            height = NextPowerOfTwo(y + rowHeight);
            pixels = null;
            for (int i = 0; i < placed.Length; i++)
                placed[i] = new Rect(placed[i].x / width, placed[i].y / height, placed[i].width / width, placed[i].height / height);
            return placed;
        }
    }

    public class Font : Object
    {
        public Material material;
        public Font(string name) { this.name = name; material = new Material(null); }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public float characterSize = 1;
        public TextAnchor anchor;
        public Color color = Color.white;
    }

    // Placed in viewport coordinates by its transform's position.
    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    // Draws nothing: each call of the current frame's OnGUI is kept for the host.
    public static class GUI
    {
        internal static readonly List<KeyValuePair<Rect, string>> drawn = new List<KeyValuePair<Rect, string>>();
        /// <summary>
        /// Records the area and returns the text unchanged, so the text never changes here. Unity's
        /// TextArea draws an editable box and returns the text as the user changed it.
        /// </summary>
        public static string TextArea(Rect position, string text, GUIStyle style)
        {
            drawn.Add(new KeyValuePair<Rect, string>(position, text));
            return text;
        }
    }

    // Gizmos are drawn by the editor only.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public enum RenderingPath { VertexLit, Forward, DeferredLighting }
    public enum CameraClearFlags { Skybox = 1, Depth = 3, Nothing = 4 }

    // Looks along +z; orthographic or perspective.
    public class Camera : Behaviour
    {
        public RenderingPath renderingPath;
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float depth;

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> cameras = new List<Camera>();
                foreach (Camera c in EngineHost.FindAll<Camera>()) if (c.enabled) cameras.Add(c);
                return cameras.ToArray();
            }
        }
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.gameObject.tagName == "MainCamera") return c;
                return null;
            }
        }

        private float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

        /// <summary>
        /// Uses only the camera's position, not its rotation. Unity's conversion transforms through
        /// the camera's full orientation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = HalfHeight(p.z) / (Screen.height / 2f);
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            float unit = HalfHeight(w.z - c.z) / (Screen.height / 2f);
            return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
        }
    }

    // Every collider is a box.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.position + Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;
        public bool isGrounded { get; private set; }

        public override Bounds bounds { get { return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2)); } }

        // Moves, then lands on the top of a solid collider that was below it.
        public void Move(Vector3 motion)
        {
            float bottom = bounds.min.y;
            transform.position += motion;
            isGrounded = false;
            foreach (Collider other in EngineHost.FindAll<Collider>())
            {
                if (other.isTrigger || !other.enabled || other.gameObject == gameObject) continue;
                Bounds mine = bounds, theirs = other.bounds;
                bool above = mine.min.x < theirs.max.x && mine.max.x > theirs.min.x && mine.min.z < theirs.max.z && mine.max.z > theirs.min.z;
                if (above && bottom >= theirs.max.y - 0.01f && mine.min.y <= theirs.max.y)
                {
                    transform.position += new Vector3(0, theirs.max.y - mine.min.y, 0);
                    isGrounded = true;
                }
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
    }

    // Plays nothing: a source is playing from Play until Stop.
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
    }
}
