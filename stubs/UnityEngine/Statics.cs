// Stand-in for the Unity engine: input, picking, screen, application, preferences, resources and the log.
// The host (player/ or a test) feeds Input and the pointer through Host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Host.keysUp.Contains(key);
        public static bool GetKey(KeyCode key) => Host.keysHeld.Contains(key);
        public static bool GetMouseButtonDown(int button) => Host.mouseDown[button];
        public static bool GetMouseButtonUp(int button) => Host.mouseUp[button];
        // The pointer moves only from one object to another between clicks: no motion within a frame.
        public static float GetAxis(string axisName) => 0f;
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => new Touch();
    }

    public static class Physics
    {
        /// <summary>
        /// The ray is ignored in this stub: the result is a hit on the host's pointer object
        /// whenever that object is active, with no colliders tested, unlike Unity's physics query.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            if (Host.pointer == null || !Host.pointer.activeInHierarchy) return false;
            hitInfo.transform = Host.pointer.transform;
            return true;
        }
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 900;
        public static FullScreenMode fullScreenMode { get; private set; } = FullScreenMode.Windowed;

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
            Debug.Log("Screen " + width + "x" + height + " " + fullscreenMode);
        }
    }

    public enum RuntimePlatform { WindowsPlayer, Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        // The server is on this machine: the loopback network is always there.
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void Quit() => Host.Quit();
        public static void CancelQuit() { }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "device-" + Environment.MachineName;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Preferences live only in memory for this process, unlike Unity, which saves them to disk
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        // Reads Resources/<path>.<any extension> beside the program (copied there from src/Assets/Resources/).
        public static Object Load(string path)
        {
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Every file found is loaded as text, whatever its type; Unity returns an asset of the
            // file's own kind.
            return file == null ? null : new TextAsset(File.ReadAllText(file));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message ?? "Null");
    }
}
