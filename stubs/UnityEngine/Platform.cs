// Stand-in of the Unity engine's platform services (UnityEngine): input fed by the host, screen,
// camera, application, saved preferences, logging and JSON for the config assets.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape, Home }

    public enum RuntimePlatform { WindowsEditor, Android }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        /// <summary>Host entry: one finger at a screen point in the given phase, for the next frame.</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase)
        {
            touches.Clear();
            touches.Add(new Touch { position = position, phase = phase });
        }

        /// <summary>Host entry: the key is released in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) => keysUp.Add(key);

        internal static void EndFrame()
        {
            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            keysUp.Clear();
        }

        internal static void Reset()
        {
            touches.Clear();
            keysUp.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                // Ignores enabled here; Unity's main takes only an enabled camera.
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera camera) return camera;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            // Keeps the input z and ignores rotation here; Unity puts the point z units in front
            // of the camera.
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                transform.position.y + (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only here; Unity saves these to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class JsonUtility
    {
        /// <summary>Writes the JSON's fields over the object's public fields of the same names.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using JsonDocument document = JsonDocument.Parse(json);
            Overwrite(document.RootElement, objectToOverwrite);
        }

        static void Overwrite(JsonElement element, object target)
        {
            foreach (JsonProperty property in element.EnumerateObject())
            {
                // Also fills private fields without SerializeField, which Unity's JsonUtility
                // skips.
                FieldInfo field = target.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null) field.SetValue(target, Read(property.Value, field.FieldType));
            }
        }

        static object Read(JsonElement element, Type type)
        {
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(type.GetElementType(), element.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in element.EnumerateArray()) array.SetValue(Read(item, type.GetElementType()), i++);
                return array;
            }
            if (type == typeof(string)) return element.GetString();
            if (type == typeof(bool)) return element.GetBoolean();
            if (type == typeof(int)) return element.GetInt32();
            if (type == typeof(float)) return element.GetSingle();
            object value = Activator.CreateInstance(type);
            Overwrite(element, value);
            return value;
        }
    }
}
