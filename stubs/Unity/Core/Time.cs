// Stand-in for UnityEngine.Time and Application (Unity engine), with the enums RuntimePlatform and
// NetworkReachability. The clock is the game clock that Engine.Step advances.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.deltaTime;
        public static float unscaledDeltaTime => timeScale == 0f ? 0f : Engine.deltaTime / timeScale;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => Engine.frameCount;
        public static float realtimeSinceStartup => (float)Engine.time;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    /// <summary>The player as an Android build of "com.example.game" 1.0.0.</summary>
    public static class Application
    {
        private static string m_PersistentDataPath;

        public static string persistentDataPath
        {
            get
            {
                if (m_PersistentDataPath == null)
                    persistentDataPath = Path.Combine(Path.GetTempPath(), "Game-persistent");
                return m_PersistentDataPath;
            }
            internal set
            {
                Directory.CreateDirectory(value);
                m_PersistentDataPath = value;
            }
        }

        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => "com.example.game";
        public static string version => "1.0.0";
        public static string productName => "Game";
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Nothing is opened; the address is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        /// <summary>OnApplicationQuit on every behaviour, then the player stops (Engine.HasQuit; the example exits).</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.Quit();
        }
    }
}
