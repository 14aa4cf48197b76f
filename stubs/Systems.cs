// Stand-in for Unity: Time, Input, Physics, Camera, Resources, JsonUtility, Application, Debug,
// SceneManager and the inspector attributes, with only the members the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, E, G, R, S, T, W, Tab, Return, LeftShift, Escape, DownArrow, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha9 }

    /// <summary>Input as the host sets it each frame: held keys, mouse buttons ("Mouse0") and named buttons, axes, mouse.</summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;

        public static void SetFrame(IEnumerable<string> heldNames, IDictionary<string, float> axisValues, float scroll)
        {
            heldBefore = held;
            held = new HashSet<string>(heldNames);
            axes = new Dictionary<string, float>(axisValues);
            mouseScrollDelta = new Vector2(0, scroll);
        }
        internal static void Clear() { SetFrame(new string[0], new Dictionary<string, float>(), 0); heldBefore.Clear(); }

        static bool down(string name) { return held.Contains(name) && !heldBefore.Contains(name); }
        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return down(key.ToString()); }
        public static bool GetMouseButton(int button) { return held.Contains("Mouse" + button); }
        public static bool GetMouseButtonDown(int button) { return down("Mouse" + button); }
        /// <summary>
        /// An unknown button name gives false here, where Unity throws an ArgumentException for a
        /// button that is not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return down(buttonName); }
        /// <summary>
        /// Unity's GetAxis smooths keyboard and joystick input and throws for an axis that is not
        /// set up; here it returns the value the host set, or 0 for an unknown name.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        /// <summary>
        /// Gives the same value as GetAxis here, while Unity's raw axis is the unsmoothed input.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
    }

    /// <summary>A box around its object (size scaled by the object's localScale), as every collider here is.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Bounds(transform.position + center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// Each collider is tested as an axis-aligned box with no distance limit or layer mask,
        /// unlike Unity, which hits the collider's real shape.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (GameObject g in Engine.scene.Where(g => !g.destroyed && g.activeInHierarchy))
            {
                foreach (Collider c in g.components.OfType<Collider>())
                {
                    Bounds b = c.bounds;
                    if (b.Contains(ray.origin) || !b.IntersectRay(ray, out float d) || d >= hitInfo.distance) { continue; }
                    hitInfo = new RaycastHit { distance = d, collider = c, point = ray.GetPoint(d) };
                }
            }
            return !(hitInfo.collider is null);
        }
    }

    /// <summary>A camera looking straight down on the arena: a screen point maps onto the floor below it.</summary>
    public class Camera : Behaviour
    {
        public int pixelWidth = 800, pixelHeight = 600;
        public float pixelsPerUnit = 40;
        /// <summary>
        /// Ignores the camera's rotation and projection, which Unity's ScreenPointToRay uses; here
        /// the ray always points straight down.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 above = transform.position + new Vector3((pos.x - pixelWidth / 2f) / pixelsPerUnit, 0, (pos.y - pixelHeight / 2f) / pixelsPerUnit);
            return new Ray(above, Vector3.down);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Unity gives the Assets folder in the editor or the player's data folder in a build; this
        /// stub uses the working directory.
        /// </summary>
        public static string dataPath = Environment.CurrentDirectory;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Assets under Resources/ beside the built program: one JSON file of fields per asset, named after its file.
    /// A string where an asset field stands names another asset by its path; the host registers the prefabs it builds.</summary>
    public static class Resources
    {
        static Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static void Register(string path, Object asset) { registered[path] = asset; }
        internal static void Clear() { loaded.Clear(); registered.Clear(); }
        internal static Object Find(int instanceID) { return loaded.Values.FirstOrDefault(o => o.instanceID == instanceID); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(root, path);
            if (!Directory.Exists(folder)) { return new T[0]; }
            return Directory.GetFiles(folder, "*.json").Select(Path.GetFileNameWithoutExtension)
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase)
                .Select(n => (T)Load(path + "/" + n, typeof(T))).ToArray();
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object asset)) { return asset; }
            if (loaded.TryGetValue((path, type), out asset)) { return asset; }
            string file = Path.Combine(root, path + ".json");
            if (!File.Exists(file)) { return null; }
            asset = (Object)Activator.CreateInstance(type);
            asset.name = Path.GetFileName(path);
            loaded[(path, type)] = asset;
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            return asset;
        }
    }

    /// <summary>Unity's JSON form: public and [SerializeField] fields; references to assets by instance id.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return write(obj).ToJsonString(); }
        public static T FromJson<T>(string json)
        {
            T obj = (T)Activator.CreateInstance(typeof(T), true);
            FromJsonOverwrite(json, obj);
            return obj;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite) { fill(JsonNode.Parse(json).AsObject(), objectToOverwrite); }

        static IEnumerable<FieldInfo> fields(Type t)
        {
            List<FieldInfo> all = new List<FieldInfo>();
            for (; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                all.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))));
            }
            return all;
        }

        static JsonNode write(object value)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return new JsonObject { ["instanceID"] = o == null ? 0 : o.instanceID };
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt32(e));
                case int i: return JsonValue.Create(i);
                case float f: return JsonValue.Create(f);
                case IList list:
                    JsonArray array = new JsonArray();
                    foreach (object item in list) { array.Add(write(item)); }
                    return array;
            }
            JsonObject json = new JsonObject();
            foreach (FieldInfo f in fields(value.GetType())) { json[f.Name] = write(f.GetValue(value)); }
            return json;
        }

        static void fill(JsonObject json, object target)
        {
            foreach (FieldInfo f in fields(target.GetType()))
            {
                if (json.TryGetPropertyValue(f.Name, out JsonNode node)) { f.SetValue(target, read(node, f.FieldType)); }
            }
        }

        static object read(JsonNode node, Type type)
        {
            if (node == null) { return null; }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (node is JsonValue) { return Resources.Load(node.GetValue<string>(), type); }
                int id = node["instanceID"].GetValue<int>();
                return id == 0 ? null : Resources.Find(id);
            }
            if (type == typeof(string)) { return node.GetValue<string>(); }
            if (type == typeof(bool)) { return node.GetValue<bool>(); }
            if (type == typeof(int)) { return node.GetValue<int>(); }
            if (type == typeof(float)) { return node.GetValue<float>(); }
            if (type.IsEnum)
            {
                return node.GetValueKind() == System.Text.Json.JsonValueKind.String ? Enum.Parse(type, node.GetValue<string>()) : Enum.ToObject(type, node.GetValue<int>());
            }
            // Only arrays are read back from JSON arrays here; Unity's JsonUtility also fills
            // List<T> fields.
            if (type.IsArray)
            {
                JsonArray items = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) { array.SetValue(read(items[i], type.GetElementType()), i); }
                return array;
            }
            object obj = Activator.CreateInstance(type, true);
            fill(node.AsObject(), obj);
            return obj;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex < Engine.buildIndex.Length ? Engine.buildIndex[sceneBuildIndex] : "scene " + sceneBuildIndex);
        }
        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
