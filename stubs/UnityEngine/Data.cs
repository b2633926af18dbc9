// Stand-in for UnityEngine Resources, TextAsset, JsonUtility (Newtonsoft.Json with Unity's field rule) and PlayerPrefs (a json file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string _text;
        public TextAsset(string text) { _text = text; }
        public string text { get { return _text; } }
    }

    public static class Resources
    {
        /// <summary>Stand-in only: gives the prefab template for a Resources path, or null.</summary>
        public static Func<string, GameObject> PrefabTable;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject g = PrefabTable == null ? null : PrefabTable(path);
                if (g != null) return typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : g;
                if (type != typeof(Object)) return null;
            }
            string key = type.FullName + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            o = null;
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? ""), stem = Path.GetFileName(path);
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => !f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase)) : null;
                if (file != null) o = new TextAsset(File.ReadAllText(file)) { name = stem };
            }
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
            {
                // Any other type with a parameterless constructor gets a new blank object named
                // after the path even where no asset exists; Unity returns null when nothing is at
                // the path.
                o = (Object)Activator.CreateInstance(type);
                o.name = Path.GetFileName(path);
            }
            if (o != null) cache[key] = o;
            return o;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFields(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint) { return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings); }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type) { return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, settings); }

        // Public and [SerializeField] fields of serializable types, base class first; never properties. Null strings/arrays/lists write as empty.
        class UnityFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                var l = t.BaseType != null && t.BaseType != typeof(object) && t.BaseType != typeof(ValueType) ? GetSerializableMembers(t.BaseType) : new List<MemberInfo>();
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Cloner.IsSerialized(f) && Cloner.SerializableType(f.FieldType) && !typeof(Object).IsAssignableFrom(f.FieldType)) l.Add(f);
                return l;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                p.ValueProvider = new EmptyForNull(p.ValueProvider, ((FieldInfo)member).FieldType);
                return p;
            }
        }
        class EmptyForNull : IValueProvider
        {
            readonly IValueProvider inner; readonly Type type;
            public EmptyForNull(IValueProvider inner, Type type) { this.inner = inner; this.type = type; }
            public void SetValue(object target, object value) { inner.SetValue(target, value); }
            public object GetValue(object target)
            {
                object v = inner.GetValue(target);
                if (v != null) return v;
                if (type == typeof(string)) return "";
                if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
                return null;
            }
        }
    }

    /// <summary>
    /// Only integers are kept here; Unity's PlayerPrefs also stores floats and strings and has
    /// HasKey, DeleteKey and DeleteAll.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                string f = FilePath;
                if (values == null || loadedFrom != f)
                {
                    loadedFrom = f;
                    values = (File.Exists(f) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(f)) : null) ?? new Dictionary<string, object>();
                }
                return values;
            }
        }
        public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && (v is long || v is int) ? Convert.ToInt32(v) : defaultValue; }
        /// <summary>
        /// Each SetInt writes the whole file at once; Unity keeps changes in memory until Save or
        /// quitting.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }
    }
}
