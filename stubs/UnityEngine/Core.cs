/*
 * Stand-in for Unity's core services and value types: Time, Random, Mathf, Debug, Screen,
 * Application (this stands in for the Android player), Input, PlayerPrefs (kept in a JSON file),
 * JsonUtility, Vector2/3, Color, the serialization attributes, and the assets the scripts hold
 * (Texture, Sprite, Material, AudioClip) with the Animator and AudioSource, which record what
 * they are asked to do instead of animating or playing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            time = 0f;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // The int form never returns max; the float form may.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Debug
    {
        internal static readonly List<string> lines = new List<string>();

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Write("Warning: " + message); }
        public static void LogError(object message) { Write("Error: " + message); }

        static void Write(string line)
        {
            lines.Add(line);
            Console.Error.WriteLine(line);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }

        // Nothing is drawn, so there is no resolution to change.
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        // OnApplicationQuit goes to every script; the player stops before another frame.
        public static void Quit() { Engine.Quit(); }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        // The player holds a key for one frame only, so a held key went down on this frame.
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key); }

        internal static void Hold(KeyCode key) { held.Add(key); }
        internal static void Release() { held.Clear(); }
    }

    // Kept in a JSON file, written on each Set. The file's path comes from the environment
    // variable UNITY_PLAYERPREFS, else PlayerPrefs.json in the working directory. A value read
    // with the getter of another type gives the default, as in Unity.
    public static class PlayerPrefs
    {
        static Dictionary<string, JValue> values = new Dictionary<string, JValue>();
        static string loadedPath;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.json"; }
        }

        static Dictionary<string, JValue> Values
        {
            get
            {
                if (loadedPath != FilePath)
                {
                    loadedPath = FilePath;
                    values = File.Exists(loadedPath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, JValue>>(File.ReadAllText(loadedPath))
                        : new Dictionary<string, JValue>();
                }
                return values;
            }
        }

        static T Get<T>(string key, JTokenType type, T defaultValue)
        {
            JValue value;
            return Values.TryGetValue(key, out value) && value.Type == type ? value.ToObject<T>() : defaultValue;
        }

        static void Set(string key, JValue value)
        {
            Values[key] = value;
            File.WriteAllText(loadedPath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, JTokenType.String, defaultValue); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, JTokenType.Integer, defaultValue); }
        public static void SetString(string key, string value) { Set(key, new JValue(value)); }
        public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
        public static void SetFloat(string key, float value) { Set(key, new JValue((double)value)); }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, Serialization.Settings); }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
    }

    // Assets are named by their Resources path.
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        readonly AnimationClip animationClip;

        internal AnimatorClipInfo(AnimationClip clip) { animationClip = clip; }

        public AnimationClip clip { get { return animationClip; } }
    }

    // Records the parameters it is given; the current clip's length comes from the prefab.
    public class Animator : Behaviour
    {
        [SerializeField] internal float clipLength;
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal readonly List<string> triggers = new List<string>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        /// <summary>
        /// Triggers are only appended and never cleared here; in Unity a trigger is reset when a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }

        /// <summary>
        /// The layerIndex argument is ignored. The single clip reported is built on each call from
        /// clipLength and named after the game object, and none is reported when clipLength is zero
        /// or less; Unity reports the clips of the state that is actually playing.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (clipLength <= 0f) return new AnimatorClipInfo[0];
            return new[] { new AnimatorClipInfo(new AnimationClip { name = gameObject.name, length = clipLength }) };
        }
    }

    // Records what plays (clip, loop, pitch, volume); makes no sound.
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        internal readonly List<string> oneShots = new List<string>();

        public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool isPlaying { get; private set; }
        internal bool paused;

        /// <summary>
        /// isPlaying stays true until Pause, even for a clip that does not loop; in Unity it turns
        /// false when such a clip reaches its end.
        /// </summary>
        public void Play() { isPlaying = m_Clip != null; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        /// <summary>
        /// volumeScale is ignored and only the clip's name is recorded; in Unity it scales the
        /// volume of the one-shot.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShots.Add(clip.name); }

        internal override void Awoken()
        {
            if (m_PlayOnAwake) Play();
        }
    }
}
