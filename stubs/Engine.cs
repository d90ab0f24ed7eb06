// Stand-in for the Unity engine's player loop, coroutines, scene loads, input and the static
// services the scripts call. The host (example/ or a test) fills Engine.Scenes and calls Frame.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The build's scene list: index i builds scene i
        public static List<System.Action> Scenes = new List<System.Action>();
        // Set by Application.Quit
        public static bool QuitRequested;

        internal static List<GameObject> s_objects = new List<GameObject>();
        internal static List<Object> s_destroyQueue = new List<Object>();
        internal static List<Coroutine> s_routines = new List<Coroutine>();
        internal static int s_sceneToLoad = -1;
        internal static int s_frame;
        internal static double s_time;

        static Dictionary<(System.Type, string), MethodInfo> s_messages = new Dictionary<(System.Type, string), MethodInfo>();

        // Destroys every object not kept and builds the scene at once
        public static void LoadScene(int _index)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && go.transform.parent == null && !go.m_kept)
                {
                    DestroyNow(go);
                }
            }
            Scenes[_index]();
        }

        // Runs one frame
        public static void Frame()
        {
            s_frame++;
            s_time += Time.deltaTime;
            GL.Drawings.Clear();

            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                {
                    // Rigidbodies only move by their velocity here, with no gravity, drag or
                    // collisions, unlike Unity's physics.
                    if (c is Rigidbody body) go.transform.position += body.velocity * Time.deltaTime;
                    if (c is MonoBehaviour b) behaviours.Add(b);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.m_started && Runs(b))
                {
                    b.m_started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_started && Runs(b)) Send(b, "Update");
            }
            foreach (Coroutine routine in s_routines.ToArray())
            {
                routine.Step();
            }
            s_routines.RemoveAll(_r => _r.m_done);
            foreach (Camera camera in Object.FindObjectsOfType<Camera>())
            {
                if (!camera.enabled) continue;
                foreach (Component c in camera.gameObject.m_components.ToArray())
                {
                    if (c is MonoBehaviour b && Runs(b)) Send(b, "OnPostRender");
                }
            }

            foreach (Object obj in s_destroyQueue.ToArray())
            {
                DestroyNow(obj);
            }
            s_destroyQueue.Clear();
            Input.EndFrame();
            if (s_sceneToLoad >= 0)
            {
                int index = s_sceneToLoad;
                s_sceneToLoad = -1;
                LoadScene(index);
            }
        }

        static bool Runs(MonoBehaviour _b)
        {
            return !_b.m_destroyed && _b.enabled && _b.gameObject.activeInHierarchy;
        }

        // Calls a message such as Update, private or inherited, where the script has one
        static void Send(MonoBehaviour _b, string _message)
        {
            var key = (_b.GetType(), _message);
            if (!s_messages.TryGetValue(key, out MethodInfo method))
            {
                for (System.Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                }
                s_messages[key] = method;
            }
            method?.Invoke(_b, null);
        }

        static void DestroyNow(Object _obj)
        {
            if (_obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.m_parent?.m_children.Remove(go.transform);
                s_objects.Remove(go);
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                }
            }
            else if (_obj is Component component)
            {
                component.gameObject.m_components.Remove(component);
            }
            _obj.m_destroyed = true;
        }
    }

    public sealed class Coroutine
    {
        MonoBehaviour m_owner;
        Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        int m_waitFrame;
        double m_waitUntil;
        internal bool m_done;

        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            m_owner = _owner;
            m_stack.Push(_routine);
        }

        // A routine stops when its object is destroyed or deactivated
        internal void Step()
        {
            if (m_done) return;
            if (m_owner.m_destroyed || !m_owner.gameObject.activeInHierarchy)
            {
                m_done = true;
            }
            else if (m_waitFrame != Engine.s_frame && Ready())
            {
                Advance();
            }
        }

        bool Ready()
        {
            switch (m_wait)
            {
                case WaitForSeconds _:
                    return Engine.s_time >= m_waitUntil - 1e-6;
                case WaitUntil until:
                    return until.m_predicate();
                default:
                    return true;
            }
        }

        // A yielded IEnumerator runs nested, and its caller goes on when it ends
        internal void Advance()
        {
            while (m_stack.Count > 0)
            {
                IEnumerator top = m_stack.Peek();
                if (!top.MoveNext())
                {
                    m_stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_wait = top.Current;
                m_waitFrame = Engine.s_frame;
                if (m_wait is WaitForSeconds seconds)
                {
                    m_waitUntil = Engine.s_time + seconds.m_seconds;
                }
                return;
            }
            m_done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal float m_seconds;

        public WaitForSeconds(float _seconds)
        {
            m_seconds = _seconds;
        }
    }

    public sealed class WaitUntil
    {
        internal System.Func<bool> m_predicate;

        public WaitUntil(System.Func<bool> _predicate)
        {
            m_predicate = _predicate;
        }
    }

    public static class Time
    {
        // FrameLock's 60 frames a second
        public static float deltaTime
        {
            // Fixed at one sixtieth of a second in this stub, unlike Unity, where it is the
            // measured length of the last frame.
            get { return 1f / 60f; }
        }
    }

    public enum KeyCode
    {
        Tab, Escape, F9, F12
    }

    // What the host sets counts for the next frame alone
    public static class Input
    {
        static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        static HashSet<int> s_mouseButtons = new HashSet<int>();
        static Dictionary<string, float> s_axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static void PressKey(KeyCode _key)
        {
            s_keys.Add(_key);
        }

        public static void PressMouseButton(int _button)
        {
            s_mouseButtons.Add(_button);
        }

        public static void SetAxis(string _axis, float _value)
        {
            s_axes[_axis] = _value;
        }

        internal static void EndFrame()
        {
            s_keys.Clear();
            s_mouseButtons.Clear();
            s_axes.Clear();
        }

        public static bool GetKeyDown(KeyCode _key)
        {
            return s_keys.Contains(_key);
        }

        public static bool GetMouseButtonDown(int _button)
        {
            return s_mouseButtons.Contains(_button);
        }

        // Fire1 is the left mouse button
        public static bool GetButtonDown(string _button)
        {
            // Only Fire1 is known in this stub and any other name gives false, whereas Unity reads
            // button names from the Input Manager.
            return _button == "Fire1" && s_mouseButtons.Contains(0);
        }

        public static float GetAxis(string _axis)
        {
            return s_axes.TryGetValue(_axis, out float value) ? value : 0;
        }
    }

    public static class Screen
    {
        public static int width
        {
            // The screen is a fixed 1920 by 1080 in this stub, unlike Unity, which reports the
            // real window size.
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static void Quit()
        {
            // Only sets the flag the host checks, unlike Unity, where the player application
            // closes.
            Engine.QuitRequested = true;
        }
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            System.Console.WriteLine(_message);
        }
    }

    public static class Physics
    {
        // The colliders on active objects within the radius plus the collider's own
        public static Collider[] OverlapSphere(Vector3 _position, float _radius)
        {
            var hits = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                // A collider that is not a sphere counts as a 0.5 radius around its object's
                // position, unlike Unity, which tests each collider's real shape and size.
                float own = c is SphereCollider sphere ? sphere.radius : 0.5f;
                if ((c.transform.position - _position).magnitude <= _radius + own)
                {
                    hits.Add(c);
                }
            }
            return hits.ToArray();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame
        public static void LoadScene(int _sceneBuildIndex)
        {
            Engine.s_sceneToLoad = _sceneBuildIndex;
        }
    }
}
