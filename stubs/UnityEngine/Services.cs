// Stand-in for the services that are not rebuilt (sign-in, analytics, Android's share intent),
// for Unity's PlayerPrefs (a real key-value store in a file), and for Standard Assets' Joystick
// and image effects, written from how src/ calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Kept in the file named by the environment variable PLAYERPREFS (default PlayerPrefs.txt in
    // the current folder), one "key<TAB>type<TAB>value" a line; written on every Set, read at start.
    public static class PlayerPrefs
    {
        static Dictionary<string, (char type, string value)> store;
        static string loadedFrom;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p.Length > 0 ? p : "PlayerPrefs.txt";

        static Dictionary<string, (char, string)> Store
        {
            get
            {
                if (store != null && loadedFrom == FilePath) return store;
                loadedFrom = FilePath;
                store = new Dictionary<string, (char, string)>();
                if (File.Exists(loadedFrom))
                    foreach (string line in File.ReadAllLines(loadedFrom))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length >= 3 && parts[1].Length == 1)
                            store[Unescape(parts[0])] = (parts[1][0], Unescape(string.Join("\t", parts.Skip(2))));
                    }
                return store;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
        static string Unescape(string s) => s.Replace("\\t", "\t").Replace("\\n", "\n").Replace("\\\\", "\\");

        static void Set(string key, char type, string value)
        {
            Store[key] = (type, value);
            File.WriteAllLines(FilePath, Store.Select(kv => Escape(kv.Key) + "\t" + kv.Value.Item1 + "\t" + Escape(kv.Value.Item2)));
        }

        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString());
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static int GetInt(string key, int defaultValue = 0) =>
            Store.TryGetValue(key, out var v) && v.Item1 == 'i' && int.TryParse(v.Item2, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Store.TryGetValue(key, out var v) && v.Item1 == 'f' && float.TryParse(v.Item2, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Store.TryGetValue(key, out var v) && v.Item1 == 's' ? v.Item2 : defaultValue;
        public static bool HasKey(string key) => Store.ContainsKey(key);
        public static void DeleteKey(string key) { if (Store.Remove(key)) Set("", 's', ""); Store.Remove(""); Save(); }
        public static void Save() => File.WriteAllLines(FilePath, Store.Select(kv => Escape(kv.Key) + "\t" + kv.Value.Item1 + "\t" + Escape(kv.Value.Item2)));
    }

    // Sign-in is not rebuilt: no user is ever signed in.
    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.LocalUser();
    }

    // Android's Java bridge is not here: each call is printed with its arguments.
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Engine.Log("[Android] new " + className + Args(args));
        }
        protected static string Args(object[] args) => "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.className : a?.ToString())) + ")";
        public void Call(string method, params object[] args) => Engine.Log("[Android] " + className + "." + method + Args(args));
        public T Call<T>(string method, params object[] args)
        {
            Call(method, args);
            return Result<T>(method);
        }
        public T GetStatic<T>(string field)
        {
            Engine.Log("[Android] " + className + "." + field);
            return Result<T>(field);
        }
        public T CallStatic<T>(string method, params object[] args)
        {
            Engine.Log("[Android] " + className + "." + method + Args(args));
            return Result<T>(method);
        }
        protected T Result<T>(string name)
        {
            if (typeof(T) == typeof(string)) return (T)(object)(className + "." + name);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + name);
            return default;
        }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string userName { get; } string id { get; } bool isFriend { get; } }
    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        bool underage { get; }
        IUserProfile[] friends { get; }
    }
    class LocalUser : ILocalUser
    {
        public string userName => "";
        public string id => "";
        public bool isFriend => false;
        public bool authenticated => false;
        public bool underage => false;
        public IUserProfile[] friends => new IUserProfile[0];
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }
    // Analytics is not rebuilt: an event is accepted and kept nowhere.
    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string name, System.Collections.Generic.IDictionary<string, object> data = null) => AnalyticsResult.Ok;
    }
}

namespace UnityEngine.Networking
{
    // src/ names this namespace and uses nothing from it.
    static class NamespaceMarker { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;
    // Standard Assets' on-screen joystick as src/ reads it: the knob's start and drag positions
    // and its range. The host drags it (stick DX DY).
    public class Joystick : MonoBehaviour
    {
        public int MovementRange = 100;
        public Vector3 M_StartPos;
        public Vector3 M_DragPos;

        void Start() { M_StartPos = transform.localPosition; M_DragPos = M_StartPos; }

        /// <summary>Host side: holds the knob at DX, DY (each -1..1 of its range); 0, 0 lets go.</summary>
        public void Drag(float dx, float dy)
        {
            M_DragPos = M_StartPos + new Vector3(dx, dy, 0f) * MovementRange;
            transform.localPosition = M_DragPos;
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    using UnityEngine;
    public class BlurOptimized : MonoBehaviour { }
}
