// Stand-in for the Unity engine: not the engine, only the plain state and calls that the game's
// scripts use, so that a host program (example/) can build the scene, run the frames and deliver input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public Transform transform = new Transform();
        public bool activeSelf = true;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name, private ones included, on every script here, as the engine does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                // Unlike Unity, which by default logs an error when no script has the method, this
                // stub does nothing in that case.
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Transform { public Vector3 position; }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    /// <summary>A body of mass 1. The host moves it by its velocity every frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// The velocity changes at once inside the call, unlike Unity, where the force takes effect
        /// at the next physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force * Time.deltaTime; }
    }

    public class Collider2D : Component { }

    public class Collision2D { public GameObject gameObject; }

    public class Sprite { public string name; }

    public class SpriteRenderer : Component { public Sprite sprite; }

    public class AudioSource : Component
    {
        /// <summary>The names of the objects whose sound was played, for the host to show.</summary>
        public static List<string> played = new List<string>();
        public bool isPlaying;
        public void Play() { isPlaying = true; played.Add(gameObject.name); }
        public void Stop() { isPlaying = false; }
    }

    public static class Time
    {
        public static float timeScale = 1f, fixedDeltaTime = 0.02f;
        /// <summary>
        /// This is always 0.02 times timeScale here, unlike Unity, where it is the measured time of
        /// the last frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the program ends, unlike Unity, which saves
        /// them between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
    }

    public static class Screen { public static int width = 800; }

    public static class Application
    {
        public static int loadedLevel;
        /// <summary>Set by the host: builds the scene of that index anew and starts it.</summary>
        public static Action<int> load;
        /// <summary>
        /// The new scene is built at once inside this call, unlike Unity, which switches scenes
        /// later in the frame.
        /// </summary>
        public static void LoadLevel(int index) { loadedLevel = index; load(index); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Image : Component { public Sprite overrideSprite; }

    public class Button : Component { public Image image => GetComponent<Image>(); }
}
