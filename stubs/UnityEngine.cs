// A plain stand-in for the Unity engine, which does not run here: only the members that the game's
// scripts call, and what the engine does for them that a host needs (game time, Invokes, messages
// by name, GUI clicks, scene-load requests). Nothing is rendered: GUI and Gizmos record what a pass
// drew for the host to print. Its state is static, as the engine's is.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        // Like Unity's serializer, gives each null public GUIStyle field of the new component a style.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null)
                    field.SetValue(component, new GUIStyle());
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name, private ones too, on each of this object's MonoBehaviours.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly List<(float time, MonoBehaviour target, string methodName)> invokes = new List<(float, MonoBehaviour, string)>();

        // The call runs in the first frame whose game time reaches now + time.
        public void Invoke(string methodName, float time)
        {
            invokes.Add((Time.time + time, this, methodName));
        }

        // For the host, at the start of each frame.
        public static void RunDueInvokes()
        {
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                due.target.Call(due.methodName, null);
            }
        }

        // For the host: a scene load destroys the components of the scene it replaces, and their Invokes.
        public static void DropInvokes()
        {
            invokes.Clear();
        }

        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position = Vector3.zero;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, localScale); } }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public override string ToString() { return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion value;

        // Unity's order: z, then x, then y, in degrees.
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = MathF.PI / 180;
            return new Quaternion { value = Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians) };
        }
    }

    public struct Matrix4x4
    {
        Numerics.Matrix4x4 value;

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new Matrix4x4 { value = Numerics.Matrix4x4.CreateScale(scale.x, scale.y, scale.z) * Numerics.Matrix4x4.CreateFromQuaternion(rotation.value) * Numerics.Matrix4x4.CreateTranslation(position.x, position.y, position.z) };
        }

        public Vector3 MultiplyPoint(Vector3 point)
        {
            Numerics.Vector3 result = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), value);
            return new Vector3(result.X, result.Y, result.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r; this.g = g; this.b = b; this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public override string ToString() { return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public override string ToString() { return FormattableString.Invariant($"({x:0.#},{y:0.#} {width:0.#}x{height:0.#})"); }
    }

    // Game time, which a host advances.
    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
        public static float timeSinceLevelLoad;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    // Kept in memory only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) { return prefs.TryGetValue(key, out object value) && value is int number ? number : 0; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object value) && value is string text ? text : ""; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void Save() { }
        public static void DeleteAll() { prefs.Clear(); }
    }

    // A load is only requested here: the host carries it out at the end of the frame.
    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;
        public static object levelToLoad;

        public static void LoadLevel(int index) { levelToLoad = index; }
        public static void LoadLevel(string name) { levelToLoad = name; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioClip : Object { }

    public static class Resources
    {
        // Resources/<path>.png or .wav beside the program; null where there is none.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png"))
                return new Texture2D { name = Path.GetFileName(path) };
            if (File.Exists(file + ".wav"))
                return new AudioClip { name = Path.GetFileName(path) };
            return null;
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public int fontSize;
    }

    public static class GUI
    {
        // Set by the host: the pending click, in GUI pixels from the top left.
        public static (float x, float y)? click;
        // What the pass drew: a button as its normal background's name and its rect, a texture as
        // its name, a box as its text.
        public static readonly List<string> drawn = new List<string>();

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add((style.normal.background?.name ?? "(none)") + " " + position);
            if (click == null || click.Value.x < position.x || click.Value.x >= position.x + position.width
                || click.Value.y < position.y || click.Value.y >= position.y + position.height)
                return false;
            click = null;
            return true;
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            drawn.Add(text);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            drawn.Add(image?.name ?? "(none)");
        }
    }

    public static class Gizmos
    {
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, 0), new Vector3(1, 1, 1));
        public static Color color = Color.white;
        // Each cube drawn, with the matrix and colour in force.
        public static readonly List<(Matrix4x4 matrix, Color color, Vector3 center, Vector3 size)> cubes = new List<(Matrix4x4, Color, Vector3, Vector3)>();

        public static void DrawCube(Vector3 center, Vector3 size)
        {
            cubes.Add((matrix, color, center, size));
        }
    }
}
