// A plain stand-in for the Unity engine, written for the scripts in src/: the object model.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        internal readonly int id = PlayerLoop.NextId();

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsGone { get { return destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsGone;
            bool bNull = b is null || b.IsGone;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.IsGone; }

        public override bool Equals(object other) { return other is Object o ? this == o : other is null && IsGone; }

        public override int GetHashCode() { return id; }

        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)PlayerLoop.Copy(original as GameObject, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)PlayerLoop.Copy(original as GameObject, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null)
            {
                PlayerLoop.destroyQueue.Add(go);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        internal void SetActiveQuietly(bool value) { active = value; }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            PlayerLoop.ActivityChanged(this, wasActive);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (activeInHierarchy)
            {
                PlayerLoop.Wake(this);
            }
            return component;
        }

        /// <summary>
        /// The first active object of that name, in the order the objects were made.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        internal override bool IsGone { get { return destroyed || owner.destroyed; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool onEnabled;
        internal bool started;
    }

    /// <summary>
    /// Holds the local position, rotation and scale; the world values are worked out through the
    /// parents.
    /// </summary>
    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        internal Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }

        internal Vector3 lossyScale
        {
            get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform is null)
                {
                    return localPos;
                }
                return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPos);
            }
            set
            {
                if (parentTransform is null)
                {
                    localPos = value;
                    return;
                }
                Vector3 local = parentTransform.rotation.Inverse() * (value - parentTransform.position);
                localPos = Vector3.Divide(local, parentTransform.lossyScale);
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform is null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform is null ? value.Normalized() : parentTransform.rotation.Inverse() * value.Normalized(); }
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        internal Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        /// <summary>
        /// Keeps the world position, rotation and scale, as the engine does.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            Link(newParent);
            position = worldPosition;
            rotation = worldRotation;
            localScale = newParent is null ? worldScale : Vector3.Divide(worldScale, newParent.lossyScale);
            PlayerLoop.ActivityChanged(gameObject, wasActive);
        }

        internal void Link(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string childName)
        {
            foreach (Transform child in children)
            {
                if (child.name == childName)
                {
                    return child;
                }
            }
            return null;
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
            {
                child.SetParent(null);
            }
        }

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}
