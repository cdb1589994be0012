// Stand-in for the Unity engine's types (UnityEngine), not the engine: only the members that the
// scripts and the start call, behaving as Unity does where the scripts depend on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        readonly List<GameObject> children = new List<GameObject>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            parent?.children.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // Its own components first, then its children's, depth first.
        public T[] GetComponentsInChildren<T>()
        {
            // Unlike Unity, whose parameterless GetComponentsInChildren skips inactive
            // GameObjects, this stub also returns components of inactive children.
            return components.OfType<T>().Concat(children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> running = new List<(MonoBehaviour, IEnumerator)>();

        // Runs the routine up to its first yield; the frames resume it from then on.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                running.Add((this, routine));
            }
        }

        public void StopAllCoroutines() { running.RemoveAll(r => r.owner == this); }

        /// <summary>
        /// The host's frame: resumes each routine that was running when the frame began and is not
        /// waiting on an unmet WaitUntil. keyDown is held down for this frame only.
        /// </summary>
        public static void RunFrame(KeyCode? keyDown = null)
        {
            Input.keyDown = keyDown;
            foreach (var r in running.ToArray())
            {
                // Only WaitUntil is honoured. Any other yielded value, such as a WaitForSeconds
                // that Unity would wait on, resumes on the very next frame here.
                if (!running.Contains(r) || r.routine.Current is WaitUntil wait && !wait.predicate())
                {
                    continue;
                }
                if (!r.routine.MoveNext())
                {
                    running.Remove(r);
                }
            }
            Input.keyDown = null;
        }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public enum KeyCode { Return }

    public static class Input
    {
        internal static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
    }

    /// <summary>
    /// As a record, this Color prints as "Color { r = …, g = …, b = …, a = … }", unlike Unity's
    /// "RGBA(…)" format.
    /// </summary>
    public record struct Color(float r, float g, float b, float a)
    {
        public static Color black => new Color(0, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Schulapp");

        /// <summary>
        /// Unlike Unity, which opens the URL, this stub only prints it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
