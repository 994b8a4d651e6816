// Stand-in for the Unity engine, which no registry serves: not Unity, only the members the menu
// scripts call, plus the engine's frame loop (Engine) that a host drives. What it would draw or play
// is printed instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        private bool active = true;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        /// <summary>
        /// Returns only the object's own flag; there are no parents in this stub, unlike Unity,
        /// where an inactive parent also makes a child inactive in the hierarchy.
        /// </summary>
        public bool activeInHierarchy { get { return active; } }

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// Finds an active object by name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.active && o.name == name);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return null;
        }

        /// <summary>
        /// Awake is not sent here, only by Engine.Awake, unlike Unity, which calls Awake at once
        /// when adding a component to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Calls the method of that name after that many scaled seconds. Where none is written, an
        /// error is logged and the game goes on.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo method = Engine.Method(this, methodName);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.invokes.Add(new Engine.Delayed { owner = this, method = method, due = Time.time + time });
        }

        public void StartCoroutine(string methodName)
        {
            // A name with no method makes this throw NullReferenceException, unlike Unity, which
            // logs an error that the coroutine couldn't be started.
            Engine.Run(this, methodName, (IEnumerator)Engine.Method(this, methodName).Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, null, routine);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }
    }

    /// <summary>
    /// The engine's part, driven by the host: Awake once the scene is built, then frames of a fixed
    /// step, each running Start (first frame only), Update, due Invokes and coroutine steps.
    /// </summary>
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Delayed> invokes = new List<Delayed>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static bool started;

        internal class Delayed { public MonoBehaviour owner; public MethodInfo method; public float due; }
        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public int frame; public float until; }

        /// <summary>
        /// Drops the scene and sets the clock back, for a new scene in the same process.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
            started = false;
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            SceneManagement.SceneManager.loadedSceneIndex = -1;
        }

        public static void Awake()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) Send(behaviour, "Awake");
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += step * Time.timeScale;
            Input.NextFrame();
            if (!started)
            {
                started = true;
                // Start goes once to the behaviours present at the first frame, enabled or not,
                // and never to ones added later. Unity calls Start for each enabled, active
                // behaviour before its first Update, whenever it appears.
                foreach (MonoBehaviour behaviour in behaviours.ToArray()) Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "Update");
            }
            foreach (Delayed call in invokes.ToArray())
            {
                if (call.due > Time.time + 0.0001f) continue;
                invokes.Remove(call);
                Call(call.owner, call.method);
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.frame < Time.frameCount && routine.until <= Time.time + 0.0001f) Step(routine);
            }
        }

        /// <summary>
        /// Lets that many seconds of frames pass.
        /// </summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame();
        }

        internal static MethodInfo Method(MonoBehaviour owner, string name)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal static void Run(MonoBehaviour owner, string name, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, name = name, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = Method(behaviour, message);
            if (method != null) Call(behaviour, method);
        }

        private static void Call(MonoBehaviour owner, MethodInfo method)
        {
            try
            {
                method.Invoke(owner, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException, owner);
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield: 0 resumes next frame, WaitForSeconds after that many
        /// scaled seconds.
        /// </summary>
        private static void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    routines.Remove(routine);
                    return;
                }
            }
            catch (Exception e)
            {
                routines.Remove(routine);
                Debug.LogException(e, routine.owner);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = Time.frameCount;
            routine.until = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public float progress;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// The host's key press: GetKeyDown is true for it in the next frame only.
        /// </summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Screen
    {
        public static int sleepTimeout = -2;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Application
    {
        /// <summary>
        /// Set by the host, as the player settings would.
        /// </summary>
        public static string identifier = "";
        public static event Action quitting;

        public static void OpenURL(string url)
        {
            Debug.Log("Open URL: " + url);
        }

        /// <summary>
        /// Saves the prefs, as an app does when it ends, and tells the host.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Debug.Log("Application quit");
            if (quitting != null) quitting();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception, object context = null)
        {
            Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
        }
    }

    /// <summary>
    /// Kept in a plain text file, one "key=value" a line, that a person can read and edit.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        private static readonly Dictionary<string, string> prefs = Load();

        private static Dictionary<string, string> Load()
        {
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            if (!File.Exists(path)) return loaded;
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0) loaded[line.Substring(0, split)] = line.Substring(split + 1);
            }
            return loaded;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            return prefs.ContainsKey(key) && int.TryParse(prefs[key], out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value.ToString();
        }

        public static string GetString(string key)
        {
            return prefs.ContainsKey(key) ? prefs[key] : "";
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pref in prefs) lines.Add(pref.Key + "=" + pref.Value);
            File.WriteAllLines(path, lines);
        }
    }

    public class AnimationState
    {
        public float speed = 1, time, length;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();

        /// <summary>
        /// The host's clip of that name and length.
        /// </summary>
        public void AddClip(string name, float length)
        {
            clips[name] = new AnimationState { length = length };
        }

        /// <summary>
        /// A clip name that was never added throws KeyNotFoundException, unlike Unity, which
        /// returns null.
        /// </summary>
        public AnimationState this[string name] { get { return clips[name]; } }

        /// <summary>
        /// Nothing plays and the state's time never advances; only whether the clip exists is
        /// returned.
        /// </summary>
        public bool Play(string animation)
        {
            return clips.ContainsKey(animation);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        /// <summary>
        /// Stays true after Play until Stop, since no clip ever finishes in this stub.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + gameObject.name + (mute ? " plays, muted" : " plays"));
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("Sound: " + gameObject.name + " stops");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Not clamped to a min and max, unlike Unity's Slider.value, which is held between
        /// minValue and maxValue.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void FlushEvents()
        {
            Debug.Log("Analytics: events flushed");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Build index of the last scene loaded, -1 before any. No scene is rebuilt here.
        /// </summary>
        public static int loadedSceneIndex = -1;

        /// <summary>
        /// The load reaches 1 over four frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            Debug.Log("Loading scene " + sceneBuildIndex);
            Engine.Run(null, null, Load(operation, sceneBuildIndex));
            return operation;
        }

        private static IEnumerator Load(AsyncOperation operation, int sceneBuildIndex)
        {
            while (operation.progress < 1)
            {
                yield return 0;
                operation.progress += 0.25f;
            }
            loadedSceneIndex = sceneBuildIndex;
            Debug.Log("Scene " + sceneBuildIndex + " loaded");
        }
    }
}
