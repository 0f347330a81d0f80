// Stand-in for Unity's UnityEngine.Material and Shader (outside code, not rebuilt): a shader and its named
// properties, kept in memory; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Shader shader { get; set; }

        /// <summary>The "_MainTex" texture.</summary>
        public Texture mainTexture
        {
            get { return m_Properties.TryGetValue("_MainTex", out object t) ? t as Texture : null; }
            set { m_Properties["_MainTex"] = value; }
        }

        public void SetVector(string name, Vector4 value)
        {
            m_Properties[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_Properties[name] = value;
        }
    }

    /// <summary>
    /// A shader, known by name. Headless every shader the code names exists (none has code).
    /// </summary>
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        Shader()
        {
        }

        /// <summary>The shader of that name; the same object every time.</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!shaders.TryGetValue(name, out Shader shader))
            {
                shader = new Shader();
                shader.name = name;
                shaders[name] = shader;
            }
            return shader;
        }
    }
}
