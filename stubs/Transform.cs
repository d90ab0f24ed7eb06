// Stand-in for the Unity engine's Transform: local values, and world values through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [System.NonSerialized] internal Transform m_parent;
        [System.NonSerialized] internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // Setting the parent keeps the world position and rotation
        public Transform parent
        {
            get { return m_parent; }
            // Keeps localScale as it was, so the world scale can change. Unity's parent setter
            // also adjusts the scale to keep the world scale where it can.
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                m_parent?.m_children.Remove(this);
                m_parent = value;
                m_parent?.m_children.Add(this);
                position = pos;
                rotation = rot;
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int _index)
        {
            return m_children[_index];
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 TransformPoint(Vector3 _point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, _point);
            return m_parent == null ? p : m_parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 _point)
        {
            Vector3 p = m_parent == null ? _point : m_parent.InverseTransformPoint(_point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        // Turns in local space
        public void Rotate(Vector3 _eulers)
        {
            localRotation = localRotation * Quaternion.Euler(_eulers);
        }

        public void LookAt(Vector3 _worldPosition, Vector3 _worldUp)
        {
            rotation = Quaternion.LookRotation(_worldPosition - position, _worldUp);
        }
    }
}
