// Stand-in for the Unity engine's player loop, scene loading and resources. EngineHost is the
// host's side: it steps frames, registers scene builders and Resources objects, and feeds physics
// contacts. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool assetMode;
        static int loading;
        static int frameCount;
        static float fixedTime;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Errors and exceptions logged since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>Ends every object, saved value and pending call, and sets the clocks back.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyTree(go);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            resources.Clear();
            PlayerPrefs.DeleteAll();
            Errors.Clear();
            Time.time = Time.unscaledTime = Time.deltaTime = fixedTime = 0;
            Time.timeScale = 1;
            Application.loadedLevelName = string.Empty;
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>
        /// Builds a prefab: objects made inside build are assets that never run until instantiated.
        /// </summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            assetMode = true;
            try { resources[path] = build(); }
            finally { assetMode = false; }
        }

        internal static Object Resource(string path)
        {
            if (resources.TryGetValue(path, out Object found)) return found;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }

        /// <summary>Ends every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        internal static void LoadScene(string name)
        {
            foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.keep).ToList()) Object.Destroy(go);
            Application.loadedLevelName = name;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' is not registered with the host");
                return;
            }
            int first = objects.Count;
            loading++;
            try { build(); }
            finally { loading--; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.transform.parent == null) Awaken(go);
        }

        /// <summary>The loaded objects that have no parent.</summary>
        public static GameObject[] Roots() { return Live().Where(go => go.transform.parent == null).ToArray(); }

        internal static IEnumerable<GameObject> Live() { return objects.Where(go => !go.destroyed && !go.asset); }

        internal static void DestroyTree(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) DestroyTree(child.gameObject);
        }

        /// <summary>Awake for the components of an active, loaded object and its active children.</summary>
        internal static void Awaken(GameObject go)
        {
            if (loading > 0 || go.asset || go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
            foreach (Transform child in go.transform.children.ToList()) Awaken(child.gameObject);
        }

        /// <summary>
        /// Calls a method by name with one argument or none; exceptions are logged, as Unity does.
        /// </summary>
        internal static bool Call(Component target, string name, object value)
        {
            MethodInfo method = Method(target.GetType(), name);
            if (method == null) return false;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            try
            {
                if (parameters.Length == 1)
                {
                    Type type = parameters[0].ParameterType;
                    if (value == null) args[0] = parameters[0].HasDefaultValue ? parameters[0].DefaultValue : null;
                    else args[0] = type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
                }
                method.Invoke(target, args);
            }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
            return true;
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>
        /// One frame of dt seconds of unscaled time: Start, FixedUpdate at fixed steps with the
        /// Rigidbody moves, Update, due Invokes and coroutines, then removal of destroyed objects.
        /// </summary>
        public static void Step(float dt)
        {
            frameCount++;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (Behaviours().Any(mb => !mb.started))
                foreach (MonoBehaviour mb in Behaviours().Where(mb => !mb.started).ToList())
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            Time.deltaTime = Time.fixedDeltaTime;
            // Unlike Unity, nothing like Time.maximumDeltaTime caps the fixed steps, so one long
            // dt runs every FixedUpdate it covers.
            for (fixedTime += frameDelta; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Send("FixedUpdate");
                foreach (Rigidbody body in Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Rigidbody>()).ToList())
                    body.Move(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            Send("Update");
            foreach (Pending p in invokes.OrderBy(p => p.due).ToList())
                if (p.owner.destroyed || p.due <= Time.time)
                {
                    invokes.Remove(p);
                    if (!p.owner.destroyed) Call(p.owner, p.method, null);
                }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame == frameCount || c.wait is float due && due > Time.time) continue;
                else if (!Advance(c)) coroutines.Remove(c);
            }
            objects.RemoveAll(go => go.destroyed);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(mb => mb.enabled && mb.awoken && !mb.destroyed);
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Behaviours().ToList())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message, null);
        }

        /// <summary>One step of a coroutine; false once it has ended.</summary>
        internal static bool Advance(Coroutine c)
        {
            if (c.wait is WWW www) www.Wait();
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            c.frame = frameCount;
            // Any other yielded value resumes at the next frame's step, while Unity resumes a
            // WaitForEndOfFrame at the end of the same frame.
            c.wait = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : c.routine.Current;
            return true;
        }

        /// <summary>A trigger contact: OnTriggerEnter or OnTriggerExit on obj with other's collider.</summary>
        public static void Trigger(GameObject obj, GameObject other, bool enter)
        {
            // Only obj gets the message here, through SendMessage; Unity sends trigger messages to
            // the scripts on both objects of the contact.
            obj.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>The collider a wheel stands on, or null when it leaves the ground.</summary>
        public static void Ground(WheelCollider wheel, Collider ground) { wheel.ground = ground; }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledTime;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Resources
    {
        /// <summary>An object the host registered under path, else a text file under Resources/.</summary>
        public static Object Load(string path) { return EngineHost.Resource(path); }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;
        /// <summary>
        /// Always English here, while Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public enum SystemLanguage { English }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is built during this call, before it returns; Unity finishes a LoadScene in
        /// the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName); }
    }
}
