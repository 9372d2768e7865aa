// Stands in for the Unity engine's smaller parts: Time, Input, KeyCode, Cursor, Debug, Application, the
// inspector attributes, Rigidbody, colliders, Material, renderers, Sprite; and registers the code pages (GB2312).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
#pragma warning disable CA2255
    internal static class ModuleInit
    {
        [ModuleInitializer]
        internal static void Init()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
    }

    public static class Time
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }
    }

    // State set by the host (EngineHost.SetKey/SetMouseButton/SetAxis); Down/Up are this frame's edges.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> Up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Up.Contains(key); }
        public static bool GetMouseButton(int button) { return Held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return Down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return Up.Contains(KeyCode.Mouse0 + button); }

        public static float GetAxis(string axisName)
        {
            float v;
            return Axes.TryGetValue(axisName, out v) ? v : 0f;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand, LeftCommand, LeftWindows, RightWindows, AltGr, Help = 315, Print, SysReq, Break, Menu,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    public static class Application
    {
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    // No forces or collisions: the velocities are applied to the transform each frame (EngineHost.RunFrame).
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        // World-space, radians per second.
        public Vector3 angularVelocity { get; set; }

        // The world pose after dt; the engine sets it after the parents' (a body does not follow its parent).
        internal (Vector3, Quaternion) Step(float dt)
        {
            Transform t = transform;
            Quaternion rot = t.rotation;
            float speed = angularVelocity.magnitude;
            if (speed > 0f)
            {
                rot = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity) * rot;
            }
            return (t.position + velocity * dt, rot);
        }
    }

    public class Collider : Component
    {
        [SerializeField]
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class BoxCollider : Collider
    {
    }

    // Missing art: a material is a name and its shader values.
    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, float> p in source.m_Floats)
            {
                m_Floats[p.Key] = p.Value;
            }
        }

        internal Material()
        {
        }

        public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }

        public float GetFloat(string propertyName)
        {
            float v;
            return m_Floats.TryGetValue(propertyName, out v) ? v : 0f;
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        private Material m_SharedMaterial;
        private Material m_Own;

        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; m_Own = null; } }

        // The first read makes this renderer's own copy, which sharedMaterial then returns.
        public Material material
        {
            get
            {
                if (m_Own == null && m_SharedMaterial != null)
                {
                    m_Own = new Material(m_SharedMaterial);
                    m_Own.name = m_SharedMaterial.name + " (Instance)";
                    m_SharedMaterial = m_Own;
                }
                return m_Own;
            }
            set
            {
                m_SharedMaterial = value;
                m_Own = value;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    // Missing art: a sprite is its name.
    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }
    }
}
