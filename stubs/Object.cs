// Stand-in for the Unity engine (UnityEngine): Object, GameObject and Component, the scene's
// objects as the game's scripts see them. Plain C#, no rendering; Host.cs plays the host's part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static void Destroy(Object obj)
        {
            Host.destroyQueue.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj) obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keepOnLoad = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // This stub copies only a GameObject and throws on a component, unlike Unity, which
            // clones the component's object and returns the copied component.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool keepOnLoad;
        internal bool isPrefab;
        internal List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && !isPrefab && (!transform.parent || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>The types may name a Transform subclass, such as RectTransform, to stand as its transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            activeSelf = true;
            AddComponent(Array.Find(types, typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (Type type in types)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
            Host.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GUITexture guiTexture
        {
            get { return GetComponent<GUITexture>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T) return (T)c;
            return null;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Host.ActiveChanged(transform, value);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Host.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            bool received = false;
            for (Transform t = transform; t; t = t.parent)
                received |= Host.Deliver(t.gameObject, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // A name with slashes is compared whole in this stub, unlike Unity, which reads it as
            // a path through the hierarchy.
            return Host.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Host.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = (GameObject)Clone();
            copy.isPrefab = false;
            copy.keepOnLoad = false;
            copy.components = new List<Component>();
            Host.objects.Add(copy);
            foreach (Component c in components)
                copy.components.Add(c.CopyTo(copy));
            copy.transform.SetParent(parent, false);
            foreach (Transform child in transform)
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in transform) child.gameObject.DestroyNow();
            transform.SetParent(null, true);
            // The transform goes last: the scripts before it still read the object's state.
            for (int i = components.Count - 1; i >= 0; i--) components[i].DestroyNow();
            Host.objects.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public GUIText guiText
        {
            get { return GetComponent<GUIText>(); }
        }

        public GUITexture guiTexture
        {
            get { return GetComponent<GUITexture>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found) where T : Component
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (c is T) found.Add((T)c);
            foreach (Transform child in t) Collect(child, found);
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            gameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component c = (Component)Clone();
            c.gameObject = owner;
            return c;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            MonoBehaviour script = this as MonoBehaviour;
            // This stub calls only OnDisable, unlike Unity, which also calls OnDestroy on a script
            // being destroyed.
            if (script && script.awoken && script.enabled && gameObject.activeInHierarchy) Host.Call(script, "OnDisable", null);
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                MonoBehaviour script = this as MonoBehaviour;
                if (value != isEnabled && script && script.awoken && gameObject.activeInHierarchy)
                    Host.Call(script, value ? "OnEnable" : "OnDisable", null);
                isEnabled = value;
            }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
