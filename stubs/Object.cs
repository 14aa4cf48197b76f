// Stand-in for Unity: Object, GameObject, Component, MonoBehaviour, ScriptableObject and Transform,
// with only the members the game's scripts and the example call, doing the plain work.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextRuntimeID = -1;
        internal int instanceID = nextRuntimeID--;
        internal bool destroyed;
        public string name;

        public int GetInstanceID() { return instanceID; }

        static bool isNull(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (isNull(a) || isNull(b)) { return isNull(a) && isNull(b); }
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !isNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other is null && destroyed; }
        public override int GetHashCode() { return instanceID; }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = Engine.CloneHierarchy(root);
            return (T)map[original];
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = Engine.CloneHierarchy(root, position, rotation);
            return (T)map[original];
        }
        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // The root of the hierarchy is marked instead; Unity applies DontDestroyOnLoad only to
            // root GameObjects and warns for others.
            go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object; Unity's CreateInstance also calls the instance's Awake and
        /// OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, keptOnLoad;
        /// <summary>
        /// Any string is accepted as a tag; Unity throws when a tag not defined in the project is
        /// assigned.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            inScene = true;
            Engine.scene.Add(this);
        }
        internal GameObject(GameObject copyOf)
        {
            name = copyOf.name;
            tag = copyOf.tag;
            activeSelf = copyOf.activeSelf;
            transform = new Transform();
            attach(transform);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            attach(c);
            if (inScene && !Engine.building && activeInHierarchy) { Engine.Wake(c); }
            return c;
        }
        internal void attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) { return; }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (inScene && Engine.onActiveChanged != null) { Engine.onActiveChanged(this, value); }
            // Deactivating sends no OnDisable here, unlike Unity; turning an object back on calls
            // OnEnable again through WakeHierarchy.
            if (!wasActive && activeInHierarchy && inScene && !Engine.building) { Engine.WakeHierarchy(this); }
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        /// <summary>
        /// Inactive children are searched too, whereas Unity's GetComponentInChildren by default
        /// skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) { return own; }
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) { return found; }
            }
            return default(T);
        }

        static IEnumerable<GameObject> live()
        {
            return Engine.scene.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
        }
        public static GameObject Find(string name) { return live().FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return live().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return live().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        GameObject owner;
        /// <summary>
        /// The name is copied once when attached and does not follow later renames of the
        /// GameObject, while Unity's Component.name always reads the GameObject's name.
        /// </summary>
        public GameObject gameObject { get { return owner; } internal set { owner = value; name = value.name; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        internal Component shallowCopy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls neither OnEnable nor OnDisable, as Unity's enabled
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Time.time + time });
        }

        internal void call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) { return; }
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + GetType().Name + "." + method + ": " + e.InnerException);
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }

        public Transform root { get { return parent is null ? this : parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (!(parent is null)) { parent.children.Remove(this); }
            parent = newParent;
            if (!(newParent is null)) { newParent.children.Add(this); }
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Vector3 position
        {
            // Parent scale plays no part in composing positions; Unity's world position includes
            // the scale of the parents.
            get { return parent is null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }
        public Quaternion rotation
        {
            get { return parent is null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }
}
