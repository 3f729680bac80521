// Stand-in for UnityEngine's Time, Input, Screen, Application, Debug and yield instructions (Unity
// is not available here); the values are driven by StandIn.Engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static float scale = 1f;
        internal static bool inFixedStep;
        internal static float frameDelta;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : frameDelta; }
        }

        public static float timeScale
        {
            get { return scale; }
            set { scale = Mathf.Max(0f, value); }
        }
    }

    public static class Input
    {
        internal static readonly bool[] buttonsDown = new bool[3];
        internal static readonly bool[] buttonsUp = new bool[3];
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return buttonsUp[button];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;

        public static Rect safeArea
        {
            get { return new Rect(0, 0, width, height); }
        }

        /// <summary>
        /// Only width and height change, at once; fullscreen and the refresh rate are ignored,
        /// unlike Unity, which applies them and switches resolution when the current frame
        /// finishes.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        internal static bool quitRequested;
        public static event LogCallback logMessageReceived;
        public static int targetFrameRate { get; set; } = -1;
        public static string identifier { get; internal set; } = "com.example.snakebricks";
        public static string version { get; internal set; } = "1.0";
        public static string persistentDataPath { get; internal set; }
            = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "com.example.snakebricks");

        /// <summary>
        /// Always one of the three desktop players, picked from the host's operating system, never
        /// a mobile or editor value as Unity can report.
        /// </summary>
        public static RuntimePlatform platform
        {
            get
            {
                return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
                    : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                // Never reports ReachableViaCarrierDataNetwork, which Unity can give on mobile
                // data.
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        // The machine's locale, by its English language name.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.Name == "zh-TW" || culture.Name == "zh-HK" || culture.Name.StartsWith("zh-Hant"))
                {
                    return SystemLanguage.ChineseTraditional;
                }
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    return SystemLanguage.ChineseSimplified;
                }
                string english = culture.TwoLetterISOLanguageName == "iv" ? "English" : culture.Parent.EnglishName;
                return Enum.TryParse(english.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only logs the address, where Unity opens it in the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("[Application] Open URL: " + url);
        }

        /// <summary>
        /// Only sets quitRequested, where Unity closes the running player.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }

        internal static void ResetLog()
        {
            logMessageReceived = null;
        }

        internal static void RaiseLog(string message, LogType type)
        {
            // The stack trace is always empty here, while Unity hands one to this event for its
            // messages.
            logMessageReceived?.Invoke(message, string.Empty, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, type);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float waitTime;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                // When no enabled camera is tagged MainCamera, this falls back to the first camera
                // found, even a disabled or untagged one, where Unity returns null.
                Camera first = null;
                foreach (Object o in World.Find(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    first = first ?? c;
                }
                return first;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// Treats every camera as orthographic, unrotated and filling the screen, ignoring
        /// rotation, rect and perspective, which Unity's conversion takes into account.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float x = (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
            float y = (position.y / Screen.height * 2f - 1f) * orthographicSize;
            return new Vector3(p.x + x, p.y + y, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3((p.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width, (p.y / orthographicSize + 1f) * 0.5f * Screen.height, p.z);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            StandIn.Engine.RequestScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return StandIn.Engine.RequestScene(sceneName);
        }
    }
}

namespace UnityEngine
{
    public class MissingComponentException : Exception
    {
        public MissingComponentException(string message) : base(message)
        {
        }
    }
}
