// Stand-in for Unity's UnityEngine.PlayerPrefs (outside code, not rebuilt): typed key/value pairs in a JSON file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Player preferences kept between runs in "PlayerPrefs.json" under Application.persistentDataPath.
    /// The file is read on first use (and again when that folder changes) and written after every change,
    /// so a new process sees it. A key holds one type; asking for another type gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        public const string FileName = "PlayerPrefs.json";

        private const string IntType = "int";
        private const string FloatType = "float";
        private const string StringType = "string";

        private static readonly object s_Lock = new object();
        private static Dictionary<string, Entry> s_Entries;
        private static string s_LoadedPath;

        private sealed class Entry
        {
            public string Type { get; set; }
            public string Value { get; set; }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, IntType, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string raw = Get(key, IntType);
            return raw == null ? defaultValue : int.Parse(raw, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, FloatType, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string raw = Get(key, FloatType);
            return raw == null ? defaultValue : float.Parse(raw, CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            Set(key, StringType, value ?? string.Empty);
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, StringType) ?? defaultValue;
        }

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                return key != null && Entries().ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                if (key != null && Entries().Remove(key))
                {
                    Write();
                }
            }
        }

        private static void Set(string key, string type, string value)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            lock (s_Lock)
            {
                Entries()[key] = new Entry { Type = type, Value = value };
                Write();
            }
        }

        private static string Get(string key, string type)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            lock (s_Lock)
            {
                Entry entry;
                if (Entries().TryGetValue(key, out entry) && entry.Type == type)
                {
                    return entry.Value;
                }
                return null;
            }
        }

        private static string FilePath()
        {
            return Path.Combine(Application.persistentDataPath, FileName);
        }

        /// <summary>The loaded entries, read from the file when not loaded yet or when the folder changed.</summary>
        private static Dictionary<string, Entry> Entries()
        {
            string path = FilePath();
            if (s_Entries != null && path == s_LoadedPath)
            {
                return s_Entries;
            }
            Dictionary<string, Entry> entries = null;
            if (File.Exists(path))
            {
                try
                {
                    entries = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(path));
                }
                catch (JsonException e)
                {
                    Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
                }
            }
            s_Entries = entries ?? new Dictionary<string, Entry>();
            s_LoadedPath = path;
            return s_Entries;
        }

        private static void Write()
        {
            string path = s_LoadedPath;
            string temp = path + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(s_Entries, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(temp, path, true);
        }
    }
}
