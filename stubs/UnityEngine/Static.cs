// Stand-in for the Unity engine: Time, PlayerPrefs (in memory), Random, Mathf, Input, Debug,
// Application, LayerMask and Physics (no physics here: a raycast hits nothing).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The last frame's length times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Host.time; } }
        public static float timeScale { get; set; } = 1f;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int i ? i : 0;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static string GetString(string key)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string s ? s : "";
        }

        internal static void DeleteAll() { values.Clear(); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>
        /// Here value stays below 1, as System.Random.NextDouble does, so the float Range below
        /// also stays under max, apart from float rounding. Unity's value and float Range both
        /// include their upper end.
        /// </summary>
        public static float value { get { return (float)generator.NextDouble(); } }

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }

        /// <summary>Rounds half to even, as in Unity.</summary>
        public static int RoundToInt(float f) { return (int)System.Math.Round(f); }

        internal static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
    }

    /// <summary>No keyboard, mouse or axes here: everything reads 0.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static float GetAxisRaw(string axisName) { return 0f; }
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine(message); }
        public static void LogWarning(object message) { System.Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>The scene loaded last.</summary>
        public static string loadedLevelName
        {
            get { return Host.LoadedScenes.Count == 0 ? "" : Host.LoadedScenes[Host.LoadedScenes.Count - 1]; }
        }
    }

    public static class LayerMask
    {
        /// <summary>No layers are defined here, so no name matches one.</summary>
        public static int GetMask(params string[] layerNames) { return 0; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
