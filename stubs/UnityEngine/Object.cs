// Stand-in for UnityEngine's object model: Object identity and the registry of live objects, GameObject with its
// components and active state, Component, Behaviour, MonoBehaviour, ScriptableObject, Transform and Resources.
// Nothing is rendered; scenes are the set of GameObjects not marked DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Il2CppInterop.Runtime.InteropTypes;
using Il2CppInterop.Runtime.Injection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object : Il2CppObjectBase
    {
        /// <summary>Every object created and not yet destroyed, scene objects, inactive ones and assets alike.</summary>
        internal static readonly List<Object> Live = new List<Object>();
        static int _nextId;
        readonly int _id;
        internal bool Destroyed;

        public Object() { _id = ++_nextId; Live.Add(this); }
        public Object(IntPtr pointer) : this() { }

        public virtual string name { get; set; } = "";
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => _id;
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj)
        {
            // Destroys at once, like Unity's DestroyImmediate; Unity's Destroy takes effect only
            // after the current Update loop, so here the object compares equal to null straight
            // after the call.
            if (obj is null || obj.Destroyed) return;
            obj.Destroyed = true;
            Live.Remove(obj);
            obj.OnDestroyed();
        }

        internal virtual void OnDestroyed() { }

        public static void DontDestroyOnLoad(Object target)
        {
            // Marks the root of any GameObject, so a child keeps its whole hierarchy; Unity's
            // DontDestroyOnLoad works only on root GameObjects and components on them.
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.KeepOnLoad = true;
        }

        /// <summary>Components of type T on active GameObjects (what Unity calls loaded, active scene objects).</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Live.OfType<T>().Where(o => o is Component c ? c.gameObject.activeInHierarchy : o is GameObject g && g.activeInHierarchy).ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        static bool IsNull(Object o) => o is null || o.Destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => _id;
    }

    public class ScriptableObject : Object
    {
        public ScriptableObject() { }
        public ScriptableObject(IntPtr pointer) : base(pointer) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool KeepOnLoad;
        bool _active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
        }

        public Transform transform => (Transform)Components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; no OnEnable or OnDisable message is sent, as Unity would send.
        /// </summary>
        public void SetActive(bool value) => _active = value;

        /// <summary>Adds a component; an injected type (one with an IntPtr constructor) must be registered first.</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var injected = type.GetConstructor(new[] { typeof(IntPtr) });
            Component c;
            if (injected != null && type.GetConstructor(Type.EmptyTypes) == null)
            {
                if (!ClassInjector.IsTypeRegisteredInIl2Cpp(type))
                    throw new InvalidOperationException("Type " + type.FullName + " is not registered in IL2CPP");
                c = (Component)injected.Invoke(new object[] { IntPtr.Zero });
            }
            else c = (Component)Activator.CreateInstance(type);
            if (c is RectTransform rt) { var old = transform; Components[0] = rt; rt.Bind(this); old.MoveTo(rt); Destroy(old); return rt; }
            Attach(c);
            // Only Awake is sent; Unity also sends OnEnable here and Start before the component's
            // first Update, and neither message is sent by this stub.
            c.SendMessage("Awake");
            return c;
        }

        void Attach(Component c)
        {
            c.Bind(this);
            Components.Add(c);
        }

        public T GetComponent<T>() where T : class => Components.OfType<T>().FirstOrDefault(c => !((Component)(object)c).Destroyed);
        public T[] GetComponents<T>() where T : class => Components.Where(c => !c.Destroyed).OfType<T>().ToArray();

        public T GetComponentInParent<T>() where T : class
        {
            // Inactive parents are searched too; by default Unity skips inactive GameObjects in
            // this search.
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }

        internal override void OnDestroyed()
        {
            var t = transform;
            foreach (var child in t.Children.ToArray()) Destroy(child.gameObject);
            // No OnDisable or OnDestroy message is sent to the destroyed components, unlike Unity.
            foreach (var c in Components.ToArray()) Destroy(c);
            t.SetParent(null);
        }
    }

    public class Component : Object
    {
        GameObject _gameObject;
        public Component() { }
        public Component(IntPtr pointer) : base(pointer) { }

        internal void Bind(GameObject go) { _gameObject = go; }

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject?.transform;
        public override string name { get => _gameObject?.name ?? base.name; set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
        public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
        public T GetComponent<T>() where T : class => _gameObject.GetComponent<T>();
        public T[] GetComponents<T>() where T : class => _gameObject.GetComponents<T>();
        public T GetComponentInParent<T>() where T : class => _gameObject.GetComponentInParent<T>();

        /// <summary>Calls a Unity message (Awake, Update, ...) the way the engine does: by name, any access.</summary>
        internal void SendMessage(string message)
        {
            var m = FindMessage(GetType(), message);
            if (m != null) m.Invoke(this, null);
        }

        static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo FindMessage(Type type, string message)
        {
            if (Messages.TryGetValue((type, message), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return Messages[(type, message)] = found;
        }

        internal override void OnDestroyed()
        {
            _gameObject?.Components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public Behaviour() { }
        public Behaviour(IntPtr pointer) : base(pointer) { }
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public MonoBehaviour() { }
        public MonoBehaviour(IntPtr pointer) : base(pointer) { }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();
        public Transform() { }

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Hands place, parent and children over to the RectTransform that replaces this one.</summary>
        internal void MoveTo(Transform t)
        {
            t.localScale = localScale;
            if (_parent != null) { _parent.Children[_parent.Children.IndexOf(this)] = t; t._parent = _parent; _parent = null; }
            foreach (var c in Children) c._parent = t;
            t.Children.AddRange(Children); Children.Clear();
        }

        public void SetParent(Transform newParent)
        {
            _parent?.Children.Remove(this);
            _parent = newParent;
            newParent?.Children.Add(this);
        }
    }

    public class RectTransform : Transform { }

    public static class Resources
    {
        /// <summary>Every live object of the type: scene objects active or not, and assets.</summary>
        public static Object[] FindObjectsOfTypeAll(Il2CppSystem.Type type) =>
            Object.Live.Where(o => type.ManagedType.IsInstanceOfType(o)).ToArray();

        /// <summary>
        /// Makes a new, otherwise empty object named by the path on each call; Unity returns the
        /// engine's built-in asset at that path.
        /// </summary>
        public static T GetBuiltinResource<T>(string path) where T : Object, new() => new T { name = path };
    }
}
