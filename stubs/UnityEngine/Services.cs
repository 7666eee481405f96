// Stand-in for Unity's static services: Time, Input, Application, Screen, QualitySettings, Shader,
// PlayerPrefs (kept in a file) and Debug (printed to the console). Written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, LeftArrow, RightArrow, UpArrow, DownArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Time
    {
        internal static bool _inFixedStep;
        private static float _deltaTime;

        public static float deltaTime { get { return _inFixedStep ? fixedDeltaTime : _deltaTime; } }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Unity returns fixedTime when this is read inside FixedUpdate; here it always gives frame
        /// time, even while _inFixedStep is set.
        /// </summary>
        public static float time { get { return (float)timeAsDouble; } }
        public static double timeAsDouble { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            _deltaTime = unscaledDeltaTime = 0;
            timeAsDouble = 0;
            frameCount = 0;
            timeScale = 1f;
            _inFixedStep = false;
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // The step is not capped here; Unity limits a frame's deltaTime to
            // Time.maximumDeltaTime.
            _deltaTime = dt * timeScale;
            timeAsDouble += _deltaTime;
        }
    }

    /// <summary>
    /// The player sets what is held or tapped; a change shows as Down or Up for one frame.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<string> _wanted = new HashSet<string>(), _held = new HashSet<string>(),
            _down = new HashSet<string>(), _up = new HashSet<string>(), _taps = new HashSet<string>();

        public static bool GetMouseButton(int button) { return _held.Contains("mouse" + button); }
        public static bool GetMouseButtonDown(int button) { return _down.Contains("mouse" + button); }
        public static bool GetKey(KeyCode key) { return _held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key.ToString()); }

        public static void SetMouseButton(int button, bool held)
        {
            if (held) _wanted.Add("mouse" + button);
            else _wanted.Remove("mouse" + button);
        }

        /// <summary>
        /// Pressed in the next frame and released in the one after.
        /// </summary>
        public static void TapKey(KeyCode key)
        {
            _wanted.Add(key.ToString());
            _taps.Add(key.ToString());
        }

        internal static void Reset()
        {
            _wanted.Clear();
            _held.Clear();
            _down.Clear();
            _up.Clear();
            _taps.Clear();
        }

        internal static void BeginFrame()
        {
            _down.Clear();
            _up.Clear();
            foreach (string w in _wanted)
                if (_held.Add(w)) _down.Add(w);
            _held.RemoveWhere(h => !_wanted.Contains(h) && _up.Add(h));
            foreach (string t in _taps) _wanted.Remove(t);
            _taps.Clear();
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static int targetFrameRate { get; set; }
        public static string streamingAssetsPath { get; set; }
        /// <summary>
        /// This is always true here; Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        internal static void Reset()
        {
            platform = RuntimePlatform.Android;
            systemLanguage = SystemLanguage.English;
            targetFrameRate = -1;
            streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            Screen.SetResolution(720, 1280, true);
            QualitySettings.masterTextureLimit = 0;
            QualitySettings.vSyncCount = 1;
        }

        public static void LoadLevel(string name) { Engine.RequestScene(name); }

        /// <summary>
        /// The address is only logged here; Unity hands it to the system's browser or URL handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        /// <summary>
        /// The fullscreen flag is ignored, and the size changes at once; Unity applies a resolution
        /// switch when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
        public static int vSyncCount { get; set; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name yields a new Shader on every call; Unity returns null for a shader it cannot
        /// find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        /// <summary>
        /// This has an empty body, so no shaders are warmed up.
        /// </summary>
        public static void WarmupAllShaders() { }
    }

    /// <summary>
    /// Kept in memory and, when a file is given, written to it on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private static string _file;

        internal static void Load(string file)
        {
            _values.Clear();
            _file = file;
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string value = Unescape(parts[2]);
                if (parts[1] == "int") _values[parts[0]] = int.Parse(value, CultureInfo.InvariantCulture);
                else if (parts[1] == "float") _values[parts[0]] = float.Parse(value, CultureInfo.InvariantCulture);
                else _values[parts[0]] = value;
            }
        }

        public static void Save()
        {
            if (_file == null) return;
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in _values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                text.Append(pair.Key).Append('\t').Append(type).Append('\t')
                    .Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
            }
            File.WriteAllText(_file, text.ToString());
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        private static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return _values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        private static void Set(string key, object value)
        {
            _values[key] = value;
            // Each change is written to the file at once; Unity writes preferences to disk only on
            // Save and when the application quits.
            Save();
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return _values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            _values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            _values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Output.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Engine.Output.WriteLine("Error: " + message); }
    }
}
