// Part of the engine stand-in (UnityEngine): Object, Component, Behaviour, MonoBehaviour, coroutines and the life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o._destroyed;

        public static implicit operator bool(Object o) => Alive(o);

        /// <summary>
        /// Two different objects that are both destroyed compare equal here, as does a destroyed
        /// object with null. Unity compares two distinct destroyed objects by instance and gives
        /// false.
        /// </summary>
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object o) => ReferenceEquals(this, o);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroy acts at once here: it calls OnDisable and OnDestroy and detaches the object
        /// before it returns. Unity defers destruction to the end of the current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g && Alive(g))
            {
                Kill(g);
                g.transform.Attach(null);
            }
            else if (o is Component c && Alive(c))
            {
                Kill(c);
                c._go._components.Remove(c);
            }
        }

        static void Kill(GameObject g)
        {
            foreach (var c in g._components.ToArray())
            {
                Kill(c);
            }
            foreach (var t in g.transform._children.ToArray())
            {
                Kill(t.gameObject);
            }
            g._destroyed = true;
            GameObject._live.Remove(g);
        }

        static void Kill(Component c)
        {
            if (c is Behaviour b)
            {
                if (b._on)
                {
                    b._on = false;
                    b.Call("OnDisable");
                }
                (b as MonoBehaviour)?.StopAllCoroutines();
                if (b._awoken)
                {
                    b.Call("OnDestroy");
                }
                Behaviour._all.Remove(b);
            }
            c._destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>
        /// The copy keeps the original's name here, while Unity appends "(Clone)" to the name of
        /// the copied root.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Clone(source, parent, map);
            foreach (var c in map.Keys.OfType<Component>().Where(c => !(c is Transform)).ToArray())
            {
                for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field that is not readonly is copied, private and
                    // unserialized ones too. Unity's Instantiate copies only serialized fields.
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly))
                    {
                        f.SetValue(map[c], Map(f.GetValue(c), map));
                    }
                }
            }
            copy.Sync();
            return (T)map[original];
        }

        static GameObject Clone(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, _active = o._active };
            var s = (RectTransform)o.transform;
            var t = (RectTransform)g.transform;
            map[o] = g;
            map[s] = t;
            t.Attach(parent);
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.anchoredPosition = s.anchoredPosition;
            foreach (var c in o._components)
            {
                if (!(c is Transform))
                {
                    var k = (Component)Activator.CreateInstance(c.GetType(), true);
                    if (k is Behaviour b)
                    {
                        b._enabled = ((Behaviour)c)._enabled;
                        Behaviour._all.Add(b);
                    }
                    k._go = g;
                    g._components.Add(k);
                    map[c] = k;
                }
            }
            foreach (var child in s._children)
            {
                Clone(child.gameObject, t, map);
            }
            return g;
        }

        static object Map(object v, Dictionary<object, object> map)
        {
            if (v != null && map.TryGetValue(v, out var m))
            {
                return m;
            }
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++)
                {
                    n.SetValue(Map(a.GetValue(i), map), i);
                }
                return n;
            }
            // Listeners added at run time with AddListener are copied and rebound to the copies
            // here. Unity's Instantiate carries over only persistent listeners.
            if (v is UnityEvent e)
            {
                var n = (UnityEvent)Activator.CreateInstance(e.GetType());
                foreach (var d in e._calls)
                {
                    var target = Map(d.Target, map);
                    n._calls.Add(target == d.Target ? d : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, d.Method));
                }
                return n;
            }
            return v;
        }
    }

    public class Component : Object
    {
        internal GameObject _go;

        public GameObject gameObject => _go;

        public Transform transform => _go.transform;

        public override string name { get => _go.name; set => _go.name = value; }

        public string tag { get => _go.tag; set => _go.tag = value; }

        public bool CompareTag(string tag) => _go.CompareTag(tag);

        public T GetComponent<T>() => _go.GetComponent<T>();

        public T[] GetComponents<T>() => _go.GetComponents<T>();


        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal static readonly List<Behaviour> _all = new();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new();

        internal bool _enabled = true, _awoken, _on, _started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                if (_go != null)
                {
                    Sync();
                }
            }
        }

        internal void Sync()
        {
            bool active = !_destroyed && _go.activeInHierarchy;
            if (active && !_awoken)
            {
                _awoken = true;
                Call("Awake");
            }
            if (!active)
            {
                (this as MonoBehaviour)?.StopAllCoroutines();
            }
            bool on = active && _enabled;
            if (on != _on)
            {
                _on = on;
                Call(on ? "OnEnable" : "OnDisable");
            }
        }

        internal void Begin()
        {
            if (!_started)
            {
                _started = true;
                if (Call("Start") is IEnumerator e)
                {
                    ((MonoBehaviour)this).StartCoroutine(e);
                }
            }
        }

        internal object Call(string method)
        {
            var key = (GetType(), method);
            if (!_methods.TryGetValue(key, out var m))
            {
                for (var t = GetType(); m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _methods[key] = m;
            }
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The routine starts even when the object is inactive, with no check. Unity refuses to
        /// start a coroutine on an inactive GameObject and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { _owner = this };
            c._stack.Push(routine);
            Coroutine._all.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine) => Coroutine._all.ForEach(c => c._done |= c == routine);

        public void StopAllCoroutines() => Coroutine._all.ForEach(c => c._done |= c._owner == this);
    }

    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> _all = new();
        internal readonly Stack<IEnumerator> _stack = new();
        internal MonoBehaviour _owner;
        internal Coroutine _waitFor;
        internal double _until;
        internal bool _done;

        internal void Advance()
        {
            while (!_done && _stack.Count > 0)
            {
                var e = _stack.Peek();
                if (!e.MoveNext())
                {
                    _stack.Pop();
                    continue;
                }
                if (e.Current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                if (e.Current is WaitForSeconds w)
                {
                    _until = Host._now + w._seconds;
                }
                _waitFor = e.Current as Coroutine;
                return;
            }
            _done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) => _seconds = seconds;
    }
}
