// Stand-in for Unity's Application, Debug, PlayerPrefs (kept in memory, optionally in a file),
// SystemInfo and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android = 11, IPhonePlayer = 8 }
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        public static string version { get; set; } = "1.0";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "royalteenpatti");
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        /// <summary>
        /// This only logs the address; Unity opens it in the browser or in the app that handles it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        internal static void Log(string message, string stack, LogType type) { logMessageReceived?.Invoke(message, stack, type); }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(Convert.ToString(message), "", LogType.Log); }
        public static void LogWarning(object message) { Application.Log(Convert.ToString(message), "", LogType.Warning); }
        public static void LogError(object message) { Application.Log(Convert.ToString(message), "", LogType.Error); }
        public static void LogException(Exception e) { Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string filePath;

        /// <summary>Keeps the prefs in this file from now on (the player's --prefs), reading what it holds.</summary>
        public static void Load(string path)
        {
            filePath = path;
            values.Clear();
            if (!File.Exists(path)) return;
            var stored = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path));
            foreach (var kv in stored) values[kv.Key] = kv.Value is long l ? (object)(int)l : kv.Value;
        }
        static void Set(string key, object value)
        {
            values[key] = value;
            // Every change is written to the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            if (filePath != null) File.WriteAllText(filePath, Newtonsoft.Json.JsonConvert.SerializeObject(values));
        }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
        internal static void Clear() { values.Clear(); filePath = null; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is a fixed value that can be set; Unity's is read-only and differs per device.
        /// </summary>
        public static string deviceUniqueIdentifier { get; set; } = "device-0001";
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
