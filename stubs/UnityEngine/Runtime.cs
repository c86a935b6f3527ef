// Stand-in for the Unity engine's runtime services: Time, Debug, Application, Screen, Input, SceneManager,
// AsyncOperation, the coroutine yield instructions and the script attributes. Settings are environment variables
// named in the README; time is game time stepped by the host, never the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        // The fixed step of one frame (setting UNITY_FRAME_STEP, seconds; default 1/30).
        public static readonly float Step = float.TryParse(Environment.GetEnvironmentVariable("UNITY_FRAME_STEP"),
            System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 1f / 30f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        /// <summary>
        /// Setting the fixed step is ignored in this stub, unlike Unity, where it changes how often
        /// the physics step runs; it always reads as the frame step.
        /// </summary>
        public static float fixedDeltaTime { get => Step; set { } }
        /// <summary>
        /// Returns the raw frame delta here, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static int frameCount { get; private set; }
        internal static float timeSinceLevelLoadValue;
        public static float timeSinceLevelLoad => timeSinceLevelLoadValue;

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Step;
            deltaTime = Step * timeScale;
            unscaledTime += Step;
            time += deltaTime;
            timeSinceLevelLoadValue += deltaTime;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Write("Log", message);
        public static void Log(object message, Object context) => Write("Log", message);
        public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogWarning(object message, Object context) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogError(object message, Object context) => Write("Error", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));
        public static void LogException(Exception e) => Write("Exception", e == null ? "null" : e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Replace(Environment.NewLine, " | "));
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        static void Write(string kind, object message)
        {
            var text = (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace("\n", " / ");
            Console.Out.WriteLine("[" + Time.frameCount + " " + Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "s] " + kind + ": " + text);
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English = 10, Unknown = 42 }

    public static class Application
    {
        static string dataPath;
        // A folder named by the setting UNITY_PERSISTENT_DATA_PATH (default: ./persistent), created on demand.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? "persistent");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
        }
        /// <summary>
        /// The cache path is the same folder as the persistent one in this stub, unlike Unity,
        /// where they are separate folders.
        /// </summary>
        public static string temporaryCachePath => persistentDataPath;
        // Reachable unless the setting UNITY_OFFLINE is 1.
        public static NetworkReachability internetReachability =>
            Environment.GetEnvironmentVariable("UNITY_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Always Android in this stub, whatever the host actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static string version => "1.0";
        public static string identifier => "com.game.bugs";
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
        public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.QuitRequested = true; }
    }

    public static class Screen
    {
        // A fixed size from the setting UNITY_SCREEN ("WIDTHxHEIGHT", default 1080x1920).
        static readonly int[] size = Parse(Environment.GetEnvironmentVariable("UNITY_SCREEN") ?? "1080x1920");
        static int[] Parse(string s) { var p = s.Split('x'); return new[] { int.Parse(p[0]), int.Parse(p[1]) }; }
        public static int width => size[0];
        public static int height => size[1];
        public static float dpi => 320f;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; } = true;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow }

    // What the host feeds: keys pressed for one frame, a finger on the screen (also the mouse's left button).
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static Touch? finger;
        static bool mouseDown, mouseUp, mouseHeld;
        public static bool multiTouchEnabled { get; set; }

        public static void PressKey(KeyCode key) { down.Add(key); held.Add(key); }
        public static void Touch(Vector2 position, TouchPhase phase)
        {
            var last = finger?.position ?? position;
            finger = new Touch { fingerId = 0, position = position, deltaPosition = position - last, phase = phase, tapCount = 1 };
            mousePosition = position;
            if (phase == TouchPhase.Began) { mouseDown = true; mouseHeld = true; }
            if (phase == TouchPhase.Ended) { mouseUp = true; mouseHeld = false; }
        }
        internal static void EndFrame()
        {
            down.Clear();
            // Held keys are cleared along with the pressed ones, so GetKey is true only in the
            // frame a key was pressed, unlike Unity, where it stays true until release.
            held.Clear();
            mouseDown = mouseUp = false;
            if (finger is Touch t)
                finger = t.phase == TouchPhase.Ended ? (Touch?)null : new Touch { fingerId = 0, position = t.position, phase = TouchPhase.Stationary, tapCount = 1 };
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// Always false in this stub, unlike Unity, which reports the frame a key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches => finger is Touch t ? new[] { t } : new Touch[0];
        public static int touchCount => finger.HasValue ? 1 : 0;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Axes always read zero in this stub, unlike Unity, which maps them from the input
        /// settings.
        /// </summary>
        public static float GetAxis(string axis) => 0f;
        public static float GetAxisRaw(string axis) => 0f;
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { public readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { public readonly float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> p) { this.p = p; } public override bool keepWaiting => !p(); }
    public class WaitWhile : CustomYieldInstruction { readonly Func<bool> p; public WaitWhile(Func<bool> p) { this.p = p; } public override bool keepWaiting => p(); }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped, done;
        float resumeAt = -1f;
        bool realtime;
        object waitFor;

        internal bool Holds(IEnumerator e) => stack.Contains(e);

        bool Waiting()
        {
            if (resumeAt >= 0) { if ((realtime ? Time.unscaledTime : Time.time) < resumeAt - 1e-4f) return true; resumeAt = -1f; }
            switch (waitFor)
            {
                case Coroutine c when !c.done && !c.stopped: return true;
                case AsyncOperation op when !op.isDone: return true;
                case CustomYieldInstruction y when y.keepWaiting: return true;
            }
            waitFor = null;
            return false;
        }

        // Runs the routine until its next yield, as Unity resumes it once a frame.
        internal void Step()
        {
            if (Waiting()) return;
            while (stack.Count > 0 && !stopped)
            {
                if (owner == null || !owner.gameObject.activeInHierarchy) { stopped = true; return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); stopped = true; return; }
                if (!more) { stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: resumeAt = Time.time + w.seconds; realtime = false; return;
                    case WaitForSecondsRealtime w: resumeAt = Time.unscaledTime + w.seconds; realtime = true; return;
                    case CustomYieldInstruction y: waitFor = y; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    case null: return;
                    default: waitFor = top.Current; return;
                }
            }
            if (stack.Count == 0) done = true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; private set; }
        public float progress => isDone ? 1f : 0.9f;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Done() { isDone = true; completed?.Invoke(this); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { public MultilineAttribute() { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string name) { } }
    [AttributeUsage(AttributeTargets.Method)] public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static string activeName;
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, null);
        /// <summary>
        /// The mode is ignored in this stub, so an additive load is requested like any other,
        /// unlike Unity, where Additive keeps the scenes already open.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(sceneName);
        public static void LoadScene(int index) => LoadScene(Engine.BuildScenes[index]);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.RequestLoad(sceneName, op);
            return op;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(Engine.BuildScenes[index]);
        public static Scene GetActiveScene() => new Scene { name = activeName };
    }
}
