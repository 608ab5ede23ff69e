// Stand-in for the Unity engine (UnityEngine): only the members that the game, the start and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static void Destroy(Object obj)
        {
            // Unity delays actual destruction until the end of the frame; here the object and its
            // components count as destroyed at once.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.components) component.destroyed = true;
            }
        }

        // No scene unloads objects here, so there is nothing to keep.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while in Unity only UI objects have one and
            // the others have a plain Transform.
            transform = AddComponent<RectTransform>();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; unlike Unity, no OnEnable or OnDisable is sent.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            component.Receive("Awake", null);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components)
            {
                received |= component.Receive(methodName, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal bool Receive(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        // Runs the routine through to its end; a yielded wait does not wait.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }

        // There is no clock: the method is called at once.
        public void Invoke(string methodName, float time)
        {
            Receive(methodName, null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class AsyncOperation
    {
        private readonly string sceneName;
        private bool allow;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
        }

        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0.9f; } }

        public bool allowSceneActivation
        {
            get { return allow; }
            set
            {
                allow = value;
                // In Unity, activation happens on a later frame; here, setting true loads the
                // scene at once and marks the operation done.
                if (allow && !isDone)
                {
                    SceneManagement.SceneManager.LoadScene(sceneName);
                    isDone = true;
                }
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("Playing " + clip.name);
        }
    }

    // The device's screen and the app's folders: the start and the tests set them.
    public static class Screen
    {
        /// <summary>
        /// In Unity these and Application's paths are read-only properties; here they are plain
        /// fields that anyone can set.
        /// </summary>
        public static int width, height;
    }

    public static class Application
    {
        public static string dataPath, persistentDataPath;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }
}
