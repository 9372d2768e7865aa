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
        public static float time { get; internal set; }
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

        public static float GetAxis(string axisName)
        {
            float v;
            return Axes.TryGetValue(axisName, out v) ? v : 0f;
        }
    }

    // The keys the scripts read; mouse buttons follow Mouse0 in order.
    public enum KeyCode
    {
        Tab, Escape, Alpha1, Alpha2, A, D, H, L, O, P, S, W, F1, LeftControl, Mouse0, Mouse1, Mouse2
    }

    public enum CursorLockMode
    {
        None,
        Locked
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

    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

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

        internal Material()
        {
        }

        internal Material(Material source)
        {
            name = source.name + " (Instance)";
            m_Floats = new Dictionary<string, float>(source.m_Floats);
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
                if (m_Own == null)
                {
                    m_SharedMaterial = m_Own = new Material(m_SharedMaterial);
                }
                return m_Own;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    // Missing art: a sprite is its name.
    public sealed class Sprite : Object
    {
    }
}
