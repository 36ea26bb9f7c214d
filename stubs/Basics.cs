// Stand-in for Unity's plain types, not Unity itself: Vector3, Color, Debug, PlayerPrefs (kept in
// memory for the run), materials, audio and Application. Sounds and URLs are reported on standard
// output; print and Debug.Log go to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Color
    {
        /// <summary>
        /// Color has no fields in this stub, so green is an empty value, unlike Unity's (0, 1, 0,
        /// 1).
        /// </summary>
        public static Color green => new Color();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
        public static IEnumerable<KeyValuePair<string, object>> All => prefs.ToList();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var value) && value is float f ? f : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public class Material
    {
        public string name;
    }

    public class MeshRenderer : Component
    {
        public Material[] materials;
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        /// <summary>
        /// Only the clip's name is printed and volume is ignored, whereas Unity plays the clip
        /// scaled by the source's volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip?.name);
    }

    public static class Application
    {
        public static string bundleIdentifier, companyName;
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
        public static void OpenURL(string url) => Console.WriteLine("url " + url);
    }
}
