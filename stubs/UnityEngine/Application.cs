// Stand-in for UnityEngine.Application, Screen, SystemInfo, QualitySettings, Caching, Handheld, Debug, PlayerPrefs, JsonUtility, ColorUtility, Hash128, Profiler, GUILayout, RenderSettings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static string dataPath => EngineLoop.DataPath;
        public static string streamingAssetsPath => Path.Combine(EngineLoop.DataPath, "StreamingAssets");
        public static string persistentDataPath => EngineLoop.PersistentDataPath;
        public static bool isEditor => false;
        public static bool isDebugBuild => Debug.isDebugBuild;
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static string bundleIdentifier => "";
        public static string version => System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "";
        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                if (c.Name == "zh-TW" || c.Name == "zh-HK" || c.Name.StartsWith("zh-Hant")) return SystemLanguage.ChineseTraditional;
                if (c.TwoLetterISOLanguageName == "zh") return SystemLanguage.ChineseSimplified;
                return Enum.TryParse(c.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only logs the address here; Unity hands it to the system browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => EngineLoop.QuitRequested = true;

        // scenes: by name, or by build index (a scene named "scene_<index>")
        public static void LoadLevel(string name) => EngineLoop.QueueScene(name, false);
        public static void LoadLevel(int index) => LoadLevel(SceneName(index));
        public static void LoadLevelAdditive(string name) => EngineLoop.QueueScene(name, true);
        public static void LoadLevelAdditive(int index) => LoadLevelAdditive(SceneName(index));
        public static AsyncOperation LoadLevelAsync(string name) => EngineLoop.QueueScene(name, false);
        public static AsyncOperation LoadLevelAsync(int index) => LoadLevelAsync(SceneName(index));
        public static AsyncOperation LoadLevelAdditiveAsync(string name) => EngineLoop.QueueScene(name, true);
        public static AsyncOperation LoadLevelAdditiveAsync(int index) => LoadLevelAdditiveAsync(SceneName(index));
        static string SceneName(int index) => "scene_" + index;
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
        public static string graphicsDeviceVendor => "";
        public static string graphicsDeviceName => "";
        /// <summary>
        /// Memory the .NET runtime may use, in MB; Unity reports the device's physical memory.
        /// </summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int graphicsMemorySize => 0;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int qualityLevel { get; private set; }
        public static void SetQualityLevel(int index) => qualityLevel = index;
    }

    public static class Caching
    {
        /// <summary>
        /// Deletes nothing and always reports success; Unity clears its cache.
        /// </summary>
        public static bool CleanCache() => true;
        public static void ResetNoBackupFlags() { }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    public static class Handheld
    {
        // no movie player here: nothing is played
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) => false;
    }

    public static class GUILayout
    {
        // no immediate-mode GUI is drawn: buttons are never pressed
        public static bool Button(string text) => false;
        public static void Label(string text) { }
    }

    public static class Profiler
    {
        /// <summary>
        /// Four bytes per texel for textures and 0 for other objects; Unity measures the object's
        /// native memory.
        /// </summary>
        public static int GetRuntimeMemorySize(Object o) => o is Texture t ? t.width * t.height * 4 : o is Sprite s && s.texture != null ? GetRuntimeMemorySize(s.texture) : 0;
    }

    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; } = 1f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here; Unity gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    // kept in memory, saved to a file under persistentDataPath on every change
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string storePath;

        static Store Prefs
        {
            get
            {
                string path = Path.Combine(EngineLoop.PersistentDataPath, "PlayerPrefs.json");
                if (store == null || path != storePath)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(storePath));
            File.WriteAllText(storePath, JsonSerializer.Serialize(store));
        }

        static void Set<T>(Dictionary<string, T> d, string key, T value) { DeleteKey(key); d[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(Prefs.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Prefs.floats, key, value);
        public static void SetString(string key, string value) => Set(Prefs.strings, key, value);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Prefs.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void DeleteKey(string key) { Prefs.ints.Remove(key); store.floats.Remove(key); store.strings.Remove(key); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Fills public fields and public properties; Unity's JsonUtility also fills private
        /// [SerializeField] fields and never fills properties.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class ColorUtility
    {
        static readonly Dictionary<string, Color> named = new Dictionary<string, Color>(StringComparer.OrdinalIgnoreCase)
        {
            ["red"] = Color.red, ["cyan"] = new Color(0, 1, 1), ["blue"] = Color.blue, ["darkblue"] = new Color(0, 0, 0.627f),
            ["lightblue"] = new Color(0.678f, 0.847f, 0.902f), ["purple"] = new Color(0.502f, 0, 0.502f), ["yellow"] = new Color(1, 1, 0),
            ["lime"] = Color.green, ["fuchsia"] = new Color(1, 0, 1), ["white"] = Color.white, ["silver"] = new Color(0.753f, 0.753f, 0.753f),
            ["grey"] = new Color(0.502f, 0.502f, 0.502f), ["black"] = Color.black, ["orange"] = new Color(1, 0.647f, 0),
            ["brown"] = new Color(0.647f, 0.165f, 0.165f), ["maroon"] = new Color(0.502f, 0, 0), ["green"] = new Color(0, 0.502f, 0),
            ["olive"] = new Color(0.502f, 0.502f, 0), ["navy"] = new Color(0, 0, 0.502f), ["teal"] = new Color(0, 0.502f, 0.502f),
            ["aqua"] = new Color(0, 1, 1), ["magenta"] = new Color(1, 0, 1),
        };

        // "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a colour name
        public static bool TryParseHtmlString(string html, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            if (string.IsNullOrEmpty(html)) return false;
            if (html[0] != '#') return named.TryGetValue(html, out color);
            string hex = html.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var expanded = new System.Text.StringBuilder();
                foreach (char ch in hex) expanded.Append(ch).Append(ch);
                hex = expanded.ToString();
            }
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, null, out uint v)) return false;
            if (hex.Length == 6) v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }

    public struct Hash128
    {
        readonly uint u0, u1, u2, u3;
        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3) { u0 = u32_0; u1 = u32_1; u2 = u32_2; u3 = u32_3; }

        public static Hash128 Parse(string hashString)
        {
            string s = (hashString ?? "").PadRight(32, '0');
            uint Part(int i) => uint.TryParse(s.Substring(i * 8, 8), NumberStyles.HexNumber, null, out uint v) ? v : 0;
            return new Hash128(Part(0), Part(1), Part(2), Part(3));
        }
        public override string ToString() => $"{u0:x8}{u1:x8}{u2:x8}{u3:x8}";
        public override bool Equals(object o) => o is Hash128 h && h.u0 == u0 && h.u1 == u1 && h.u2 == u2 && h.u3 == u3;
        public override int GetHashCode() => HashCode.Combine(u0, u1, u2, u3);
        public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
        public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);
    }
}
