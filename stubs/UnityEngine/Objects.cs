// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform), written for this project's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original)
        {
            Transform t = (original as GameObject)?.transform ?? (original as Component)?.transform;
            return t == null ? Instantiate(original, Vector3.zero, Quaternion.identity) : Instantiate(original, t.position, t.rotation);
        }

        // Clones the GameObject (or the GameObject of a component) with its children and components, then points
        // every reference that led inside the original hierarchy at the clone's counterpart.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return (Object)original.MemberwiseClone();
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(src, null, map);
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList()) Remap(c, map);
            clone.name = src.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            Player.WakeTree(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, activeFlag = g.activeFlag };
            map[g] = c;
            map[g.transform] = c.transform;
            Transform t = c.transform, o = g.transform;
            t.localPosition = o.localPosition; t.localRotation = o.localRotation; t.localScale = o.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (var comp in g.comps.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(comp.GetType(), true);
                // Every instance field, public or private, is copied. Arrays and generic lists get
                // shallow copies, and other references are shared. Unity's clone copies only
                // serialized fields and leaves the others at their defaults.
                for (Type ty = comp.GetType(); ty != typeof(Object); ty = ty.BaseType)
                    foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(comp);
                        if (v is Array a && a.Rank == 1) v = a.Clone();
                        else if (v is IList l && v.GetType().IsGenericType) v = Activator.CreateInstance(v.GetType(), l);
                        f.SetValue(n, v);
                    }
                n.Cloned();
                c.comps.Add(n);
                map[comp] = n;
            }
            foreach (var child in o.children.ToList()) CloneTree(child.gameObject, t, map);
            return c;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type ty = c.GetType(); ty != typeof(Object); ty = ty.BaseType)
                foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var r)) f.SetValue(c, r);
                    else if (v is IList l && !(v is Array a && a.Rank != 1))
                        for (int i = 0; i < l.Count; i++)
                            if (l[i] is Object e && map.TryGetValue(e, out var re)) l[i] = re;
                }
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);
        /// <summary>
        /// A zero delay acts at once here: the object is flagged and unlinked during the call,
        /// while Unity puts off destruction to the end of the current frame. This stub sends no
        /// OnDestroy message. Passing a Transform flags it as destroyed, whereas Unity refuses with
        /// an error.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            if (t > 0) { Player.pendingDestroy.Add((obj, Time.time + t)); return; }
            if (obj is GameObject g)
            {
                g.transform.parentT?.children.Remove(g.transform);
                g.transform.parentT = null;
                DestroyTree(g);
            }
            else if (obj is Component c && !(c is Transform)) { c.gameObject.comps.Remove(c); c.destroyed = true; }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject g)
        {
            foreach (var child in g.transform.children) DestroyTree(child.gameObject);
            foreach (var c in g.comps) c.destroyed = true;
            g.destroyed = true;
            GameObject.scene.Remove(g);
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> comps = new List<Component>();
        internal bool activeFlag = true, prefab;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
            var t = new Transform { go = this };
            comps.Add(t);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeFlag && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeFlag = value;
            if (!was && activeInHierarchy) Player.WakeTree(this);
        }
        // In the scene (not destroyed, not part of a prefab asset).
        internal bool inScene => !destroyed && !IsPrefab;
        bool IsPrefab => prefab || (transform.parentT != null && transform.parentT.gameObject.IsPrefab);
        internal bool live => inScene && activeInHierarchy;

        public Component GetComponent(Type type) => comps.FirstOrDefault(c => type.IsInstanceOfType(c));
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            c.Added();
            if (c is MonoBehaviour mb && live) Player.Wake(mb);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Camera camera => GetComponent<Camera>();

        /// <summary>
        /// Nothing happens when no component has the method. Unity's SendMessage, with its default
        /// option, logs an error in that case.
        /// </summary>
        internal void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in comps.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) mb.Send(methodName, value);
        }

        // Active scene objects only.
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.live);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public Renderer renderer => go.renderer;
        public Rigidbody rigidbody => go.rigidbody;
        public Collider collider => go.collider;
        public Camera camera => go.camera;
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        internal virtual void Added() { }
        internal virtual void Cloned() { }
    }

    public class Behaviour : Component
    {
        bool on = true;
        /// <summary>
        /// Setting enabled only stores the flag here. Unity also sends OnEnable or OnDisable to a
        /// MonoBehaviour when the value changes while its object is active.
        /// </summary>
        public bool enabled { get => on; set => on = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static void print(object message) => Debug.Log(message);

        internal override void Cloned() { awoken = started = false; }

        // Calls a message method found by reflection (any access, declared on the type or a base class).
        internal void Send(string message, object arg = null)
        {
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out var m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == message && x.GetParameters().Length <= 1)
                        .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                messages[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
            Vector3 ps = p == null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 w = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentT == null ? w : parentT.TransformPoint(w);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            Vector3 l = Quaternion.Inverse(localRotation) * (p - localPosition), s = localScale;
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }

        // About the object's own axes.
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(new Vector3(x, y, z));
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }

    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
