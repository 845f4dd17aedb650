// Stand-in for the Unity engine, a host that can't run here: only what the game's scripts, the
// example and the tests call. Objects live in memory; the caller does the engine's part (Awake,
// Start, Update through SendMessage) and sets the keys held in each frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        // As Unity's serializer does for a component in a scene, null public arrays and lists
        // start empty.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = field.FieldType;
                if (field.GetValue(component) == null && (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    field.SetValue(component, type.IsArray ? Array.CreateInstance(type.GetElementType(), 0) : Activator.CreateInstance(type));
                }
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name, public or private, on each component of this object.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToList())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(component, null);
                }
            }
        }
    }

    public enum KeyCode
    {
        A,
        B,
        L
    }

    // The keyboard's stand-in: the keys held in the current frame.
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool anyKey { get { return held.Count > 0; } }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        // Reads each file of Assets/Resources/<path> under the working folder, the project folder.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine("Assets", "Resources", path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder).OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => (T)(Object)new TextAsset(File.ReadAllText(file))).ToArray();
        }
    }

    // As the engine's serializer does, a field of a class type (or a list or array of one) is
    // skipped unless that class is marked [Serializable].
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedOnly } }
        };

        static void SerializedOnly(JsonTypeInfo info)
        {
            foreach (JsonPropertyInfo property in info.Properties.ToList())
            {
                Type type = property.PropertyType.IsArray ? property.PropertyType.GetElementType()
                    : property.PropertyType.IsGenericType ? property.PropertyType.GetGenericArguments()[0] : property.PropertyType;
                if (type.IsClass && type != typeof(string) && !type.IsDefined(typeof(SerializableAttribute), false))
                {
                    info.Properties.Remove(property);
                }
            }
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            foreach (JsonProperty property in JsonDocument.Parse(json).RootElement.EnumerateObject())
            {
                FieldInfo field = objectToOverwrite.GetType().GetField(property.Name);
                if (field != null)
                {
                    field.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType, options));
                }
            }
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class ContextMenuAttribute : Attribute
    {
        public ContextMenuAttribute(string itemName) { }
    }

    public class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type type) { }
    }

    public class ExecuteInEditModeAttribute : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
}
