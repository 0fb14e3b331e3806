// Stand-in for Unity's rendering holders: renderers, materials, shaders, textures, sprites, text assets, particle systems and lightmap settings; nothing is drawn.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);

        /// <summary>
        /// Hands out the stored array and its materials as they are. Unity instead returns a new
        /// array and copies the shared materials into instances for this renderer on first access.
        /// </summary>
        public Material[] materials { get => mats ??= new[] { new Material((Shader)null) }; set => mats = value; }
        public Material material { get => materials.Length > 0 ? materials[0] : null; set => materials = new[] { value }; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors;
        readonly Dictionary<string, float> floats;

        public Material(Shader shader)
        {
            this.shader = shader;
            colors = new Dictionary<string, Color>();
            floats = new Dictionary<string, float>();
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : default;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        // The same name gives the same instance, so shaders compare equal as in Unity.
        public static Shader Find(string name)
        {
            // Any name yields a shader here, unlike Unity, which returns null when no shader of
            // that name exists.
            if (!found.TryGetValue(name, out var s)) found[name] = s = new Shader { name = name };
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

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    // Nothing is emitted: a system counts as alive for one second from Play() or from its first query.
    public class ParticleSystem : Component
    {
        const float Duration = 1f;
        float start = float.NaN, extra;
        bool stopped;

        float Age
        {
            get { if (float.IsNaN(start)) start = Time.time; return Time.time - start + extra; }
        }

        public bool isPlaying => !stopped && Age < Duration;
        public bool isStopped => !isPlaying;
        public bool IsAlive(bool withChildren = true) => isPlaying;
        public void Play(bool withChildren = true) { stopped = false; start = Time.time; extra = 0f; }
        public void Stop(bool withChildren = true) => stopped = true;

        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            if (restart) Play();
            extra += t;
        }
    }

    public class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Combines nothing in this stub, unlike Unity, which merges the static meshes under the
        /// root for batching.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
