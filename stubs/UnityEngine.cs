// Stand-in for the Unity engine: only what src/ and example/ call. It renders nothing and simulates no physics.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public enum KeyCode { None, Escape }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static float Distance(Vector3 a, Vector3 b) => System.Numerics.Vector3.Distance(new(a.x, a.y, a.z), new(b.x, b.y, b.z));
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion { public float x, y, z, w; }
    public class Transform { public Vector3 position; public Quaternion rotation; }
    public static class Time { public static float deltaTime; }

    public static class Mathf { public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f); }

    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static KeyCode keyDown;
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting and returns; Unity's player also ends the process.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class GameObject
    {
        List<Component> components = new();
        public Transform transform = new();
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);
        /// <summary>
        /// A name that no component has is skipped silently; Unity by default logs an error when
        /// nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components)
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }
    public class Rigidbody : Component { public Vector3 centerOfMass; }
    public class WheelCollider : Component { public float motorTorque, steerAngle; }
    public class Collision { public GameObject gameObject; }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static Dictionary<string, Action> loaders = new();
        static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
            // Runs the registered builder at once, where Unity finishes the load next frame; an
            // unregistered name throws KeyNotFoundException.
            loaders[sceneName]();
        }
    }
}
