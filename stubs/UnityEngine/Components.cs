// Stand-in for the Unity engine (UnityEngine): plain behaviour, no renderer.
// Built-in components as data holders: sound plays nothing, nothing is rendered; a raycast tests box colliders.
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public void Play() { }
    }

    public class Renderer : Component
    {
        Material m_material;
        // The renderer whose own copy m_material is, boxed so that Instantiate's re-pointing leaves it alone:
        // a clone's renderer makes its own copy on first use of material, as Unity's renderer.material does.
        System.Runtime.CompilerServices.StrongBox<Renderer> m_owner;
        public bool enabled { get; set; } = true;
        public Material material
        {
            get
            {
                if (m_owner == null || m_owner.Value != this)
                {
                    m_material = m_material == null ? new Material() : new Material(m_material);
                    m_owner = new System.Runtime.CompilerServices.StrongBox<Renderer>(this);
                }
                return m_material;
            }
            set { m_material = value; m_owner = new System.Runtime.CompilerServices.StrongBox<Renderer>(this); }
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;
        public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh()); } set { m_mesh = value; } }
        /// <summary>
        /// Both properties return one and the same mesh here, whereas Unity's mesh getter gives a
        /// copy of a shared mesh on first use, leaving sharedMesh untouched.
        /// </summary>
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;

        // The first camera in the scene.
        public static Camera main
        {
            get
            {
                // Any camera counts here, whatever its tag and enabled state; Unity's Camera.main
                // takes only an enabled camera tagged MainCamera.
                foreach (GameObject go in Engine.LiveObjects()) { Camera c = go.GetComponent<Camera>(); if (c != null) return c; }
                return null;
            }
        }

        // The camera fills the screen. Orthographic: a ray along the view from the point on the view plane;
        // perspective: from the camera through the point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float half = Screen.height / 2f;
            float dx = (position.x - Screen.width / 2f) / half, dy = (position.y - half) / half;
            Quaternion rot = transform.rotation;
            Vector3 right = rot * new Vector3(1, 0, 0), up = rot * Vector3.up, forward = transform.forward;
            if (orthographic)
                return new Ray(transform.position + right * (dx * orthographicSize) + up * (dy * orthographicSize), forward);
            float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Ray(transform.position, forward + right * (dx * t) + up * (dy * t));
        }

        static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        // The inverse of ScreenPointToRay for a world point in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float half = Screen.height / 2f;
            Quaternion rot = transform.rotation;
            Vector3 d = position - transform.position;
            float x = Dot(d, rot * new Vector3(1, 0, 0)), y = Dot(d, rot * Vector3.up), z = Dot(d, transform.forward);
            float scale = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(Screen.width / 2f + x / scale * half, half + y / scale * half, z);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, -1); }

        // The nearest enabled box collider the ray enters (tested in the box's own space); no other shapes, no layers.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = distance;
            foreach (GameObject go in Engine.LiveObjects())
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled) continue;
                Matrix4x4 toLocal = go.transform.worldToLocalMatrix;
                Vector3 o = toLocal.MultiplyPoint3x4(ray.origin), d = toLocal.MultiplyVector(ray.direction);
                Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
                // Since enter starts at 0, a ray whose origin lies inside a box hits it at
                // distance 0; Unity's raycast does not detect a collider its origin is inside.
                float enter = 0f, exit = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (Math.Abs(di) < 1e-9f) { miss = oi < lo || oi > hi; continue; }
                    float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                    miss = enter > exit;
                }
                if (miss) continue;
                // the local hit distance back in world units
                float dist = (go.transform.localToWorldMatrix.MultiplyPoint3x4(o + d * enter) - ray.origin).magnitude;
                if (dist >= best) continue;
                best = dist;
                hitInfo = new RaycastHit { collider = box, distance = dist };
            }
            return hitInfo.collider != null;
        }
    }

    public class GUIElement : Behaviour { }

    public sealed class GUITexture : GUIElement
    {
        public Rect pixelInset { get; set; }
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture { get; set; }
    }

    public sealed class TextMesh : Component
    {
        public Font font { get; set; }
        public string text { get; set; } = "";
    }
}
