// Stand-in for Unity's Time, Debug, Application, Screen and SystemInfo, written from how src/
// calls them. Time is simulated: each frame adds a fixed step times timeScale.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixed;
        static float delta;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float deltaTime => inFixed ? fixedDeltaTime : delta;

        internal static void Advance()
        {
            delta = Engine.FrameStep * timeScale;
            time += delta;
            unscaledTime += Engine.FrameStep;
        }
        internal static void Reset() { time = unscaledTime = delta = 0f; timeScale = 1f; inFixed = false; }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message == null ? "Null" : message.ToString());
        public static void LogWarning(object message) => Engine.Log("[Warning] " + message);
        public static void LogError(object message) => Engine.Log("[Error] " + message);
    }

    public static class Application
    {
        public static bool isEditor => false;
        /// <summary>
        /// Here Quit only logs and sets Engine.QuitRequested, unlike Unity, where Quit closes a
        /// running player build.
        /// </summary>
        public static void Quit()
        {
            Engine.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, where width and height give the current
        /// screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    // Answers from this machine.
    public static class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
        public static string deviceModel => Environment.OSVersion.Platform.ToString();
        public static string operatingSystem => Environment.OSVersion.VersionString;
        public static DeviceType deviceType => DeviceType.Desktop;
    }
}
