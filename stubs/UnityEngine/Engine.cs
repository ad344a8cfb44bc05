// Stand-in of Unity's player loop, time, input, screen and scenes; the host calls Engine.Frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Object> doomed = new();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new();

        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake waits for the next Frame here, even for Instantiate copies, unlike Unity,
            // which calls it as soon as an active object is created or instantiated.
            foreach (Component c in Live().Where(c => !c.awoken && c.gameObject.activeInHierarchy)) {
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (Component c in Live().Where(c => !c.started && Running(c))) {
                c.started = true;
                Send(c, "Start");
            }
            // FixedUpdate and the physics step run once per frame with the frame's deltaTime here,
            // unlike Unity, which runs them at its fixed timestep, zero or more times per frame.
            if (Time.deltaTime > 0) {
                SendToRunning("FixedUpdate");
                Physics2D.Step();
            }
            SendToRunning("Update");
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList()) {
                invokes.Remove(due);
                if (due.target) Send(due.target, due.method);
            }

            foreach (Object o in doomed.ToList()) Remove(o);
            doomed.Clear();
            if (SceneManager.pending != null) {
                foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Remove(g);
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = null;
                SceneManager.builder?.Invoke(SceneManager.active);
            }
            Input.keysDown.Clear();
            Input.mouseDown = false;
        }

        // A fresh engine for the next run.
        public static void Reset() {
            foreach (GameObject g in objects.ToList()) Remove(g);
            invokes.Clear();
            doomed.Clear();
            SceneManager.active = "";
            SceneManager.pending = null;
            Time.time = 0;
            Time.timeScale = 1;
        }

        static Component[] Live() => objects.ToList().SelectMany(g => g.components.ToList()).ToArray();

        static bool Running(Component c) => c.gameObject.activeInHierarchy && (c as MonoBehaviour)?.enabled != false;

        static void SendToRunning(string message) {
            foreach (Component c in Live().Where(c => c.started && Running(c))) Send(c, message);
        }

        // Calls the script's method of that name, private or public, if it has one.
        internal static void Send(Component c, string message, params object[] args) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);

        static void Remove(Object o) {
            if (o is GameObject g) {
                foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
                g.transform.parent = null;
                objects.Remove(g);
                foreach (Component c in g.components) c.destroyed = true;
            } else if (o is Component c) {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }
    }

    public static class Time {
        public static float deltaTime, time, timeScale = 1;
    }

    // What the host pressed for this frame.
    public static class Input {
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> keysDown = new();
        public static bool mouseDown;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class Screen {
        /// <summary>
        /// A fixed size in this stub; Unity reports the real window's size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    // There is no screen to draw on.
    public static class Debug {
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        // The host's: makes the objects of the scene of that name once it is loaded.
        public static System.Action<string> builder;
        internal static string active = "", pending;

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
