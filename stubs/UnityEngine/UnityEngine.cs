// A plain stand-in for the Unity engine, not the engine: only the types and members that the game's
// scripts and the example program call. It does the work those members promise, so the scripts run
// outside Unity: components and messages, scenes, PlayerPrefs kept for the process, assets read from
// the Resources folder beside the program, and a GUI that writes what it draws to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// False for null and for destroyed objects, as the engine's scripts expect.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => original.Clone();

        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (Component component in go.components)
                    component.destroyed = true;
                SceneManager.GetActiveScene().objects.Remove(go);
            }
        }

        internal virtual Object Clone() => (Object)MemberwiseClone();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 eulerAngles { get; set; }

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public class RectTransform : Transform { }
    public class MeshFilter : Component { }
    public class CanvasRenderer : Component { }

    public class Renderer : Component
    {
        Material instance;

        public Material sharedMaterial { get; set; }

        /// <summary>
        /// As in the engine, the first read after a material is set gives this renderer its own copy.
        /// </summary>
        public Material material
        {
            get
            {
                if (sharedMaterial && sharedMaterial != instance)
                    sharedMaterial = instance = (Material)sharedMaterial.Clone();
                return sharedMaterial;
            }
            set => sharedMaterial = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A new object of the active scene, with its Transform.
        /// </summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene)
                SceneManager.GetActiveScene().objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        public static GameObject Find(string name) => SceneManager.GetActiveScene().objects.FirstOrDefault(go => go.name == name);

        /// <summary>
        /// Calls the method of that name with no arguments, public or not, on every component of this
        /// object; one that returns an IEnumerator is run through as a coroutine.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method != null && method.Invoke(component, null) is IEnumerator coroutine)
                    while (coroutine.MoveNext()) { }
            }
        }

        internal override Object Clone()
        {
            GameObject copy = new GameObject(name + "(Clone)");
            foreach (Component component in components.Skip(1))
            {
                Component componentCopy = (Component)component.Clone();
                componentCopy.gameObject = copy;
                copy.components.Add(componentCopy);
            }
            return copy;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Font : Object { }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, WeakReference<Object>> loaded = new Dictionary<string, WeakReference<Object>>();

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>
        /// The asset at that path, without extension, under Resources/ beside the program, typed by
        /// the file's extension; null when there is none or its type does not fit. While an asset is
        /// in use, each load of its path gives the same instance.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.GetDirectoryName(Path.Combine(AppContext.BaseDirectory, "Resources", path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            Type type = file == null ? null : AssetType(Path.GetExtension(file).ToLowerInvariant(), systemTypeInstance);
            if (type == null || !systemTypeInstance.IsAssignableFrom(type))
                return null;

            string id = path + ":" + type.Name;
            if (loaded.TryGetValue(id, out WeakReference<Object> reference) && reference.TryGetTarget(out Object asset))
                return asset;
            asset = type == typeof(GameObject) ? new GameObject(path, false) : (Object)Activator.CreateInstance(type);
            asset.name = path;
            if (asset is TextAsset textAsset)
                textAsset.text = File.ReadAllText(file);
            loaded[id] = new WeakReference<Object>(asset);
            return asset;
        }

        static Type AssetType(string extension, Type wanted)
        {
            switch (extension)
            {
                case ".xml": case ".txt": case ".json": case ".bytes": return typeof(TextAsset);
                case ".png": case ".jpg": case ".tga": return wanted == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D);
                case ".wav": case ".ogg": case ".mp3": return typeof(AudioClip);
                case ".mat": return typeof(Material);
                case ".prefab": return typeof(GameObject);
                case ".ttf": case ".otf": return typeof(Font);
                default: return null;
            }
        }

        /// <summary>
        /// Assets that nothing uses any more are collected; the next load makes them anew.
        /// </summary>
        public static void UnloadUnusedAssets() => GC.Collect();
    }

    /// <summary>
    /// Kept for the process, across scene loads.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static string GetString(string key) => prefs.TryGetValue(key, out object value) && value is string text ? text : "";
        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int number ? number : 0;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public enum SystemLanguage
    {
        Arabic, Chinese, Czech, Danish, Dutch, English, Finnish, French, German, Greek, Hungarian, Italian,
        Japanese, Korean, Norwegian, Polish, Portuguese, Russian, Spanish, Swedish, Turkish, Ukrainian, Unknown
    }

    public static class Application
    {
        /// <summary>
        /// The language of the current UI culture.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (!culture.IsNeutralCulture)
                    culture = culture.Parent;
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Time
    {
        /// <summary>
        /// The seconds of one frame that the host runs.
        /// </summary>
        public static float deltaTime { get; } = 0.02f;
    }

    public enum ScaleMode { StretchToFill }

    public enum EventType { Repaint }

    /// <summary>
    /// The GUI event being handled: the stand-in's GUI has one pass a frame, which draws.
    /// </summary>
    public sealed class Event
    {
        public static Event current { get; } = new Event();
        public EventType type => EventType.Repaint;
    }

    public static class GUI
    {
        /// <summary>
        /// Set by the host: the label of the button clicked in this GUI pass.
        /// </summary>
        public static string clickedButton;

        public static void Label(Rect position, string text) => Console.WriteLine("GUI label: " + text);

        public static bool Button(Rect position, string text)
        {
            Console.WriteLine("GUI button: " + text);
            return text == clickedButton;
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) =>
            Console.WriteLine("GUI texture: " + (image ? image.name : "none"));
    }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound played: " + (clip ? clip.name : "none"));
    }

    public sealed class WaitForEndOfFrame { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Component
    {
        public string text { get; set; }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    public class Button : Component
    {
        /// <summary>
        /// The Image on the button's object, which shows its sprite.
        /// </summary>
        public Image image => GetComponent<Image>();
        public SpriteState spriteState { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        internal readonly List<GameObject> objects = new List<GameObject>();

        internal Scene(string name) { this.name = name; }

        public string name { get; }

        public GameObject[] GetRootGameObjects() => objects.ToArray();
    }

    public static class SceneManager
    {
        static Scene active = new Scene("");

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys the objects of the active scene and makes a new, empty scene of that name active;
        /// the host then builds its objects.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in active.GetRootGameObjects())
                Object.Destroy(go);
            active = new Scene(sceneName);
        }
    }
}
