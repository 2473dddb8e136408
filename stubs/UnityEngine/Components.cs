// Stand-in for the Unity engine (UnityEngine): plain behaviour, no renderer.
// Built-in components as data holders: sound plays nothing, nothing is rendered, raycasts hit nothing.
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
        public bool enabled { get; set; } = true;
        public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;
        public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh()); } set { m_mesh = value; } }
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
                foreach (GameObject go in Engine.LiveObjects()) { Camera c = go.GetComponent<Camera>(); if (c != null) return c; }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.forward);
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
        // Nothing is simulated, so nothing is hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = default(RaycastHit); return false; }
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
