// Stand-in for Unity: the frame loop that the engine runs, stepped by the host (the example).
// Scenes are built by the host in code; objects get Awake, OnEnable, Start, Update, Invoke,
// OnTriggerEnter/OnTriggerExit and Destroy in the order Unity gives them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour target; public string method; public float due; }

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<Object> destroyQueue = new List<Object>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        public static bool building { get; internal set; }
        internal static string pendingScene;

        /// <summary>Builds the named scene (the host's part); false when the host has no such scene.</summary>
        public static Func<string, bool> sceneBuilder;
        /// <summary>Scene names by build index, as in Unity's build settings.</summary>
        public static string[] buildIndex = new string[0];
        public static string sceneName = "";
        /// <summary>Set when a scene was asked for that the host does not build.</summary>
        public static string missingScene;
        public static float step = 0.02f;
        public static int frame;
        public static float realTime;

        public static Action<GameObject, bool> onActiveChanged;
        public static Action<Component, string> onTextChanged;
        public static Action<Component, Sprite> onSpriteChanged;

        public static void Reset()
        {
            foreach (GameObject g in scene) { g.destroyed = true; }
            scene.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            overlaps.Clear();
            Resources.Clear();
            pendingScene = null;
            missingScene = null;
            sceneName = "";
            frame = 0;
            realTime = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.Clear();
        }

        /// <summary>Marks a built object and its children as a prefab: out of the scene, only a template.</summary>
        public static GameObject Prefab(GameObject template)
        {
            foreach (GameObject g in hierarchy(template))
            {
                g.inScene = false;
                scene.Remove(g);
            }
            return template;
        }

        public static bool LoadScene(string name)
        {
            foreach (GameObject g in scene.ToList())
            {
                if (!g.transform.root.gameObject.keptOnLoad) { g.destroyed = true; scene.Remove(g); }
            }
            invokes.RemoveAll(p => p.target.gameObject.destroyed);
            overlaps.Clear();
            sceneName = name;
            building = true;
            bool built;
            try { built = sceneBuilder != null && sceneBuilder(name); }
            finally { building = false; }
            if (!built) { missingScene = name; return false; }
            foreach (GameObject g in scene.ToList())
            {
                if (g.activeInHierarchy) { wakeObject(g); }
            }
            return true;
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Runs one frame: Start, Update, due Invokes, trigger events, destroys, a pending scene load.</summary>
        public static void Step()
        {
            frame++;
            realTime += step;
            // Every frame advances by the same fixed step, whereas Unity's deltaTime follows the
            // real time each frame took.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> running = behaviours();
            foreach (MonoBehaviour b in running)
            {
                if (!b.started && isRunning(b)) { b.started = true; b.call("Start"); }
            }
            foreach (MonoBehaviour b in running)
            {
                if (isRunning(b)) { b.call("Update"); }
            }

            for (int guard = 0; guard < 10000; guard++)
            {
                Pending due = invokes.FirstOrDefault(p => p.due <= Time.time);
                if (due == null) { break; }
                invokes.Remove(due);
                if (!due.target.gameObject.destroyed) { due.target.call(due.method); }
            }

            triggers();

            foreach (Object o in destroyQueue.ToList())
            {
                if (o is GameObject g)
                {
                    foreach (GameObject d in hierarchy(g)) { d.destroyed = true; scene.Remove(d); }
                    if (!(g.transform.parent is null)) { g.transform.parent.children.Remove(g.transform); }
                }
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else { o.destroyed = true; }
            }
            destroyQueue.Clear();
            invokes.RemoveAll(p => p.target.gameObject.destroyed);

            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        static bool isRunning(MonoBehaviour b)
        {
            return b.enabled && b.awoken && !b.gameObject.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }
        static List<MonoBehaviour> behaviours()
        {
            return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }
        static IEnumerable<GameObject> hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                foreach (GameObject g in hierarchy(child.gameObject)) { yield return g; }
            }
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (!b.awoken) { b.awoken = true; b.call("Awake"); }
                if (b.enabled) { b.call("OnEnable"); }
            }
        }
        static void wakeObject(GameObject g)
        {
            foreach (Component c in g.components.ToList()) { Wake(c); }
        }
        internal static void WakeHierarchy(GameObject root)
        {
            foreach (GameObject g in hierarchy(root).ToList())
            {
                if (g.activeInHierarchy) { wakeObject(g); }
            }
        }

        internal static Dictionary<Object, Object> CloneHierarchy(GameObject root, Vector3? position = null, Quaternion? rotation = null)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> originals = hierarchy(root).ToList();
            foreach (GameObject o in originals)
            {
                GameObject copy = new GameObject(o);
                map[o] = copy;
                map[o.transform] = copy.transform;
                copy.transform.localPosition = o.transform.localPosition;
                copy.transform.localRotation = o.transform.localRotation;
                copy.transform.localScale = o.transform.localScale;
                foreach (Component c in o.components)
                {
                    if (c is Transform) { continue; }
                    // The clone copies every field, private and non-serialized ones included, and
                    // keeps sharing any List or other reference-type value that remap does not
                    // replace; Unity's Instantiate copies only serialized fields and gives
                    // serialized lists their own copies.
                    Component cc = c.shallowCopy();
                    cc.instanceID = new Object().instanceID;
                    if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                    copy.attach(cc);
                    map[c] = cc;
                }
            }
            foreach (GameObject o in originals)
            {
                GameObject copy = (GameObject)map[o];
                if (o != root) { copy.transform.SetParent((Transform)map[o.transform.parent], false); }
                foreach (Component cc in copy.components) { remap(cc, map); }
            }
            GameObject rootCopy = (GameObject)map[root];
            rootCopy.name = root.name + "(Clone)";
            if (position.HasValue) { rootCopy.transform.position = position.Value; }
            if (rotation.HasValue) { rootCopy.transform.rotation = rotation.Value; }
            foreach (GameObject o in originals)
            {
                GameObject copy = (GameObject)map[o];
                copy.inScene = true;
                scene.Add(copy);
            }
            if (!building && rootCopy.activeInHierarchy) { WakeHierarchy(rootCopy); }
            return map;
        }

        static void remap(Component c, Dictionary<Object, Object> map)
        {
            if (c is Transform) { return; }
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) { f.SetValue(c, mapped); }
                    else if (value is Array a)
                    {
                        Array copy = (Array)a.Clone();
                        if (a.Rank == 1)
                        {
                            for (int i = 0; i < copy.Length; i++)
                            {
                                if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) { copy.SetValue(m, i); }
                            }
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        static void triggers()
        {
            List<Collider> colliders = scene.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // A pair counts as touching whenever their bounds overlap, with no Rigidbody
                    // or isTrigger check; Unity sends trigger messages only when one of the
                    // colliders is a trigger and one of the pair has a Rigidbody.
                    if (colliders[i].bounds.Intersects(colliders[j].bounds)) { now.Add((colliders[i], colliders[j])); }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                if (overlaps.Contains((a, b))) { continue; }
                send(a, "OnTriggerEnter", b);
                send(b, "OnTriggerEnter", a);
            }
            foreach ((Collider a, Collider b) in overlaps)
            {
                if (now.Contains((a, b)) || a.gameObject.destroyed || b.gameObject.destroyed) { continue; }
                send(a, "OnTriggerExit", b);
                send(b, "OnTriggerExit", a);
            }
            overlaps = now;
        }
        static void send(Collider to, string message, Collider other)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                // Disabled scripts get no trigger message here, while Unity sends trigger events
                // to disabled MonoBehaviours as well.
                if (isRunning(b)) { b.call(message, other); }
            }
        }
    }
}
