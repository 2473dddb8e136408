// Stand-in for the Unity engine (UnityEngine): plain behaviour, no renderer.
// The object model: Object (with Unity's destroyed-equals-null), GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity's objects as plain C# objects: a GameObject registers with Engine unless it is
    /// a prefab template, keeps its Transform first in its component list, and a destroyed object
    /// compares equal to null. A Transform recomputes its world pose from the parent chain on each
    /// read. Instantiate goes through Cloner, which builds the copy tree, re-points references into
    /// it and only then attaches the new MonoBehaviours to Engine.
    /// </summary>
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }

        // Unity's "fake null": a destroyed object compares equal to null and converts to false.
        internal static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Deferred to the end of the frame. A GameObject goes with its children and components.
        public static void Destroy(Object obj) { if ((object)obj != null) Engine.QueueDestroy(obj); }

        public static Object Instantiate(Object original) { return Clone(original, null, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        // A GameObject (or a component's GameObject) is cloned with its children; the clone is placed before its Awake.
        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go != null)
            {
                return Cloner.Clone(go, position, rotation)[original];
            }
            Object copy = (Object)original.MemberwiseClone();
            copy.m_name = original.m_name + "(Clone)";
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (type == typeof(GameObject)) return go;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal readonly bool m_template;   // an inactive prefab template (Resources.Load): not in the scene, never updated
        readonly Transform m_transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool template)
        {
            this.name = name;
            m_template = template;
            m_transform = new Transform();
            m_transform.m_go = this;
            m_components.Add(m_transform);
            if (!template) Engine.Register(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }

        // A primitive is a mesh with its renderer (no collider: the raycast tests box colliders only).
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<Renderer>();
            return go;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            Type t = Engine.FindComponentType(className);
            if (t == null) { Debug.LogError("AddComponent: no component class named '" + className + "'"); return null; }
            return AddComponent(t);
        }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb && !m_template) Engine.Attach(mb);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components) if (!IsNull(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }
        // Finds the component whose class (or a base class) has this name.
        public Component GetComponent(string typeName)
        {
            foreach (Component c in m_components)
            {
                if (IsNull(c)) continue;
                for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                    if (t.Name == typeName) return c;
            }
            return null;
        }
        public Component GetComponentInChildren(Type type)
        {
            Component c = GetComponent(type);
            if (c != null) return c;
            for (int i = 0; i < m_transform.childCount; i++)
            {
                c = m_transform.GetChild(i).gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        // Searches the live scene objects by name.
        public static GameObject Find(string name)
        {
            // The name is compared whole, so a name with '/' is not read as a path of parent and
            // child names, as Unity's GameObject.Find reads it.
            foreach (GameObject go in Engine.LiveObjects()) if (go.name == name) return go;
            return null;
        }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        // Calls the named method (public or not, with no parameter or one) on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (!(c is MonoBehaviour) || IsNull(c)) continue;
                MethodInfo m = Engine.FindMessage(c.GetType(), methodName, value == null ? -1 : 1);
                if (m == null) continue;
                received = true;
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
                // a coroutine method is started, as Unity does
                if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum PrimitiveType { Quad = 5 }

    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go == null ? null : m_go.transform; } }
        public override string name { get { return m_go == null ? base.name : m_go.name; } set { if (m_go == null) base.name = value; else m_go.name = value; } }

        public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public Component GetComponent(string typeName) { return m_go.GetComponent(typeName); }
        public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type); }

        // Unity 4 shortcuts: the component of that type on this GameObject, or null.
        public Renderer renderer { get { return m_go.GetComponent<Renderer>(); } }
        public AudioSource audio { get { return m_go.GetComponent<AudioSource>(); } }
        public Camera camera { get { return m_go.GetComponent<Camera>(); } }
        public GUITexture guiTexture { get { return m_go.GetComponent<GUITexture>(); } }
        public Collider collider { get { return m_go.GetComponent<Collider>(); } }
    }

    // World pose = parent chain of TRS matrices.
    public class Transform : Component
    {
        Vector3 m_localPosition;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;
        Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        internal Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value.Safe; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        internal Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
                return m_parent == null ? local : m_parent.localToWorldMatrix * local;
            }
        }
        internal Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.localToWorldMatrix.MultiplyPoint3x4(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
        }
        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value.Safe : Quaternion.Inverse(m_parent.rotation) * value.Safe; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

        // Re-parenting keeps the world pose, as Unity does.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (value == m_parent) return;
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                if (m_parent != null) m_parent.m_children.Remove(this);
                m_parent = IsNull(value) ? null : value;
                if (m_parent != null) m_parent.m_children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
                m_localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
        }
        internal void SetParentLocal(Transform p)
        {
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
        }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        internal Vector3 forward { get { return rotation * Vector3.forward; } }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
        // Moves along the object's own axes (Space.Self).
        public void Translate(Vector3 translation) { position += rotation * translation; }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain stored value: the setter runs no code, whereas Unity's setter calls OnEnable or
        /// OnDisable on a MonoBehaviour when the value changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started;
        internal int m_guiDepth;
        internal int m_order;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public static void print(object message) { Debug.Log(message); }
    }

    // Clones a GameObject tree for Instantiate: components are shallow copies, and their references to the
    // original's own objects, components and children (direct fields, arrays and lists) are re-pointed at the clones.
    static class Cloner
    {
        // Returns original -> clone for the objects, transforms and components of the tree.
        internal static Dictionary<Object, Object> Clone(GameObject original, Vector3? position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clones = new List<Component>();
            GameObject root = CloneTree(original, null, map, clones);
            root.name = original.name + "(Clone)";
            if (position != null) { root.transform.position = position.Value; root.transform.rotation = rotation.Safe; }
            foreach (Component c in clones) Repoint(c, map);
            foreach (Component c in clones) if (c is MonoBehaviour mb) Engine.Attach(mb);
            return map;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> clones)
        {
            GameObject go = new GameObject(src.name);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.SetParentLocal(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || Object.IsNull(c)) continue;
                // MemberwiseClone copies every instance field, and a field holding a plain class,
                // a non-Object array or list, or any other reference keeps pointing at the
                // original's object; Unity's Instantiate copies through serialization, so the
                // clone gets its own copies of serialized arrays, lists and serializable classes.
                Component copy = (Component)c.ShallowCopy();
                copy.m_go = go;
                if (copy is MonoBehaviour mb) { mb.m_awoken = false; mb.m_started = false; mb.m_guiDepth = 0; }
                go.m_components.Add(copy);
                map[c] = copy;
                clones.Add(copy);
            }
            foreach (Transform child in src.transform.m_children.ToArray())
                CloneTree(child.gameObject, go.transform, map, clones);
            return go;
        }

        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out Object n)) f.SetValue(c, n); }
                    else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                    {
                        Array copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object n)) copy.SetValue(n, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                    {
                        IList copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object n) ? n : e);
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Instantiate here copies fields without regard to this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }
}
