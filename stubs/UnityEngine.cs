// Stand-in for the Unity engine (namespace UnityEngine), not the real one: only the members that the
// scripts in src/ and the example host call, with the engine behaviour that the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Unity's Object reads as false when it is missing.
        public static implicit operator bool(Object o)
        {
            // Only a null reference reads as false here, whereas Unity's operator also gives false
            // for an object that has been destroyed.
            return !ReferenceEquals(o, null);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here, whereas Unity's SetActive also calls OnEnable or
            // OnDisable on the object's scripts.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Transform : Component
    {
        private Vector3 localPosition;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            // This setter neither removes the child from the old parent's list nor accepts null,
            // which throws here; Unity's parent setter moves the child and takes null to detach
            // it.
            set
            {
                parentTransform = value;
                value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get
            {
                // World position here is the plain sum of local offsets, whereas Unity's also
                // applies each parent's rotation and scale.
                Vector3 p = parent == null ? new Vector3() : parent.position;
                return new Vector3(p.x + localPosition.x, p.y + localPosition.y, p.z + localPosition.z);
            }
        }

        public void Translate(Vector3 translation)
        {
            localPosition = new Vector3(localPosition.x + translation.x, localPosition.y + translation.y, localPosition.z + translation.z);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(new PlayerLoop.Coroutine { routine = routine });
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right
        {
            get { return new Vector3(1, 0, 0); }
        }

        public static Vector3 left
        {
            get { return new Vector3(-1, 0, 0); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 operator *(Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // The int overload leaves max out.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // Host side: the key goes down for the next frame only.
        public static void SetKeyDown(KeyCode key)
        {
            down.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
        }
    }

    public static class Application
    {
        // Host side: the host's loop ends once this is set.
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    // Host side: the engine's frame, run by the host. It holds the active scene's objects and coroutines.
    public static class PlayerLoop
    {
        public const int FramesPerSecond = 60;
        public static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        // Scaled time in frames: a sum of time scales, so whole seconds stay exact.
        private static double scaledFrames;

        internal class Coroutine
        {
            public IEnumerator routine;
            public double resumeAt;
        }

        // A scene loaded in the last frame is built first, then started before its first Update.
        public static void RunFrame()
        {
            SceneManagement.SceneManager.LoadPending();
            // deltaTime is fixed at timeScale over 60, whereas Unity measures each frame's real
            // time.
            Time.deltaTime = Time.timeScale / FramesPerSecond;
            StartPending();
            foreach (var behaviour in ActiveBehaviours())
            {
                Call(behaviour, "Update");
            }
            foreach (var coroutine in coroutines.ToArray())
            {
                if (coroutines.Contains(coroutine) && scaledFrames >= coroutine.resumeAt)
                {
                    Resume(coroutine);
                }
            }
            scaledFrames += Time.timeScale;
            Input.EndFrame();
        }

        // The old scene's objects and coroutines go, and the new scene is built.
        internal static void Replace(Action build)
        {
            objects.Clear();
            coroutines.Clear();
            build();
        }

        internal static void Resume(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            if (coroutine.routine.MoveNext())
            {
                // Each yielded value is cast to WaitForSeconds, so a null yield, which in Unity
                // waits one frame, throws here.
                coroutine.resumeAt = scaledFrames + ((WaitForSeconds)coroutine.routine.Current).seconds * FramesPerSecond;
                coroutines.Add(coroutine);
            }
        }

        private static void StartPending()
        {
            foreach (var behaviour in ActiveBehaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        private static MonoBehaviour[] ActiveBehaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        // Unity finds Start and Update by name, private ones included.
        private static void Call(MonoBehaviour behaviour, string method)
        {
            var found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (found != null)
            {
                found.Invoke(behaviour, null);
            }
        }
    }
}
