// A plain stand-in for Unity's API (objects, components, behaviours), not Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        internal virtual bool Alive() { return true; }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && o.Alive();
        }

        /// <summary>
        /// Only a GameObject original is handled here, and only its own components are copied, each
        /// by a shallow member copy; Unity also accepts a component original, returns the matching
        /// component of the clone, and copies the whole child hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    copy.components.Add(c.CloneTo(copy));
                }
            }
            Engine.Activated(copy);
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject is removed here and any other object, such as a component, is
            // ignored, whereas Unity destroys components as well.
            if (obj is GameObject go)
            {
                Engine.Destroy(go, t);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        private bool _active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return _active; } }
        public bool active { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal override bool Alive() { return !destroyed; }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _active = value;
            if (!wasActive && activeInHierarchy)
            {
                Engine.Activated(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            T[] all = GetComponents<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool Alive() { return gameObject; }

        internal virtual Component CloneTo(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>()
        {
            T found = gameObject.activeInHierarchy ? GetComponent<T>() : default(T);
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;
        public Vector3 localPosition;
        private float _localYaw;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                Quaternion turn = rotation;
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
                rotation = turn;
            }
        }

        public Vector3 position
        {
            // Position and rotation combine with the parent by adding offsets and yaw angles only,
            // so turning a parent does not swing its children around it; Unity applies the
            // parent's full rotation and scale.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion(_parent == null ? _localYaw : _parent.rotation.yaw + _localYaw); }
            set { _localYaw = _parent == null ? value.yaw : value.yaw - _parent.rotation.yaw; }
        }

        /// <summary>Turns a local direction into world space by this transform's yaw.</summary>
        public Vector3 TransformDirection(Vector3 d)
        {
            double a = rotation.yaw * Math.PI / 180.0;
            float cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
            return new Vector3(d.x * cos + d.z * sin, d.y, -d.x * sin + d.z * cos);
        }

        public void Translate(Vector3 translation)
        {
            position += TransformDirection(translation);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override Component CloneTo(GameObject owner)
        {
            MonoBehaviour c = (MonoBehaviour)base.CloneTo(owner);
            c.awoken = false;
            c.started = false;
            return c;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutine(routine);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
