// Stand-in for the Unity engine (UnityEngine): rendering, camera, physics, sound, animation and
// particle components, and the immediate-mode GUI. They keep their state and advance with frames;
// nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        internal Material() { }
        internal Material(Material source)
        {
            name = source.name; color = source.color;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        public void SetColor(string property, Color value) { if (property == "_Color") color = value; m_Properties[property] = value; }
        public void SetTexture(string property, Texture value) { m_Properties[property] = value; }
        public void SetFloat(string property, float value) { m_Properties[property] = value; }
        public void SetTextureOffset(string property, Vector2 offset) { m_Properties[property + "_ST_Offset"] = offset; }
        public void SetTextureScale(string property, Vector2 scale) { m_Properties[property + "_ST_Scale"] = scale; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] m_Shared = { new Material() };
        bool m_Instanced;

        // Reading material gives this renderer its own copy of the shared one, as in Unity.
        public Material material
        {
            get { return materials[0]; }
            set { m_Shared = new[] { value }; m_Instanced = true; }
        }
        public Material sharedMaterial { get { return m_Shared[0]; } set { m_Shared = new[] { value }; } }
        public Material[] materials
        {
            get
            {
                if (!m_Instanced) { m_Shared = m_Shared.Select(m => m == null ? null : new Material(m)).ToArray(); m_Instanced = true; }
                return m_Shared;
            }
            set { m_Shared = value; m_Instanced = true; }
        }
        internal override void OnCloned(Component original) { m_Instanced = false; }
    }
    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time, startWidth, endWidth;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];

        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }

        // Joins the meshes, each moved by its matrix, into this one.
        public void CombineMeshes(CombineInstance[] combine)
        {
            var v = new List<Vector3>(); var u = new List<Vector2>(); var tr = new List<int>();
            foreach (CombineInstance c in combine)
            {
                if (c.mesh == null) continue;
                int start = v.Count;
                v.AddRange(c.mesh.vertices.Select(p => c.transform.MultiplyPoint3x4(p)));
                u.AddRange(c.mesh.uv);
                tr.AddRange(c.mesh.triangles.Select(i => i + start));
            }
            vertices = v.ToArray(); uv = u.ToArray(); triangles = tr.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;
        bool m_Instanced;
        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
        public Mesh mesh
        {
            get
            {
                if (!m_Instanced)
                {
                    Mesh copy = new Mesh();
                    if (m_Mesh != null) { copy.vertices = (Vector3[])m_Mesh.vertices.Clone(); copy.uv = (Vector2[])m_Mesh.uv.Clone(); copy.triangles = (int[])m_Mesh.triangles.Clone(); }
                    m_Mesh = copy; m_Instanced = true;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Instanced = true; }
        }
        internal override void OnCloned(Component original) { m_Instanced = false; }
    }

    public enum LightType { Spot, Directional, Point }
    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public float intensity = 1, range = 10;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        internal Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60;
        /// <summary>
        /// The near plane is fixed at 0.3 here, whereas in Unity nearClipPlane is a property that
        /// can be set.
        /// </summary>
        const float nearClipPlane = 0.3f;
        public Rect rect = new Rect(0, 0, 1, 1);

        Rect PixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

        // The point at the given depth in front of the camera, and the direction through it.
        void Through(Vector3 screen, out Vector3 point, out Vector3 direction)
        {
            Rect px = PixelRect;
            float nx = (screen.x - px.x) / px.width * 2 - 1, ny = (screen.y - px.y) / px.height * 2 - 1;
            float aspect = px.width / px.height;
            Transform t = transform;
            if (orthographic)
            {
                point = t.position + t.right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize) + t.forward * screen.z;
                direction = t.forward;
            }
            else
            {
                float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                direction = (t.forward + t.right * (nx * h * aspect) + t.up * (ny * h)).normalized;
                point = t.position + direction * (screen.z / Vector3.Dot(direction, t.forward));
            }
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p, d;
            Through(new Vector3(position.x, position.y, nearClipPlane), out p, out d);
            return new Ray(p, d);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p, d;
            Through(position, out p, out d);
            return p;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Only BoxCollider overrides this, so any other collider is never hit in this stub,
        /// whereas Unity tests every collider shape.
        /// </summary>
        internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            float d;
            hitInfo = new RaycastHit();
            if (!Hit(ray, out d) || d > maxDistance) return false;
            hitInfo = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;

        // Slab test in the box's own space.
        internal override bool Hit(Ray ray, out float distance)
        {
            Transform t = transform;
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 s = t.lossyScale;
            Vector3 o = inv * (ray.origin - t.position), d = inv * ray.direction;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z };
            float[] lo = { (center.x - size.x / 2) * s.x, (center.y - size.y / 2) * s.y, (center.z - size.z / 2) * s.z };
            float[] hi = { (center.x + size.x / 2) * s.x, (center.y + size.y / 2) * s.y, (center.z + size.z / 2) * s.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float a = Math.Min(lo[i], hi[i]), b = Math.Max(lo[i], hi[i]);
                if (Math.Abs(dd[i]) < 1e-7f) { if (oo[i] < a || oo[i] > b) { distance = 0; return false; } continue; }
                float t1 = (a - oo[i]) / dd[i], t2 = (b - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
            }
            // A ray that starts inside the box hits it at distance 0 here, whereas Unity's
            // raycasts do not detect a collider that contains the ray's origin.
            distance = Math.Max(near, 0);
            return near <= far && far >= 0;
        }
    }

    public static class Physics
    {
        // The nearest enabled collider of an active object along the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (GameObject g in Host.Live.Where(g => g.activeInHierarchy))
                foreach (Collider c in g.GetComponents<Collider>())
                {
                    RaycastHit h;
                    if (c.enabled && c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
                }
            return found;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts 10 s at 44100 Hz unless these fields are set, whereas in Unity they
        /// come from the audio data and cannot be set.
        /// </summary>
        public int samples = 44100 * 10, frequency = 44100;
        public float length { get { return (float)samples / frequency; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool m_Playing, m_Paused;
        float m_Time, m_Wait, m_Seen;

        public bool isPlaying { get { Advance(); return m_Playing && !m_Paused; } }
        public int timeSamples
        {
            get { Advance(); return clip == null ? 0 : (int)(m_Time * clip.frequency); }
            set { Advance(); m_Time = clip == null ? 0 : (float)value / clip.frequency; }
        }

        public void Play() { Play(0); }
        // The delay counts samples at 44100 Hz.
        public void Play(ulong delay)
        {
            Advance();
            if (!m_Paused) m_Time = 0;
            m_Wait = delay / 44100f;
            m_Playing = clip != null; m_Paused = false;
        }
        public void Stop() { m_Playing = m_Paused = false; m_Time = 0; }
        public void Pause() { Advance(); m_Paused = m_Playing; }

        // The sound's time moves on with the game's time while it plays.
        void Advance()
        {
            float dt = Math.Max(0, Time.time - m_Seen);
            m_Seen = Time.time;
            if (!m_Playing || m_Paused || clip == null) return;
            float waited = Math.Min(m_Wait, dt);
            m_Wait -= waited;
            m_Time += dt - waited;
            if (m_Time >= clip.length)
            {
                if (loop) m_Time %= clip.length;
                else { m_Playing = false; m_Time = 0; }
            }
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        string m_Playing;
        float m_Start;

        public void AddClip(AnimationClip clip, string newName) { m_Clips[newName] = clip; if (this.clip == null) this.clip = clip; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation)
        {
            if (!m_Clips.ContainsKey(animation) && (clip == null || clip.name != animation)) return false;
            m_Playing = animation; m_Start = Time.time;
            return true;
        }
        public void Stop() { m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
        public bool IsPlaying(string name) { return isPlaying && m_Playing == name; }
        public bool isPlaying
        {
            get
            {
                AnimationClip c;
                if (m_Playing != null && (m_Clips.TryGetValue(m_Playing, out c) ? c : clip).length <= Time.time - m_Start) m_Playing = null;
                return m_Playing != null;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
        public bool loop = true;
        internal float duration = 1;
        bool m_Playing, m_Paused;
        float m_Start;
        public void Play() { if (!m_Paused) m_Start = Time.time; m_Playing = true; m_Paused = false; }
        public void Pause() { m_Paused = m_Playing; }
        public void Stop() { m_Playing = m_Paused = false; }
        public bool isPlaying { get { return m_Playing && !m_Paused && (loop || Time.time - m_Start < duration); } }
        public bool IsAlive() { return m_Paused || isPlaying; }
    }

    public class GUIStyle { }
    public class GUISkin : Object
    {
        /// <summary>
        /// Every name gives a new blank style here, whether or not the skin has it, whereas Unity
        /// looks the name up in the skin.
        /// </summary>
        public GUIStyle GetStyle(string styleName) { return new GUIStyle(); }
    }

    // Immediate-mode GUI: nothing is drawn. A button is pressed, and a slider takes the value under
    // the mouse, when mouse button 0 goes down inside its rect in that frame (GUI rects count y from
    // the top of the screen, Input.mousePosition from the bottom).
    public static class GUI
    {
        public static Color color = Color.white;
        public static GUISkin skin = new GUISkin();
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        /// <summary>
        /// This fires on the frame the mouse button goes down, whereas Unity's GUI.Button reports
        /// the click when the mouse is released over it.
        /// </summary>
        static bool Pressed(Rect r) { return Input.GetMouseButtonDown(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)); }
        public static bool Button(Rect position, string text) { return Pressed(position); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(position); }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return Pressed(position) ? leftValue + (Input.mousePosition.x - position.x) / position.width * (rightValue - leftValue) : value;
        }
    }
}
