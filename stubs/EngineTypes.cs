// Stand-in for the Unity engine's values, components and services that the game's scripts call:
// plain C# with no rendering, sound, device or physics engine behind it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator /(Vector2 a, float d)
        {
            return new Vector2(a.x / d, a.y / d);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360, sin = Math.Sin(half);
            return new Quaternion((float)(axis.x * sin), (float)(axis.y * sin), (float)(axis.z * sin), (float)Math.Cos(half));
        }

        // Unity's order: about z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }
    }

    public static class Random
    {
        static System.Random generator = new();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so nothing is added automatically, as Unity does when the component
        /// is added.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        /// <summary>
        /// Only sets the flag, which never turns back off; Unity clears isPlaying when the clip
        /// ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        public List<string> triggers = new();

        /// <summary>
        /// Only records trigger names; no animation state changes.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Treats each active Collider2D as an axis-aligned box from its position and scale,
        /// ignoring rotation and collider shape, and returns the nearest; Unity tests the real
        /// shapes.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var collider in Object.FindObjectsOfType<Collider2D>())
            {
                var box = collider.transform;
                float enter = 0, exit = 1;
                Clip(start.x, end.x - start.x, box.position.x, box.localScale.x, ref enter, ref exit);
                Clip(start.y, end.y - start.y, box.position.y, box.localScale.y, ref enter, ref exit);
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit.transform = box;
                }
            }
            return hit;
        }

        // Narrows the part of the segment (0 to 1) that lies within the box along one axis.
        static void Clip(float origin, float delta, float center, float size, ref float enter, ref float exit)
        {
            float near = (center - size / 2 - origin) / delta, far = (center + size / 2 - origin) / delta;
            enter = Math.Max(enter, Math.Min(near, far));
            exit = Math.Min(exit, Math.Max(near, far));
        }
    }

    public static class Input
    {
        /// <summary>
        /// No mouse here: every button query returns false.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Values live only in memory, not saved between runs as Unity saves them.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new();

        public static int GetInt(string key)
        {
            return values.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        // Set by the host, as Unity sets it from Player Settings.
        public static string identifier;

        /// <summary>
        /// Always reports Linux, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine(url);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
