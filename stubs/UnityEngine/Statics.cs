// Stand-in for UnityEngine's static services: Time (advanced only by Engine.Step), PlayerPrefs (kept
// in memory for the run), Input and Touch (state the host sets), Screen, Application, Debug,
// Physics (OverlapSphere over collider positions, no simulation), Physics2D, RenderSettings,
// Resources (text files of src/Resources, copied beside the build), AudioListener, and the
// attributes the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD, fixedAccum;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)timeD;
        /// <summary>
        /// Here this grows only by the dt that stepped frames pass to Advance, unlike Unity, where
        /// it follows the real clock whatever the frame timing.
        /// </summary>
        public static float realtimeSinceStartup => (float)unscaledD;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            timeD += deltaTime;
            unscaledD += dt;
        }

        internal static void Reset()
        {
            timeD = unscaledD = fixedAccum = 0;
            timeScale = 1f;
            deltaTime = 0;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values stay only in this dictionary for the run and are never written out, unlike Unity,
        /// which keeps them in persistent storage between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>Input state that the host sets before a frame; a button press shows as "down" in the first frame it is held.</summary>
    public static class Input
    {
        static readonly bool[] held = new bool[3], heldBefore = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
        public static void SetMouseButton(int button, bool down) => held[button] = down;
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => held[button] && !heldBefore[button];
        public static bool GetMouseButtonUp(int button) => !held[button] && heldBefore[button];

        internal static void EndFrame() => Array.Copy(held, heldBefore, held.Length);

        internal static void Reset()
        {
            Array.Clear(held, 0, 3);
            Array.Clear(heldBefore, 0, 3);
            mousePosition = acceleration = Vector3.zero;
            touches = new Touch[0];
        }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static ScreenOrientation orientation { get; set; }
        public static int sleepTimeout { get; set; }

        internal static void Reset()
        {
            width = 1080;
            height = 1920;
            orientation = ScreenOrientation.Portrait;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Loads the scene of that build index.</summary>
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// OverlapSphere compares only each object's transform position with the radius, unlike Unity,
    /// which tests the collider shapes, so a wide collider centred outside the sphere is not
    /// returned here.
    /// </summary>
    public static class Physics
    {
        public static Vector3 gravity { get; set; }

        /// <summary>The enabled colliders of active objects whose position lies within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.SceneObjects()
                .Where(g => g.activeInHierarchy && Vector3.Distance(g.transform.position, position) <= radius)
                .SelectMany(g => g.components.OfType<Collider>())
                .Where(c => c.enabled && !c.destroyed)
                .ToArray();
    }

    public static class Physics2D
    {
        public static bool autoSyncTransforms { get; set; }
        public static bool queriesHitTriggers { get; set; }
        public static bool queriesStartInColliders { get; set; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/path.* from beside the build as a TextAsset; null when there is none.</summary>
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            // The first matching file is always read as text into a TextAsset, unlike Unity, which
            // loads the asset as its own type.
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
