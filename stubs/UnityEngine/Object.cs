// Stand-in for the Unity engine (UnityEngine): objects, components, the loaded scene and its frames.
// Plain: it keeps values and runs the scripts' messages; nothing is drawn. The host (the start
// program or a test) builds each scene's objects and runs frames through UnityEngine.Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>
        /// Gives only the name, or the type name when the name is null, while Unity's ToString also
        /// appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name ?? GetType().Name; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        // Destroy takes effect at the end of the frame.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Host.ScheduleDestroy(obj, t);
        }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_Keep = true;
        }

        public static Object Instantiate(Object original) { return Clone(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone(original);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        static Object Clone(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return go.CloneTree(null);
            if (original is Component c) return c.gameObject.CloneTree(null).GetComponent(c.GetType());
            Object copy = (Object)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_Keep;
        internal bool m_IsAsset;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_IsAsset = !inScene;
            m_Components.Add(new Transform { m_GameObject = this });
            if (inScene) Host.Register(this);
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        /// <summary>
        /// Only sets the flag, so no OnEnable or OnDisable message goes out, as Unity would send
        /// when activation changes.
        /// </summary>
        public void SetActive(bool value) { m_Active = value; }
        public void SetActiveRecursively(bool state)
        {
            m_Active = state;
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb && !m_IsAsset) Host.Message(mb, "Awake");
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { return m_Components.FirstOrDefault(c => c.GetType().Name == type && !c.m_Destroyed); }
        internal T[] GetComponents<T>() { return m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray(); }

        // Finds an active object by name, or by a path such as "GUI_2/ST1_UI_MenuBtnText_1".
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in Host.Live)
            {
                if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
                Transform t = g.transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--) t = t.parent;
                if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }

        internal GameObject CloneTree(Transform parent)
        {
            var copy = new GameObject(name + (parent == null ? "(Clone)" : ""), true);
            copy.tag = tag; copy.layer = layer; copy.m_Active = m_Active;
            Transform t = copy.transform;
            t.m_LocalPosition = transform.m_LocalPosition; t.m_LocalRotation = transform.m_LocalRotation; t.m_LocalScale = transform.m_LocalScale;
            if (parent != null) t.m_Parent = parent;
            foreach (Transform child in transform.Children) { var c = child.gameObject.CloneTree(t); t.m_Children.Add(c.transform); }
            foreach (Component c in m_Components.Skip(1))
            {
                Component cc = (Component)c.ShallowCopy();
                cc.m_GameObject = copy;
                cc.OnCloned(c);
                copy.m_Components.Add(cc);
            }
            foreach (Component c in copy.m_Components.Skip(1).ToList())
                if (c is MonoBehaviour mb) Host.Message(mb, "Awake");
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal virtual void OnCloned(Component original) { }

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so switching it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
        public static void print(object message) { Debug.Log(message); }
    }
}
