/*
 * A stand-in for the engine, not the engine itself: vectors, colours, time, input, logging and the
 * Resources folder beside the running program, in their plainest working form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }
        public static Vector2 left { get { return new Vector2(-1, 0); } }
        public static Vector2 down { get { return new Vector2(0, -1); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public void Set(float newX, float newY)
        {
            x = newX;
            y = newY;
        }

        public void Normalize()
        {
            float length = magnitude;
            if (length > 0)
            {
                x /= length;
                y /= length;
            }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    // Not clamped: the code fades alpha past 1 and below 0.
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.FrameTime; }
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(a - b) <= 1e-6f * Math.Max(1f, Math.Max(Math.Abs(a), Math.Abs(b)));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.QuitCalled = true;
        }
    }

    public enum KeyCode
    {
        None, Space, Tab, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1, Mouse2
    }

    // Keys are held and released by the stand-in-only Engine.Hold and Engine.Release.
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Jump" && GetKeyDown(KeyCode.Space);
        }

        public static float GetAxis(string axisName)
        {
            bool horizontal = axisName == "Horizontal";
            return (GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) || GetKey(horizontal ? KeyCode.D : KeyCode.W) ? 1 : 0)
                - (GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) || GetKey(horizontal ? KeyCode.A : KeyCode.S) ? 1 : 0);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string property, float value)
        {
            floats[property] = value;
        }

        public float GetFloat(string property)
        {
            floats.TryGetValue(property, out float value);
            return value;
        }

        internal override Object Copy()
        {
            var copy = (Material)base.Copy();
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TextAreaAttribute : Attribute
    {
    }

    // Reads the Resources folder beside the running program; a prefab is one line an object:
    // its path below the root ("." for the root), a colon, and its components' type names.
    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string key = typeof(T).Name + ":" + path;
            if (!loaded.ContainsKey(key))
            {
                loaded[key] = Read(typeof(T), file);
            }
            return (T)loaded[key];
        }

        static Object Read(Type type, string file)
        {
            string name = Path.GetFileName(file);
            if (type == typeof(TextAsset))
            {
                string text = new[] { ".csv", ".txt" }.Select(extension => file + extension).FirstOrDefault(File.Exists);
                return text == null ? null : new TextAsset { name = name, text = File.ReadAllText(text) };
            }
            if (type == typeof(GameObject) && File.Exists(file + ".prefab"))
            {
                return Prefab(name, File.ReadAllLines(file + ".prefab"));
            }
            if (type == typeof(Sprite) && File.Exists(file + ".png"))
            {
                return new Sprite { name = name };
            }
            if (type == typeof(AudioClip) && File.Exists(file + ".wav"))
            {
                byte[] wav = File.ReadAllBytes(file + ".wav");
                return new AudioClip { name = name, length = BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28) };
            }
            if (type == typeof(Material) && File.Exists(file + ".mat"))
            {
                return new Material { name = name };
            }
            return null;
        }

        static GameObject Prefab(string name, string[] lines)
        {
            var root = new GameObject(name, false);
            foreach (string[] line in lines.Where(l => l.Contains(':')).Select(l => l.Split(':')))
            {
                Transform node = root.transform;
                foreach (string step in line[0].Trim().Split('/').Where(step => step != "."))
                {
                    Transform child = node.Find(step);
                    if (child == null)
                    {
                        child = new GameObject(step, false).transform;
                        child.SetParent(node);
                    }
                    node = child;
                }
                foreach (string component in line[1].Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Type componentType = typeof(Object).Assembly.GetType("UnityEngine.UI." + component) ?? typeof(Object).Assembly.GetType("UnityEngine." + component);
                    node.gameObject.Attach((Component)Activator.CreateInstance(componentType));
                }
            }
            return root;
        }
    }
}
