// Stand-in for Unity's static services: PlayerPrefs, Resources, Time, Screen, Application, Input,
// LayerMask, Debug, Gizmos, Physics and Physics2D, as the game scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Settings kept in memory, written to the named file on Save and read from it at first use.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        private static string _file;
        private static bool _read;

        internal static void UseFile(string path)
        {
            Values.Clear();
            _file = path;
            _read = false;
        }

        private static Dictionary<string, object> Store
        {
            get
            {
                if (!_read && _file != null && File.Exists(_file))
                {
                    foreach (var line in File.ReadAllLines(_file))
                    {
                        var parts = line.Split('\t');
                        Values[parts[1]] = parts[0] == "f"
                            ? (object)float.Parse(parts[2], CultureInfo.InvariantCulture)
                            : int.Parse(parts[2], CultureInfo.InvariantCulture);
                    }
                }
                _read = true;
                return Values;
            }
        }

        public static bool HasKey(string key) { return Store.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Store.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object value;
            return Store.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static void SetInt(string key, int value) { Store[key] = value; }

        public static void SetFloat(string key, float value) { Store[key] = value; }

        public static void DeleteAll() { Store.Clear(); }

        public static void Save()
        {
            // Without a file set, Save keeps nothing and the settings live only in memory, unlike
            // Unity, which always writes them to its own storage.
            if (_file == null)
                return;
            File.WriteAllLines(_file, Store.Select(pair => string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}",
                pair.Value is float ? "f" : "i", pair.Key, pair.Value)));
        }
    }

    /// <summary>
    /// Loads the files under Assets/Resources in the program's folder; a sprite takes its file's
    /// name.
    /// </summary>
    public static class Resources
    {
        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(folder))
                return null;
            string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
            // Every file loads as a Sprite whatever its type, so asking for a T that Sprite is not
            // throws an InvalidCastException, where Unity returns null when the asset at the path
            // is not a T.
            return file == null ? null : (T)Asset(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder))
                return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(Asset).OfType<T>().ToArray();
        }

        private static Object Asset(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            return new Sprite { name = name, texture = new Texture2D { name = name } };
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1;

        /// <summary>
        /// Scaled seconds since the start.
        /// </summary>
        public static float time { get; private set; }

        internal static void Advance(float frameTime)
        {
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = 0;
            timeScale = 1;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1024 by 768 unless the test engine changes it, where Unity reports the real
        /// window size.
        /// </summary>
        public static int width { get; internal set; } = 1024;

        public static int height { get; internal set; } = 768;
    }

    public enum RuntimePlatform
    {
        WindowsPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }

        /// <summary>
        /// Always false in this stub, where Unity gives true inside the Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>
        /// Loads the scene at the end of this frame.
        /// </summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        /// <summary>
        /// Only records the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }

        public static void Quit() { Engine.QuitRequested = true; }

        internal static void Reset()
        {
            platform = RuntimePlatform.WindowsPlayer;
            loadedLevelName = "";
        }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// Keys and buttons pressed for one frame, and axes that hold until changed.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<string> KeysDown = new HashSet<string>();
        internal static readonly HashSet<string> ButtonsDown = new HashSet<string>();
        internal static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static bool GetKeyDown(string name) { return KeysDown.Contains(name); }

        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key.ToString().ToLowerInvariant()); }

        public static bool GetButtonDown(string buttonName) { return ButtonsDown.Contains(buttonName); }

        public static float GetAxis(string axisName)
        {
            float value;
            return Axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        internal static void EndFrame()
        {
            KeysDown.Clear();
            ButtonsDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            Axes.Clear();
        }
    }

    /// <summary>
    /// Unity's built-in layers keep their numbers; every other name gets the next free one from 8.
    /// </summary>
    public static class LayerMask
    {
        private static readonly Dictionary<string, int> Layers = new Dictionary<string, int>();

        static LayerMask()
        {
            Reset();
        }

        public static int NameToLayer(string layerName)
        {
            int layer;
            // An unknown name gets the next number from 8 up and keeps it, where Unity's
            // NameToLayer returns -1 for a layer that is not defined.
            if (!Layers.TryGetValue(layerName, out layer))
            {
                layer = Layers.Values.Where(l => l >= 8).DefaultIfEmpty(7).Max() + 1;
                Layers[layerName] = layer;
            }
            return layer;
        }

        internal static void Reset()
        {
            Layers.Clear();
            Layers["Default"] = 0;
            Layers["TransparentFX"] = 1;
            Layers["Ignore Raycast"] = 2;
            Layers["Water"] = 4;
            Layers["UI"] = 5;
        }
    }

    public static class Debug
    {
        internal static readonly List<string> Lines = new List<string>();

        public static void Log(object message) { Lines.Add(Convert.ToString(message, CultureInfo.InvariantCulture)); }
    }

    /// <summary>
    /// Editor-only drawing of selected objects: nothing to draw here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to) { }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
    }

    /// <summary>
    /// Named by the scripts' using directives only.
    /// </summary>
    public static class Random
    {
    }
}
