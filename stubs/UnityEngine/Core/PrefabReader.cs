// Stand-in for Unity's asset import (outside code, not rebuilt): prefabs and .asset files are plain JSON.
// A prefab object: {"name", "active", "tag", "layer", "components": {"Type": {member: value}}, "children": []};
// an asset: {"type": "Class", member: value}. A value that names another object of the same prefab is
// {"ref": "Child/Path"} ("" is the root); one that names a resource is {"res": "Folder/Name"}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabReader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static GameObject ReadPrefab(string json, string name)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                List<KeyValuePair<Component, JsonElement>> fills = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root = Build(doc.RootElement, name, fills);
                Func<JsonElement, Type, object> resolve = (e, t) => Resolve(root, e, t);
                foreach (var fill in fills) Serializer.Fill(fill.Key, fill.Value, resolve);
                return root;
            }
        }

        public static ScriptableObject ReadAsset(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement e = doc.RootElement;
                ScriptableObject asset = ScriptableObject.CreateInstance(FindType(e.GetProperty("type").GetString()));
                Func<JsonElement, Type, object> resolve = (v, t) => Resolve(null, v, t);
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    if (p.Name == "type") continue;
                    Serializer.Fill(asset, JsonDocument.Parse("{" + JsonSerializer.Serialize(p.Name) + ":" + p.Value.GetRawText() + "}").RootElement, resolve);
                }
                return asset;
            }
        }

        static GameObject Build(JsonElement e, string name, List<KeyValuePair<Component, JsonElement>> fills)
        {
            JsonElement v;
            bool plain = e.TryGetProperty("components", out v) && v.TryGetProperty("Transform", out _);
            GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : name, false, !plain);
            if (e.TryGetProperty("active", out v)) go.SetActive(v.GetBoolean());
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v)) go.layer = v.ValueKind == JsonValueKind.String ? LayerMask.NameToLayer(v.GetString()) : v.GetInt32();
            if (e.TryGetProperty("components", out v))
            {
                foreach (JsonProperty p in v.EnumerateObject())
                {
                    string typeName = p.Name.Split('#')[0];
                    Component c = typeName == "Transform" || typeName == "RectTransform" ? go.transform : go.AddComponent(FindType(typeName));
                    fills.Add(new KeyValuePair<Component, JsonElement>(c, p.Value.Clone()));
                }
            }
            if (e.TryGetProperty("children", out v))
            {
                foreach (JsonElement child in v.EnumerateArray())
                {
                    go.transform.AttachChild(Build(child, "GameObject", fills).transform);
                }
            }
            return go;
        }

        static object Resolve(GameObject root, JsonElement e, Type type)
        {
            JsonElement v;
            if (e.ValueKind != JsonValueKind.Object) return null;
            if (e.TryGetProperty("res", out v))
            {
                Object asset = Resources.Load(v.GetString(), type);
                if (asset == null) Debug.LogWarning("Missing resource " + v.GetString() + " (" + type.Name + ")");
                return asset;
            }
            if (root != null && e.TryGetProperty("ref", out v))
            {
                string path = v.GetString();
                Transform t = path.Length == 0 ? root.transform : root.transform.Find(path);
                if (t == null)
                {
                    Debug.LogWarning("Missing reference " + path + " in " + root.name);
                    return null;
                }
                if (type == typeof(GameObject)) return t.gameObject;
                return t.gameObject.GetComponent(type);
            }
            return null;
        }

        /// <summary>
        /// A type by its full or short name, from the game's code first.
        /// </summary>
        public static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found)) return found;
            var candidates = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a =>
                {
                    try { return a.GetTypes(); }
                    catch (System.Reflection.ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); }
                })
                .Where(t => t.FullName == name || t.Name == name)
                .ToList();
            found = candidates.FirstOrDefault(t => t.FullName == name) ?? candidates.FirstOrDefault(t => typeof(Object).IsAssignableFrom(t)) ?? candidates.FirstOrDefault();
            if (found == null) throw new ArgumentException("Unknown type " + name);
            types[name] = found;
            return found;
        }
    }

    /// <summary>
    /// Reads the length and format of a WAV or Ogg Vorbis file for an AudioClip; no sound is decoded.
    /// </summary>
    internal static class AudioFile
    {
        public static AudioClip Read(byte[] b, string name)
        {
            int channels = 1, frequency = 44100;
            long samples = 0;
            if (b.Length > 12 && Tag(b, 0) == "RIFF")
            {
                int bits = 16;
                for (int i = 12; i + 8 <= b.Length;)
                {
                    string id = Tag(b, i);
                    int size = BitConverter.ToInt32(b, i + 4);
                    if (id == "fmt ")
                    {
                        channels = BitConverter.ToInt16(b, i + 10);
                        frequency = BitConverter.ToInt32(b, i + 12);
                        bits = BitConverter.ToInt16(b, i + 22);
                    }
                    else if (id == "data")
                    {
                        samples = size / Math.Max(1, channels * bits / 8);
                        break;
                    }
                    i += 8 + size + (size & 1);
                }
            }
            else if (b.Length > 58 && Tag(b, 0) == "OggS")
            {
                // The identification header follows the first page's segment table.
                int packet = 27 + b[26];
                channels = b[packet + 11];
                frequency = BitConverter.ToInt32(b, packet + 12);
                for (int i = b.Length - 14; i >= 0; i--)
                {
                    if (Tag(b, i) == "OggS")
                    {
                        samples = BitConverter.ToInt64(b, i + 6);
                        break;
                    }
                }
            }
            return AudioClip.Create(name, (int)Math.Max(1, samples), channels, frequency, false);
        }

        static string Tag(byte[] b, int i)
        {
            return System.Text.Encoding.ASCII.GetString(b, i, 4);
        }
    }
}
