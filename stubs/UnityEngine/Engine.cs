// Stand-in for Unity's player loop, Time, Input, KeyCode and SceneManager. `Engine` is not Unity API: it is what the
// host (or a test) calls to run frames, press keys, change scenes and answer the controls an IMGUI pass drew.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One control an IMGUI pass drew. Value is a slider's value, a toggle's 1/0 or a grid's selection.</summary>
        public sealed class Control
        {
            public string Kind, Text = "";
            public Rect? Rect;
            public float Value, Min, Max;
            public string[] Options;

            public override string ToString()
            {
                var s = $"{Kind} \"{Text}\"" + (Rect is Rect r ? " " + r : "");
                return Kind switch
                {
                    "Slider" => s + $" {Value:0.###} [{Min:0.###}..{Max:0.###}]",
                    "Toggle" => s + (Value != 0f ? " [x]" : " [ ]"),
                    "Grid" => s + " " + string.Join(" | ", Options.Select((o, i) => i == (int)Value ? "*" + o + "*" : o)),
                    _ => s
                };
            }
        }

        /// <summary>The controls of the last IMGUI pass, numbered from 0 in drawing order.</summary>
        public static List<Control> Controls { get; private set; } = new List<Control>();
        static List<Control> _pass = new List<Control>();
        static readonly Dictionary<int, float> Answers = new Dictionary<int, float>();
        static readonly Queue<Event> Events = new Queue<Event>();
        static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        static Vector2 _mouse;

        /// <summary>Advances Time, then runs Update, LateUpdate and one OnGUI pass on every enabled
        /// MonoBehaviour of an active GameObject.</summary>
        public static void Frame(float deltaSeconds)
        {
            Time.unscaledDeltaTime = deltaSeconds;
            Time.deltaTime = deltaSeconds * Time.timeScale;
            Time.unscaledTime += deltaSeconds;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Input.Down.Clear(); Input.Down.UnionWith(Pressed); Pressed.Clear();

            Send(b => b.SendMessage("Update"));
            Send(b => b.SendMessage("LateUpdate"));
            Event.current = Events.Count > 0 ? Events.Dequeue() : new Event { type = EventType.Repaint, mousePosition = _mouse };
            _pass = new List<Control>();
            Send(b => { GUI.changed = false; b.SendMessage("OnGUI"); });
            Controls = _pass;
            Answers.Clear();
            Input.Down.Clear();
        }

        static void Send(Action<MonoBehaviour> call)
        {
            foreach (var b in Object.Live.OfType<MonoBehaviour>().ToArray())
            {
                if (b.Destroyed || !b.isActiveAndEnabled) continue;
                try { call(b); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(b.GetType().Name + ": " + e.InnerException); }
            }
        }

        /// <summary>Input.GetKeyDown(key) is true during the next Frame only.</summary>
        public static void PressKey(KeyCode key) => Pressed.Add(key);

        /// <summary>Makes the named scene the active one: every GameObject not kept by DontDestroyOnLoad is destroyed.</summary>
        public static void LoadScene(string name)
        {
            SceneManagement.SceneManager.Active = name;
            foreach (var go in Object.Live.OfType<GameObject>().ToArray())
                if (!go.Destroyed && !go.transform.root.gameObject.KeepOnLoad) Object.Destroy(go);
        }

        /// <summary>For tests: destroys every object and puts every engine static back to its default.</summary>
        public static void Reset()
        {
            foreach (var o in Object.Live.ToArray()) Object.Destroy(o);
            Time.Reset(); Screen.Reset(); Cursor.Reset(); Application.Reset(); QualitySettings.Reset(); RenderSettings.Reset(); GUI.Reset();
            Rendering.GraphicsSettings.renderPipelineAsset = null;
            SceneManagement.SceneManager.Active = "Level";
            Controls = new List<Control>(); _pass = new List<Control>();
            Answers.Clear(); Events.Clear(); Pressed.Clear(); Input.Down.Clear();
            _mouse = Vector2.zero;
            Event.current = new Event { type = EventType.Repaint };
        }

        /// <summary>In the next pass control n answers: a button returns true once, a toggle flips.</summary>
        public static void Click(int n) => Answers[n] = 1f;
        /// <summary>In the next pass slider n returns the value, kept inside its range.</summary>
        public static void Slide(int n, float value) => Answers[n] = value;
        /// <summary>In the next pass selection grid n returns the index.</summary>
        public static void Pick(int n, int index) => Answers[n] = index;

        /// <summary>Queues MouseDown, MouseUp or MouseDrag (left button) at pos; each pass takes one queued event.</summary>
        public static void Mouse(EventType type, Vector2 pos)
        {
            Events.Enqueue(new Event { type = type, mousePosition = pos, delta = pos - _mouse });
            _mouse = pos;
        }

        /// <summary>Queues a ScrollWheel event at pos with delta.y = dy.</summary>
        public static void Wheel(Vector2 pos, float dy)
        {
            Events.Enqueue(new Event { type = EventType.ScrollWheel, mousePosition = pos, delta = new Vector2(0f, dy) });
            _mouse = pos;
        }

        /// <summary>Adds a control to the pass being drawn; true with the host's answer when one was queued for it.</summary>
        internal static bool Record(Control c, out float answer)
        {
            _pass.Add(c);
            if (!GUI.enabled || !Answers.Remove(_pass.Count - 1, out answer)) { answer = 0f; return false; }
            GUI.changed = true;
            return true;
        }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, unscaledTime, timeScale;
        public static int frameCount;
        static Time() => Reset();
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0f; timeScale = 1f; frameCount = 0; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Pause, Escape, Space, Delete, Insert, Home, End, PageUp, PageDown,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15, BackQuote, Mouse0, Mouse1, Mouse2
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string Active = "Level";
        public static Scene GetActiveScene() => new Scene { name = Active };
    }
}
