// Stand-in for the Unity engine's camera and rendering state (Screen, Camera, Renderer, Material, Shader, Texture, Mesh, TextMesh), written for this project's scripts. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float aspect => (float)Screen.width / Screen.height;

        // The first active, enabled camera whose object is tagged "MainCamera".
        public static Camera main => GameObject.scene.Where(g => g.live && g.tag == "MainCamera")
            .Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled);

        float TanHalf => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        // Pixels from the bottom left; the ray starts on the near plane.
        public Ray ScreenPointToRay(Vector3 p)
        {
            float x = (p.x / Screen.width * 2 - 1) * TanHalf * aspect, y = (p.y / Screen.height * 2 - 1) * TanHalf;
            Quaternion r = transform.rotation;
            return new Ray(transform.position + r * new Vector3(x, y, 1) * nearClipPlane, r * new Vector3(x, y, 1));
        }

        // Pixels from the bottom left; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / (l.z * TanHalf * aspect) + 1) / 2 * Screen.width, (l.y / (l.z * TanHalf) + 1) / 2 * Screen.height, l.z);
        }
    }

    public class Renderer : Component
    {
        Material shared;
        bool own;
        public bool enabled = true;
        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }
        // This renderer's own copy of its material, made on first access (white if it had none).
        public Material material
        {
            get
            {
                if (!own) { shared = shared == null ? new Material((Shader)null) : new Material(shared) { name = shared.name + " (Instance)" }; own = true; }
                return shared;
            }
            set { shared = value; own = true; }
        }
        internal override void Cloned() => own = false;
    }

    public class MeshRenderer : Renderer { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (!known.TryGetValue(name, out var s)) known[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = Color.white;
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source)
        {
            name = source.name; color = source.color; shader = source.shader;
            textures = new Dictionary<string, Texture>(source.textures);
        }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string propertyName, Texture texture) => textures[propertyName] = texture;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out var t) ? t : null;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector2[] uv;
        public int[] triangles;
        public Vector3[] normals;
        // Each vertex normal is the normalised sum of the normals of the triangles that use it.
        public void RecalculateNormals()
        {
            var n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]], f = Vector3.Cross(vertices[triangles[i + 1]] - a, vertices[triangles[i + 2]] - a);
                for (int k = 0; k < 3; k++) n[triangles[i + k]] += f;
            }
            normals = n.Select(v => v.normalized).ToArray();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    // A TextMesh object always has a MeshRenderer.
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public TextAnchor anchor;
        internal override void Added() { if (gameObject.renderer == null) gameObject.AddComponent<MeshRenderer>(); }
    }
}
