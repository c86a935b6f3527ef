// Stand-in for the Unity engine's renderer, sound, camera and device parts: plain data holders, as for a renderer or
// a device (SpriteRenderer, ParticleSystem, Animator, AudioSource, Camera, CanvasGroup, TextMesh, QualitySettings,
// SystemInfo, Handheld; the speaker prints one line for each sound it is asked to play or stop), and the art that the project doesn't hold (Sprite, Texture, AudioClip, Material, Font,
// Resources.Load, SpriteAtlas.GetSprite), each a blank placeholder with the name asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        /// <summary>
        /// Every sprite has a unit box at the origin as its bounds, and rect defaults to 100 by
        /// 100. Unity derives both from the sprite's image.
        /// </summary>
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
        public Bounds bounds => new Bounds(Vector3.zero, Vector3.one);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Only checks that some bytes were given. Nothing is decoded and width and height stay as
        /// they were, whereas Unity decodes PNG or JPG and resizes the texture.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public void Apply() { }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a shader, whereas Unity returns null for a shader it can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source?.name ?? ""; }
        public Material(Shader shader) { name = shader?.name ?? ""; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public Shader shader { get; set; }
    }

    public class Font : Object { }
    public class TextAsset : Object { public string text { get; set; } = ""; }

    public struct Bounds
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Here this only means enabled and active. In Unity it means some camera draws the
        /// renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public Material material { get; set; } = new Material();
        public Material sharedMaterial { get => material; set => material = value; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public float characterSize { get; set; } = 1f;
        public Font font { get; set; }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }
        public static void ForceUpdateCanvases() { }
    }

    // A camera looks at a world of orthographicSize above and below its position; it draws nothing.
    public class Camera : Behaviour
    {
        static Camera mainCamera;
        public static Camera main
        {
            get
            {
                if (mainCamera == null)
                    foreach (var c in Engine.FindObjects(typeof(Camera), false)) { mainCamera = (Camera)c; break; }
                return mainCamera;
            }
        }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public Color backgroundColor { get; set; }
        public float aspect => (float)Screen.width / Screen.height;
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var d = p - transform.position;
            // Always works as an unrotated orthographic camera, whatever orthographic holds. For
            // example, with size 5 and aspect 2, a point 10 units right of the camera gets x = 0.5
            // + 10 / 20 = 1.
            return new Vector3(0.5f + d.x / (2 * orthographicSize * aspect), 0.5f + d.y / (2 * orthographicSize), d.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) =>
            transform.position + new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause, because no clip ever ends here. In Unity it
        /// turns false when a clip that doesn't loop finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; Say("Play", clip); }
        public void Stop() { isPlaying = false; Say("Stop", clip); }
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip c) => Say("PlayOneShot", c);
        public void PlayOneShot(AudioClip c, float volumeScale) => Say("PlayOneShot", c);
        void Say(string what, AudioClip c) => Debug.Log("Sound " + what + ": " + name + " " + (c != null ? c.name : "(no clip)"));
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; set; }
        public float normalizedTime { get; set; }
        public float length { get; set; }
        public bool IsName(string name) => false;
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>
        /// The Animator never changes state. State info is all zeros, IsName is always false and
        /// Play does nothing.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo();
        public void Play(string state) { }
        public void Play(int stateHash, int layer, float normalizedTime) { }
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemSimulationSpace { Local, World, Custom }
    public enum ParticleSystemShapeType { Sphere, Hemisphere, Cone, Box, Circle = 10, Edge = 12 }

    // A particle system draws nothing: it records whether it plays and keeps its modules as plain data.
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public MinMaxCurve(float constant) { this.constant = constant; constantMin = constantMax = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
        public class Modules
        {
            public float duration { get; set; } = 5f;
            public bool loop { get; set; } = true;
            public bool playOnAwake { get; set; } = true;
            public MinMaxCurve startSize { get; set; } = 1f;
            public MinMaxCurve startSpeed { get; set; } = 5f;
            public MinMaxCurve startLifetime { get; set; } = 5f;
            public MinMaxCurve startDelay { get; set; }
            public MinMaxGradient startColor { get; set; } = Color.white;
            public float simulationSpeed { get; set; } = 1f;
            public int maxParticles { get; set; } = 1000;
            public ParticleSystemSimulationSpace simulationSpace { get; set; }
            public bool enabled { get; set; } = true;
            public MinMaxCurve rateOverTime { get; set; } = 10f;
            public ParticleSystemShapeType shapeType { get; set; }
            public float radius { get; set; } = 1f;
            public float angle { get; set; } = 25f;
            public Sprite sprite { get; set; }
            public Texture texture { get; set; }
            readonly List<Sprite> sprites = new List<Sprite>();
            public int spriteCount => sprites.Count;
            public void AddSprite(Sprite sprite) => sprites.Add(sprite);
            public void RemoveSprite(int index) => sprites.RemoveAt(index);
        }
        readonly Modules modules = new Modules();
        /// <summary>
        /// All four modules are one shared object, so a setting such as enabled on one shows on
        /// each. Unity keeps the modules apart.
        /// </summary>
        public Modules main => modules;
        public Modules shape => modules;
        public Modules emission => modules;
        public Modules textureSheetAnimation => modules;
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public bool isPaused { get; private set; }
        public int particleCount => 0;
        public float time { get; set; }
        public float startSize { get => modules.startSize.constant; set => modules.startSize = value; }
        public Color startColor { get => modules.startColor.color; set => modules.startColor = value; }
        public bool loop { get => modules.loop; set => modules.loop = value; }
        public float duration => modules.duration;
        public void Play() => Play(true);
        public void Play(bool withChildren) { isPlaying = true; isPaused = false; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => isPlaying = false;
        public void Stop(bool withChildren, ParticleSystemStopBehavior behavior) => isPlaying = false;
        public void Pause() { isPaused = true; isPlaying = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) => Simulate(t, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);
        public void Simulate(float t, bool withChildren, bool restart) { time = restart ? t : time + t; isPlaying = false; isPaused = true; }
        public bool IsAlive() => isPlaying;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static string[] names => new[] { "Low", "Medium", "High" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int vSyncCount { get; set; }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize => 4096;
        public static int processorCount => Environment.ProcessorCount;
        public static string deviceUniqueIdentifier => "device-0";
        public static string deviceModel => "host";
        public static string operatingSystem => "Linux";
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    public static class Resources
    {
        /// <summary>
        /// Never returns null: any path gives a blank object named after it. Unity returns null
        /// when nothing is at the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
        public static Object Load(string path) => new Object { name = path };
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public int spriteCount { get; set; }
        /// <summary>
        /// Any name gives a new blank sprite, whereas Unity returns null for a name the atlas
        /// lacks.
        /// </summary>
        public Sprite GetSprite(string name) => new Sprite { name = name };
        public int GetSprites(Sprite[] sprites)
        {
            for (int i = 0; i < sprites.Length; i++) sprites[i] = new Sprite { name = i.ToString() };
            return sprites.Length;
        }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition) { if (!condition) throw new AssertionException("Assertion failed"); }
        public static void IsTrue(bool condition, string message) { if (!condition) throw new AssertionException(message); }
        public static void IsNotNull(object value) { if (value == null) throw new AssertionException("Value was null"); }
        public static void IsNotNull(object value, string message) { if (value == null) throw new AssertionException(message); }
    }
    public class AssertionException : Exception { public AssertionException(string message) : base(message) { } }
}
