// Stand-in for the Unity engine: cameras, renderers and visibility, materials, render textures,
// Graphics.Blit, GUI.Label, lights and particle systems, kept as data. Nothing is drawn: each
// frame the main camera's view decides which renderers are visible (OnBecameVisible and
// OnBecameInvisible go to their objects), the enabled cameras' OnRenderImage components are
// called in a chain that ends on the screen, and OnGUI is called; what Blit and Label were given
// is kept for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TransparencySortMode { Default, Perspective, Orthographic }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        [NonSerialized] float aspectField = -1;
        public bool hdr;
        public Color backgroundColor;
        public RenderTexture targetTexture;
        public float depth;
        public TransparencySortMode transparencySortMode;
        [NonSerialized] Vector3 lastPosition;
        [NonSerialized] int lastFrame = -1;
        [NonSerialized] Vector3 velocityField;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                        foreach (Component c in go.components) if (c is Camera cam && cam.enabledField) return cam;
                return null;
            }
        }
        public float aspect { get { return aspectField > 0 ? aspectField : (float)Screen.width / Screen.height; } set { aspectField = value; } }
        public Vector3 velocity { get { return velocityField; } }
        internal void Track()
        {
            Vector3 p = transform.position;
            velocityField = lastFrame >= 0 && Time.deltaTime > 0 ? (p - lastPosition) / Time.deltaTime : Vector3.zero;
            lastPosition = p; lastFrame = Time.frameCount;
        }

        // Half sizes of the view at a given distance in front of the camera.
        Vector2 HalfView(float distance)
        {
            float h = orthographic ? orthographicSize : Mathf.Abs(distance) * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 half = HalfView(local.z);
            return new Vector3(0.5f + local.x / (2 * half.x), 0.5f + local.y / (2 * half.y), local.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 half = HalfView(v.z);
            Vector3 local = new Vector3((v.x - 0.5f) * 2 * half.x, (v.y - 0.5f) * 2 * half.y, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        /// <summary>Size of what it draws in local units (host-set; default one unit).</summary>
        public Vector3 Size = Vector3.one;
        [NonSerialized] internal bool visible;
        public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Mathf.Abs(Size.x * s.x), Mathf.Abs(Size.y * s.y), Mathf.Abs(Size.z * s.z))); } }
    }
    public class SpriteRenderer : Renderer { }
    public class MeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, which returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        internal Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { object v; return properties.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public void SetVector(string name, Vector4 value) { properties[name] = value; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        public void SetTextureOffset(string name, Vector2 value) { properties[name + "_ST_offset"] = value; }
        public Vector2 GetTextureOffset(string name) { object v; return properties.TryGetValue(name + "_ST_offset", out v) && v is Vector2 o ? o : Vector2.zero; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class RenderTexture : Texture
    {
        [NonSerialized] internal bool released;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static void ReleaseTemporary(RenderTexture temp) { temp.released = true; }
        public void DiscardContents() { }
        public void DiscardContents(bool discardColor, bool discardDepth) { DiscardContents(); }
        public void Release() { released = true; }
    }

    public static class Graphics
    {
        /// <summary>Every Blit of the current frame: source, destination and material (host-readable).</summary>
        public static List<(Texture source, RenderTexture dest, Material mat)> Blits = new List<(Texture, RenderTexture, Material)>();
        public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null); }
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            // The call is only recorded: no pixels reach the destination, unlike Unity, where Blit
            // renders the source into it through the material.
            Blits.Add((source, dest, mat));
        }
    }

    public static class GUI
    {
        public static Color contentColor = Color.white;
        /// <summary>The labels drawn in the last OnGUI pass, with their colour (host-readable).</summary>
        public static List<(Rect rect, string text, Color color)> Labels = new List<(Rect, string, Color)>();
        public static void Label(Rect position, string text) { Labels.Add((position, text, contentColor)); }
    }

    public class Light : Behaviour { }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        /// <summary>
        /// The argument is ignored and no child systems are played, unlike Unity, where true also
        /// plays the particle systems under this object.
        /// </summary>
        public void Play(bool withChildren) { playing = true; }
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) { playing = false; }
        public void Pause() { playing = false; }
        public void Clear() { }
    }

    // Per-frame work of the stand-in's "renderer": visibility, image effects and OnGUI.
    static class Rendering
    {
        internal static void Reset() { Graphics.Blits.Clear(); GUI.Labels.Clear(); GUI.contentColor = Color.white; }

        internal static void EndFrame()
        {
            Camera main = Camera.main;
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Camera cam) cam.Track();
                    if (!(c is Renderer r) || r.destroyed) continue;
                    // Only the main camera decides visibility here, unlike Unity, where a renderer
                    // counts as visible when any camera, the scene view included, sees it.
                    bool now = main != null && r.enabled && go.activeInHierarchy && InView(main, r.bounds);
                    if (now == r.visible) continue;
                    r.visible = now;
                    if (go.activeInHierarchy) Host.Send(go, now ? "OnBecameVisible" : "OnBecameInvisible", true);
                }
            }
            Graphics.Blits.Clear();
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Camera cam = go.GetComponent<Camera>();
                if (cam == null || !cam.enabledField) continue;
                // As in the engine, each effect draws into the next one's source, and the last one
                // into the camera's target texture or, with none, the screen (a null destination).
                MonoBehaviour[] effects = go.components.OfType<MonoBehaviour>()
                    .Where(mb => mb.enabledField && mb.started && Host.FindMethod(mb.GetType(), "OnRenderImage") != null).ToArray();
                RenderTexture source = new RenderTexture(Screen.width, Screen.height, 24);
                for (int i = 0; i < effects.Length; i++)
                {
                    RenderTexture destination = i < effects.Length - 1 ? new RenderTexture(Screen.width, Screen.height, 24) : cam.targetTexture;
                    Host.Send(effects[i], "OnRenderImage", source, destination);
                    source = destination;
                }
            }
            GUI.Labels.Clear();
            foreach (MonoBehaviour mb in Host.behaviours.ToArray())
                if (mb.started && mb.enabledField && !mb.destroyed && mb.gameObject.activeInHierarchy && Host.FindMethod(mb.GetType(), "OnGUI") != null)
                    Host.Send(mb, "OnGUI");
        }

        static bool InView(Camera cam, Bounds b)
        {
            Vector3 min = cam.WorldToViewportPoint(b.min), max = cam.WorldToViewportPoint(b.max);
            if (Mathf.Max(min.z, max.z) < cam.nearClipPlane && !cam.orthographic) return false;
            return Mathf.Min(min.x, max.x) < 1 && Mathf.Max(min.x, max.x) > 0 && Mathf.Min(min.y, max.y) < 1 && Mathf.Max(min.y, max.y) > 0;
        }
    }
}
