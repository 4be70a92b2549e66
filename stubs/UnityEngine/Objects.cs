// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// RectTransform, Behaviour, MonoBehaviour): plain C# objects that the player loop in Engine.cs drives.
// A GameObject made with `new` is not yet in the scene (like a prefab) until Engine.Load places it;
// Instantiate places its copy at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object _a, Object _b)
        {
            if (ReferenceEquals(_a, _b)) return true;
            if (ReferenceEquals(_b, null)) return _a.m_destroyed;
            if (ReferenceEquals(_a, null)) return _b.m_destroyed;
            return false;
        }

        public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }

        public override bool Equals(object _other) { return ReferenceEquals(this, _other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T _original) where T : Object
        {
            // The argument is cast to GameObject, so passing a component throws an
            // InvalidCastException in this stub, unlike Unity, which copies the component's whole
            // GameObject and returns the copy's matching component.
            return (T)(Object)Engine.Copy((GameObject)(Object)_original);
        }

        public static T Instantiate<T>(T _original, Vector3 _position, Quaternion _rotation) where T : Object
        {
            GameObject go = Engine.Copy((GameObject)(Object)_original, _position, _rotation);
            return (T)(Object)go;
        }

        public static void Destroy(Object _obj)
        {
            // A destroyed component is flagged and dropped from its object's list at once here,
            // unlike Unity, where Destroy takes effect only after the current frame's update loop.
            if (_obj is GameObject go) Engine.Remove(go);
            else if (_obj is Component c) { c.m_destroyed = true; c.gameObject.m_components.Remove(c); }
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where the object is kept alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object _obj) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_live;
        public string tag = "Untagged";
        public int layer;

        internal GameObject() { }

        /// <summary>With RectTransform among the types it gets a RectTransform in place of a Transform.</summary>
        public GameObject(string _name, params Type[] _components)
        {
            name = _name;
            Attach(Array.IndexOf(_components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (Type t in _components)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy { get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal void Attach(Component _c)
        {
            _c.m_gameObject = this;
            m_components.Add(_c);
            if (_c is Transform t) transform = t;
        }

        public void SetActive(bool _value)
        {
            if (m_activeSelf == _value) return;
            m_activeSelf = _value;
            if (_value) Engine.Activated(this);
        }

        public Component AddComponent(Type _type)
        {
            Component c = (Component)Activator.CreateInstance(_type);
            Attach(c);
            if (m_live && activeInHierarchy) Engine.Activated(this);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
                if (c is T found) return found;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public bool CompareTag(string _tag) { return tag == _tag; }

        /// <summary>Calls the method on every MonoBehaviour of this object, with the value as its one argument.</summary>
        public void SendMessage(string _methodName, object _value)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour mb && Engine.Call(mb, _methodName, _value)) received = true;
            if (!received) Debug.LogError("SendMessage " + _methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public bool CompareTag(string _tag) { return m_gameObject.CompareTag(_tag); }
    }

    /// <summary>
    /// Position, rotation and scale relative to the parent; children follow their parent.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition;
        private Quaternion m_localRotation = Quaternion.identity;
        private Vector3 m_localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return m_parent; } }

        /// <summary>Keeps the local position, rotation and scale, so the child moves with its new parent.</summary>
        public void SetParent(Transform _parent)
        {
            // Unity's one-argument SetParent keeps the world position and changes the local values
            // instead; this stub never rewrites them.
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = _parent;
            if (_parent != null) _parent.m_children.Add(this);
        }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 _point)
        {
            return position + rotation * Vector3.Scale(lossyScale, _point);
        }

        public Vector3 InverseTransformPoint(Vector3 _point)
        {
            Vector3 s = lossyScale;
            Vector3 p = Quaternion.Inverse(rotation) * (_point - position);
            return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator _routine) { return Engine.StartRoutine(this, _routine); }

        public void Invoke(string _methodName, float _time) { Engine.Schedule(this, _methodName, _time); }
    }
}
