// Stand-in for the Unity engine: objects, game objects, components and behaviours, with only the
// members that the game's scripts, the example and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [System.NonSerialized] internal bool m_destroyed;

        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        // A destroyed object equals null and tests false, as in Unity
        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = (object)_a == null || _a.m_destroyed;
            bool bNull = (object)_b == null || _b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public static implicit operator bool(Object _o)
        {
            return _o != null;
        }

        // Takes effect at the end of the frame
        public static void Destroy(Object _obj)
        {
            Engine.s_destroyQueue.Add(_obj);
        }

        // Keeps a root object through scene loads; on a child it keeps nothing
        public static void DontDestroyOnLoad(Object _obj)
        {
            GameObject go = _obj is Component c ? c.gameObject : _obj as GameObject;
            if (go != null && go.transform.parent == null)
            {
                go.m_kept = true;
            }
        }

        public static T Instantiate<T>(T _original) where T : Object
        {
            return Clone(_original, null, null);
        }

        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            return Clone(_original, _parent, null);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation, Transform _parent) where T : Object
        {
            T copy = Clone(_original, _parent, _position);
            (copy as GameObject ?? (copy as Component).gameObject).transform.rotation = _rotation;
            return copy;
        }

        /// <summary>
        /// Searches components only, so asking for GameObject finds nothing here. Unity's
        /// FindObjectsOfType also returns the game objects themselves.
        /// </summary>
        public static T[] FindObjectsOfType<T>(bool _includeInactive = false) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.s_objects)
            {
                if (_includeInactive || go.activeInHierarchy)
                {
                    foreach (Component c in go.m_components)
                    {
                        if (c is T t) found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        // Copies the original's whole tree; a field that refers inside the tree refers to the copy
        static T Clone<T>(T _original, Transform _parent, Vector3? _position) where T : Object
        {
            GameObject source = _original as GameObject ?? (_original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.m_parent = _parent;
            if (_parent != null)
            {
                _parent.m_children.Add(copy.transform);
            }
            if (_position.HasValue)
            {
                copy.transform.position = _position.Value;
            }
            else if (_parent == null)
            {
                copy.transform.localPosition = source.transform.position;
                copy.transform.localRotation = source.transform.rotation;
            }
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map);
                }
            }
            return (T)map[_original];
        }

        static GameObject CloneTree(GameObject _source, Dictionary<Object, Object> _map)
        {
            var go = new GameObject(_source.name);
            go.m_activeSelf = _source.m_activeSelf;
            go.transform.localPosition = _source.transform.localPosition;
            go.transform.localRotation = _source.transform.localRotation;
            go.transform.localScale = _source.transform.localScale;
            _map[_source] = go;
            _map[_source.transform] = go.transform;
            foreach (Component c in _source.m_components)
            {
                if (!(c is Transform))
                {
                    _map[c] = go.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in _source.transform.m_children)
            {
                GameObject childCopy = CloneTree(child.gameObject, _map);
                childCopy.transform.m_parent = go.transform;
                go.transform.m_children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>
        /// Copies every instance field not marked NonSerialized, including private fields without
        /// SerializeField. Unity's Instantiate copies only serialized fields and leaves other
        /// private fields at their defaults.
        /// </summary>
        static void CopyFields(object _from, object _to, Dictionary<Object, Object> _map)
        {
            for (System.Type t = _from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsNotSerialized)
                    {
                        f.SetValue(_to, Remap(f.GetValue(_from), _map));
                    }
                }
            }
        }

        static object Remap(object _value, Dictionary<Object, Object> _map)
        {
            if (_value is Object o && _map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            // Only lists get a fresh copy. Arrays and other reference values are shared between
            // original and copy, whereas Unity gives the copy its own serialized arrays and nested
            // serializable objects.
            if (_value is IList list && !(_value is System.Array))
            {
                var copy = (IList)System.Activator.CreateInstance(_value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, _map));
                }
                return copy;
            }
            return _value;
        }

        // Serialized lists begin empty, as the Unity serializer leaves them
        internal static void InitSerialized(object _obj)
        {
            foreach (FieldInfo f in _obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                if (serialized && f.GetValue(_obj) == null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(_obj, System.Activator.CreateInstance(f.FieldType));
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        [System.NonSerialized] internal List<Component> m_components = new List<Component>();
        [System.NonSerialized] internal bool m_activeSelf = true;
        [System.NonSerialized] internal bool m_kept;

        public GameObject(string _name)
        {
            name = _name;
            transform = new Transform();
            transform.m_gameObject = this;
            m_components.Add(transform);
            Engine.s_objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag. Unity also calls OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool _value)
        {
            m_activeSelf = _value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Calls no Awake or OnEnable and ignores RequireComponent attributes. Unity runs those
        /// callbacks and adds any required components.
        /// </summary>
        public Component AddComponent(System.Type _type)
        {
            var c = (Component)System.Activator.CreateInstance(_type, true);
            c.m_gameObject = this;
            InitSerialized(c);
            m_components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        /// <summary>
        /// Searches inactive children as well. Unity's GetComponentInChildren by default returns a
        /// component only from an active game object.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Component : Object
    {
        [System.NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing it calls no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [System.NonSerialized] internal bool m_started;

        // Runs the routine at once up to its first yield
        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            var routine = new Coroutine(this, _routine);
            Engine.s_routines.Add(routine);
            routine.Advance();
            return routine;
        }

        public static void print(object _message)
        {
            Debug.Log(_message);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T obj = System.Activator.CreateInstance<T>();
            InitSerialized(obj);
            return obj;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string _header)
        {
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : System.Attribute
    {
        public RequireComponent(System.Type _type)
        {
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : System.Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
