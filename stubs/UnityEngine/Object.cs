// Stand-in for the Unity engine: objects, components, behaviours and transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string object_name;
        internal bool destroyed;

        public virtual string name { get { return object_name; } set { object_name = value; } }

        internal virtual bool dead { get { return destroyed; } }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = a is null || a.dead, b_null = b is null || b.dead;
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Both overloads can clone only a GameObject. Any other Object, a component included,
        /// fails the cast with InvalidCastException here, while Unity clones a component's whole
        /// object and returns the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Engine.Clone((GameObject)(Object)original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Engine.Clone((GameObject)(Object)original, root =>
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            });
            return (T)(Object)clone;
        }

        /// <summary>
        /// Only a GameObject is destroyed here. A component or any other Object passed in is
        /// silently ignored, whereas Unity destroys it.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go && !go.destroyed)
            {
                Engine.Destroy(go);
            }
        }

        /// <summary>
        /// A component passed here throws InvalidCastException, while Unity keeps the component's
        /// whole object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).dont_destroy = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true, dont_destroy, prefab, pending;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Register(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get { return active_self; } }

        public bool activeInHierarchy
        {
            get { return active_self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool alive { get { return !prefab && !pending && !destroyed; } }

        public void SetActive(bool value)
        {
            if (value == active_self)
            {
                return;
            }
            bool was = activeInHierarchy;
            if (!value && was && alive)
            {
                Engine.Disable(this);
            }
            active_self = value;
            if (value && activeInHierarchy && alive)
            {
                Engine.Enable(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && alive && activeInHierarchy)
            {
                Engine.Wake(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Only an exact name is matched here. Unity also accepts a path with '/' separators.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal override bool dead { get { return gameObject.destroyed; } }
        public string tag { get { return gameObject.tag; } }

        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool is_enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return is_enabled; }
            set
            {
                if (value == is_enabled)
                {
                    return;
                }
                is_enabled = value;
                if (awoken && gameObject.alive && gameObject.activeInHierarchy)
                {
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal Vector3 local_position;
        internal Quaternion local_rotation = Quaternion.identity;
        internal Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent_transform is null ? local_position : parent_transform.position + parent_transform.rotation * local_position; }
            set { local_position = parent_transform is null ? value : Quaternion.Inverse(parent_transform.rotation) * (value - parent_transform.position); }
        }

        public Quaternion rotation
        {
            get { return parent_transform is null ? local_rotation : parent_transform.rotation * local_rotation; }
            set { local_rotation = parent_transform is null ? value : Quaternion.Inverse(parent_transform.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return local_rotation.eulerAngles; }
            set { local_rotation = Quaternion.Euler(value); }
        }

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so AddComponent adds nothing for it. Unity adds the required
        /// component along with the one that asks for it.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
