// Stand-in for the Unity engine, not the engine: the frame loop, time, input, saved preferences,
// scenes and the log, written from what the game's scripts in src/ and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the frame loop: one call of Step is one frame of 1/60 s.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static int Frame { get; private set; }
        public static bool Quitting { get; internal set; }
        internal static float RealTime { get; private set; }

        /// <summary>
        /// Destroys every object and forgets time, input, preferences and the quit request.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in GameObject.all.Where(g => g.transform.parent == null).ToList())
            {
                Object.Destroy(gameObject);
            }
            routines.Clear();
            Physics.Clear();
            SceneManager.pending = null;
            PlayerPrefs.DeleteAll();
            Input.Hold(new KeyCode[0]);
            Time.timeScale = 1;
            Time.time = 0;
            Quitting = false;
        }

        /// <summary>
        /// Runs one frame holding these keys: Awake then Start for new behaviours, triggers,
        /// Update, coroutines, animation events, OnGUI, then a pending scene load.
        /// </summary>
        public static void Step(params KeyCode[] keys)
        {
            Frame++;
            RealTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.Hold(keys);
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken && !b.started && b.enabled))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Physics.Triggers();
            Each("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (routine.Owner.destroyed || !routine.Owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.Frame < Frame && Time.time >= routine.WakeTime && !Advance(routine))
                {
                    routines.Remove(routine);
                }
            }
            foreach (Animator animator in Object.FindObjectsOfType<Animator>())
            {
                animator.Tick();
            }
            Each("OnGUI");
            SceneManager.LoadPending();
        }

        private static MonoBehaviour[] Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>();
        }

        private static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, message);
                }
            }
        }

        /// <summary>
        /// Calls a method by name, private or public, if the behaviour has it; an exception is
        /// logged and the game goes on, as in the engine.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string name, object value = null)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException exception)
            {
                Debug.Log(exception.InnerException.GetType().Name + " in " + type.Name + "." + name + ": " + exception.InnerException.Message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator enumerator)
        {
            Routine routine = new Routine { Owner = owner };
            routine.Stack.Push(enumerator);
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        /// <summary>
        /// Runs the coroutine to its next wait; a nested IEnumerator runs to its end first.
        /// Returns false once it has finished.
        /// </summary>
        private static bool Advance(Routine routine)
        {
            while (routine.Stack.Count > 0)
            {
                IEnumerator top = routine.Stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        routine.Stack.Pop();
                        continue;
                    }
                }
                catch (Exception exception)
                {
                    Debug.Log(exception.GetType().Name + " in a coroutine of " + routine.Owner.GetType().Name + ": " + exception.Message);
                    return false;
                }
                if (top.Current is IEnumerator nested)
                {
                    routine.Stack.Push(nested);
                    continue;
                }
                routine.Frame = Frame;
                routine.WakeTime = top.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                return true;
            }
            return false;
        }

        private class Routine
        {
            public MonoBehaviour Owner;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public int Frame;
            public float WakeTime;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        /// <summary>
        /// Scaled seconds since the start.
        /// </summary>
        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        None,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Space, Return, Escape, Backspace, Tab, Semicolon, Comma, Period, Slash, Quote, Minus, Equals,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
    }

    /// <summary>
    /// Keys held this frame; axes and buttons are mapped to keys by the host, as the engine's input
    /// settings do.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, (KeyCode negative, KeyCode positive)> axes = new Dictionary<string, (KeyCode, KeyCode)>();
        private static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>();
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static void SetAxis(string name, KeyCode negative, KeyCode positive)
        {
            axes[name] = (negative, positive);
        }

        public static void SetButton(string name, KeyCode key)
        {
            buttons[name] = key;
        }

        internal static void Hold(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            KeyCode pressed = held.FirstOrDefault(key => !before.Contains(key));
            Event.current = new Event { isKey = pressed != KeyCode.None, keyCode = pressed };
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// True on the first frame a key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }

        /// <summary>
        /// -1, 0 or 1 from the axis's two keys; an axis the host never set reads 0.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (!axes.TryGetValue(axisName, out (KeyCode negative, KeyCode positive) axis))
            {
                return 0;
            }
            return (GetKey(axis.positive) ? 1 : 0) - (GetKey(axis.negative) ? 1 : 0);
        }

        public static bool GetButton(string buttonName)
        {
            return buttons.TryGetValue(buttonName, out KeyCode key) && GetKey(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttons.TryGetValue(buttonName, out KeyCode key) && GetKeyDown(key);
        }
    }

    /// <summary>
    /// The frame's GUI event: a key event when a key went down this frame.
    /// </summary>
    public class Event
    {
        public static Event current { get; internal set; } = new Event();

        public bool isKey { get; internal set; }
        public KeyCode keyCode { get; internal set; }
    }

    /// <summary>
    /// Preferences kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out object value) && value is float number ? number : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Ends the run once the frame is over.
        /// </summary>
        public static void Quit()
        {
            Engine.Quitting = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// Loads scenes at the end of the frame; what a scene holds is the host's code, added by name.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string active = "";
        internal static string pending;

        public static event Action<Scene> sceneLoaded;

        public static void AddScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        public static void LoadSceneAsync(string sceneName)
        {
            pending = sceneName;
        }

        /// <summary>
        /// Destroys every root object not kept by DontDestroyOnLoad, then makes the scene's
        /// objects.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            string sceneName = pending;
            pending = null;
            foreach (GameObject gameObject in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
            {
                Object.Destroy(gameObject);
            }
            active = sceneName;
            scenes[sceneName]();
            sceneLoaded?.Invoke(GetActiveScene());
        }
    }
}
