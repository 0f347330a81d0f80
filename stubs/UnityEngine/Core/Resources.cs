// Stand-in for Unity's UnityEngine.Resources, TextAsset and ScriptableObject (outside code, not rebuilt).
// Assets are files under one folder (UNITY_RESOURCES_PATH, default the Resources folder beside the build);
// prefabs and .asset files are plain JSON read by PrefabReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] prefabExt = { ".prefab" };
        static readonly string[] assetExt = { ".asset" };
        static readonly string[] textExt = { ".txt", ".lrc", ".xml", ".bytes", ".json", ".csv" };
        static readonly string[] imageExt = { ".png" };
        static readonly string[] audioExt = { ".ogg", ".wav" };

        public static string root
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH")
                    ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// The asset at this path (no extension) of a kind that fits the type; loaded once and cached.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string[] exts = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? prefabExt
                : typeof(ScriptableObject).IsAssignableFrom(type) ? assetExt
                : type == typeof(TextAsset) ? textExt
                : type == typeof(Sprite) || typeof(Texture).IsAssignableFrom(type) ? imageExt
                : type == typeof(AudioClip) ? audioExt
                : prefabExt.Concat(assetExt).Concat(textExt).Concat(imageExt).Concat(audioExt).ToArray();
            string file = FindFile(path, exts);
            if (file == null) return null;
            string key = file + "|" + (type == typeof(Sprite) ? "sprite" : "");
            Object asset;
            if (!cache.TryGetValue(key, out asset) || asset == null)
            {
                asset = Read(file, type);
                cache[key] = asset;
            }
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static string FindFile(string path, string[] exts)
        {
            string dir = root;
            string[] parts = path.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return null;
                string next = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
                if (next == null) return null;
                dir = next;
            }
            if (!Directory.Exists(dir)) return null;
            string name = parts[parts.Length - 1];
            string[] files = Directory.GetFiles(dir);
            foreach (string ext in exts)
            {
                string file = files.FirstOrDefault(f => string.Equals(Path.GetFileName(f), name + ext, StringComparison.OrdinalIgnoreCase));
                if (file != null) return file;
            }
            return null;
        }

        static Object Read(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset;
            if (ext == ".prefab") asset = PrefabReader.ReadPrefab(File.ReadAllText(file), name);
            else if (ext == ".asset") asset = PrefabReader.ReadAsset(File.ReadAllText(file));
            else if (textExt.Contains(ext)) asset = new TextAsset(File.ReadAllBytes(file));
            else if (ext == ".png")
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(File.ReadAllBytes(file));
                tex.name = name;
                asset = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : (Object)tex;
            }
            else asset = AudioFile.Read(File.ReadAllBytes(file), name);
            asset.name = name;
            return asset;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text);
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        /// <summary>
        /// The text as UTF-8, without a byte order mark.
        /// </summary>
        public string text
        {
            get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}
