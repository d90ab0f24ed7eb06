// Stand-in for the Unity engine's built-in components and assets. They keep their values and draw,
// play and collide with nothing; GL keeps each drawing of the frame as the renderer's stand-in.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        // The first enabled camera
        public static Camera main
        {
            // Any enabled camera counts here whatever its tag, unlike Unity, where Camera.main
            // needs the MainCamera tag.
            get { return System.Array.Find(FindObjectsOfType<Camera>(), _c => _c.enabled); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class Shader : Object
    {
        public static Shader Find(string _name)
        {
            // Any name gives a new shader in this stub, unlike Unity, where an unknown name gives
            // null.
            return new Shader { name = _name };
        }
    }

    public class Material : Object
    {
        Dictionary<string, int> m_ints = new Dictionary<string, int>();

        /// <summary>
        /// The shader is ignored here, unlike Unity, where the material renders with it.
        /// </summary>
        public Material(Shader _shader)
        {
        }

        public void SetInt(string _name, int _value)
        {
            m_ints[_name] = _value;
        }

        public bool SetPass(int _pass)
        {
            return true;
        }
    }

    public enum HideFlags
    {
        HideAndDontSave = 61
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }

    public class TextAsset : Object
    {
        public TextAsset(string _text)
        {
            text = _text;
        }

        public string text { get; }
    }

    public class Sprite : Object
    {
    }

    public struct LayerMask
    {
    }

    public static class GL
    {
        public const int LINES = 1;
        public const int LINE_STRIP = 2;

        // One Begin ... End of this frame: its mode and its vertices with their colours
        public class Drawing
        {
            public int mode;
            public List<Vector3> vertices = new List<Vector3>();
            public List<UnityEngine.Color> colors = new List<UnityEngine.Color>();
        }

        public static List<Drawing> Drawings = new List<Drawing>();
        static Drawing s_current;
        static UnityEngine.Color s_color = new UnityEngine.Color(1, 1, 1);

        public static void PushMatrix()
        {
        }

        public static void PopMatrix()
        {
        }

        public static void LoadOrtho()
        {
        }

        public static void Begin(int _mode)
        {
            s_current = new Drawing { mode = _mode };
        }

        public static void Color(Color _c)
        {
            s_color = _c;
        }

        public static void Vertex(Vector3 _v)
        {
            s_current.vertices.Add(_v);
            s_current.colors.Add(s_color);
        }

        public static void Vertex3(float _x, float _y, float _z)
        {
            Vertex(new Vector3(_x, _y, _z));
        }

        public static void End()
        {
            Drawings.Add(s_current);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireSphere(Vector3 _center, float _radius)
        {
        }
    }
}
