// Stand-in for Unity's serialization (outside code, not rebuilt): which fields Unity serializes, reading
// them from the plain JSON text of prefabs, assets and JsonUtility, and writing them for JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// The fields Unity keeps: public or [SerializeField], not static, readonly or [NonSerialized],
        /// of a type Unity can serialize; base classes first.
        /// </summary>
        public static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (serialized.TryGetValue(type, out fields)) return fields;
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && !IsCoreType(t); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            fields = chain.SelectMany(t => t.GetFields(Instance))
                .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
                .ToArray();
            serialized[type] = fields;
            return fields;
        }

        static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(ScriptableObject) || t == typeof(GameObject);
        }

        public static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return !t.IsGenericType || t.IsSerializable;
            return t.IsSerializable && !t.IsAbstract && !t.IsGenericTypeDefinition && !typeof(IDictionary).IsAssignableFrom(t);
        }

        public static object NewInstance(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>
        /// Sets the members named in a JSON object: a field of that name (any access), else a property
        /// with a setter. Unknown names are reported.
        /// </summary>
        public static void Fill(object target, JsonElement json, Func<JsonElement, Type, object> resolve)
        {
            Type type = target.GetType();
            foreach (JsonProperty p in json.EnumerateObject())
            {
                FieldInfo f = FindField(type, p.Name);
                if (f != null)
                {
                    f.SetValue(target, Convert(p.Value, f.FieldType, resolve));
                    continue;
                }
                PropertyInfo prop = type.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (prop != null && prop.CanWrite)
                {
                    prop.SetValue(target, Convert(p.Value, prop.PropertyType, resolve));
                    continue;
                }
                if (resolve != null) Debug.LogWarning("No member " + p.Name + " on " + type.Name);
            }
            if (target is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Instance);
                if (f != null && !f.IsStatic) return f;
            }
            return null;
        }

        public static object Convert(JsonElement e, Type type, Func<JsonElement, Type, object> resolve)
        {
            if (e.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (type == typeof(bool)) return e.ValueKind == JsonValueKind.Number ? e.GetDouble() != 0 : e.GetBoolean();
            if (type.IsEnum)
            {
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
            }
            if (type.IsPrimitive)
            {
                double d = e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), CultureInfo.InvariantCulture) : e.GetDouble();
                return System.Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(type)) return resolve == null ? null : resolve(e, type);
            if (type.IsArray)
            {
                Type et = type.GetElementType();
                JsonElement[] items = e.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(et, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i], et, resolve), i);
                return a;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                Type et = type.GetGenericArguments()[0];
                foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item, et, resolve));
                return list;
            }
            if (e.ValueKind == JsonValueKind.Array)
            {
                // A value type written as its numbers: [x, y, z], [r, g, b, a], [x, y, width, height].
                float[] nums = e.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
                ConstructorInfo ctor = type.GetConstructor(Enumerable.Repeat(typeof(float), nums.Length).ToArray());
                return ctor.Invoke(nums.Cast<object>().ToArray());
            }
            object value = NewInstance(type);
            Fill(value, e, resolve);
            return value;
        }

        public static string ToJson(object obj, bool pretty)
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, obj, obj.GetType(), pretty, 0);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object v, Type type, bool pretty, int depth)
        {
            if (type == typeof(string))
            {
                sb.Append(JsonSerializer.Serialize((string)v ?? ""));
                return;
            }
            if (type == typeof(bool))
            {
                sb.Append((bool)v ? "true" : "false");
                return;
            }
            if (type.IsEnum)
            {
                sb.Append(System.Convert.ToInt64(v));
                return;
            }
            if (type == typeof(float))
            {
                sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture));
                return;
            }
            if (type == typeof(double))
            {
                sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture));
                return;
            }
            if (type.IsPrimitive)
            {
                sb.Append(System.Convert.ToString(v, CultureInfo.InvariantCulture));
                return;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                sb.Append("{\"instanceID\":").Append(v == null ? 0 : ((Object)v).GetInstanceID()).Append('}');
                return;
            }
            if (type.IsArray || v is IList)
            {
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                sb.Append('[');
                int i = 0;
                foreach (object item in (IEnumerable)v ?? new object[0])
                {
                    if (i++ > 0) sb.Append(',');
                    Write(sb, item, et, pretty, depth + 1);
                }
                sb.Append(']');
                return;
            }
            if (v == null) v = NewInstance(type);
            if (v is ISerializationCallbackReceiver r) r.OnBeforeSerialize();
            sb.Append('{');
            int n = 0;
            foreach (FieldInfo f in SerializedFields(type))
            {
                if (n++ > 0) sb.Append(',');
                if (pretty) sb.Append('\n').Append(' ', (depth + 1) * 4);
                sb.Append('"').Append(f.Name).Append("\":");
                if (pretty) sb.Append(' ');
                Write(sb, f.GetValue(v), f.FieldType, pretty, depth + 1);
            }
            if (pretty && n > 0) sb.Append('\n').Append(' ', depth * 4);
            sb.Append('}');
        }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : Serializer.ToJson(obj, prettyPrint);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                object value = Serializer.NewInstance(type);
                Serializer.Fill(value, doc.RootElement, null);
                return value;
            }
        }
    }
}
