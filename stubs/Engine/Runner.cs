// Stand-in for the Unity player loop: builds scenes from the plain-text scene list, calls the scripts'
// Awake/OnEnable/Start/Update/OnDisable/OnDestroy, resumes coroutines and keeps the engine clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace EngineHost
{
    public static class Runner
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Each frame advances the engine clock by this fixed amount, whatever real time passes,
        /// unlike Unity's measured frame time. WaitForSeconds and delayed Destroy are timed against
        /// this clock.
        /// </summary>
        public static float Step = 0.02f;
        public static event Action OnFrame;
        public static event Action<string> Said;
        public static bool Echo;
        public static readonly List<string> Reports = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static string CurrentScene = "";
        public static int SceneFrame;
        public static string PrefsFile;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<UnityEngine.Object, float>> doomed = new List<KeyValuePair<UnityEngine.Object, float>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static bool building;
        internal static float time;
        internal static int frame;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) go.destroyed = true;
            objects.Clear(); coroutines.Clear(); doomed.Clear(); keysDown.Clear();
            Reports.Clear(); Errors.Clear();
            pendingScene = null; CurrentScene = ""; time = 0f; frame = 0;
            PlayerPrefs.Clear();
        }

        public static void Report(string line)
        {
            Reports.Add(line);
            Said?.Invoke(line);
            if (Echo) Console.WriteLine(line);
        }

        internal static void Error(string where, Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string line = where + ": " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Errors.Add(line);
            Console.Error.WriteLine("error in " + line);
        }

        // ---- frames ----
        public static void Frame()
        {
            frame++;
            time += Step;
            OnFrame?.Invoke();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    object r = Call(b, "Start");
                    if (r is IEnumerator routine) StartCoroutine(b, routine);
                }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update");
            foreach (Coroutine co in coroutines.ToList()) if (!co.done && Ready(co)) Advance(co);
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate");
            foreach (var d in doomed.ToList()) if (d.Value <= time) { doomed.Remove(d); DestroyNow(d.Key); }
            keysDown.Clear();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; BuildScene(s); }
        }

        public static void RunSeconds(float seconds)
        {
            float end = time + seconds;
            while (time < end - Step / 2) Frame();
        }
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f)
        {
            float end = time + maxSeconds;
            while (!condition())
            {
                if (time >= end) return false;
                Frame();
                if (pendingHttp > 0) System.Threading.Thread.Sleep(1);
            }
            return true;
        }
        internal static int pendingHttp;

        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void SetFocus(bool focus)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.isActiveAndEnabled).ToList())
            {
                Call(b, "OnApplicationFocus", focus);
                Call(b, "OnApplicationPause", !focus);
            }
        }

        // ---- objects ----
        public static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToList(); }
        public static List<GameObject> ActiveObjects() { return objects.Where(o => o.activeInHierarchy).ToList(); }
        static IEnumerable<MonoBehaviour> Behaviours() { return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()); }
        public static T Find<T>() where T : Component { return AllObjects().SelectMany(o => o.components).OfType<T>().FirstOrDefault(); }
        public static GameObject FindAny(string name) { return AllObjects().FirstOrDefault(o => o.name == name); }

        internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Runner).Assembly; }
        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            if (building || !(c is MonoBehaviour b) || !c.gameObject.activeInHierarchy) return;
            Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (GameObject o in Hierarchy(go))
            {
                if (o != go && !o.active) continue;
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) Wake(b);
                    else if (b.enabled) { StopAllCoroutines(b); Call(b, "OnDisable"); }
                }
            }
        }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform t in go.transform.children.ToList())
                if (t.gameObject.active) foreach (GameObject c in Hierarchy(t.gameObject)) yield return c;
        }

        internal static void EnabledChanged(Behaviour b, bool on)
        {
            if (!(b is MonoBehaviour m)) return;
            if (on) Wake(m); else Call(m, "OnDisable");
        }

        internal static void DestroyLater(UnityEngine.Object o, float t) { doomed.Add(new KeyValuePair<UnityEngine.Object, float>(o, time + t)); }

        static void DestroyNow(UnityEngine.Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.isActiveAndEnabled) Call(b, "OnDisable");
                    if (b.awoken) Call(b, "OnDestroy");
                    b.destroyed = true;
                }
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.isActiveAndEnabled) Call(b, "OnDisable");
                    if (b.awoken) Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // ---- messages ----
        internal static object Call(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = Message(b.GetType(), method, args.Length);
            if (m == null) return null;
            try { return m.Invoke(b, args); }
            catch (Exception e) { Error(b.GetType().Name + "." + method, e); return null; }
        }

        static MethodInfo Message(Type type, string method, int argCount)
        {
            string key = type.FullName + "." + method + "/" + argCount;
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == argCount);
                messages[key] = m;
            }
            return m;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.owner.destroyed) { co.done = true; return false; }
            switch (co.waitingOn)
            {
                case float due: return time >= due;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                case int f: return frame > f;
                default: return true;
            }
        }

        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Error(co.owner.GetType().Name + " coroutine", e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.waitingOn = time + w.seconds;
                else if (y is Coroutine || y is AsyncOperation) co.waitingOn = y;
                else co.waitingOn = frame;
                return;
            }
            co.done = true;
        }

        static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == owner) co.done = true;
        }

        // ---- scenes ----
        internal static void LoadScene(string name) { pendingScene = name; }

        public static void LoadSceneNow(string name)
        {
            pendingScene = null;
            BuildScene(name);
        }

        static void BuildScene(string name)
        {
            // Every root object is destroyed. Nothing is spared the way Unity keeps
            // DontDestroyOnLoad objects across scene loads.
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            List<SceneList.Entry> entries = SceneList.Get(name);
            CurrentScene = name;
            SceneFrame = frame;
            building = true;
            var made = new List<KeyValuePair<GameObject, SceneList.Entry>>();
            var stack = new List<GameObject>();
            foreach (SceneList.Entry e in entries)
            {
                GameObject go = new GameObject(e.Name);
                while (stack.Count > e.Depth) stack.RemoveAt(stack.Count - 1);
                if (stack.Count > 0) go.transform.SetParent(stack[stack.Count - 1].transform, false);
                stack.Add(go);
                foreach (string s in e.Scripts) go.AddComponent(SceneList.ScriptType(s));
                go.active = !e.Inactive;
                made.Add(new KeyValuePair<GameObject, SceneList.Entry>(go, e));
            }
            foreach (var pair in made)
                foreach (MonoBehaviour b in pair.Key.components.OfType<MonoBehaviour>().ToList()) Fill(b, pair.Value);
            building = false;
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) if (!b.awoken) Wake(b);
            if (Echo) Console.WriteLine("scene: " + name);
        }

        static void Fill(MonoBehaviour b, SceneList.Entry entry)
        {
            for (Type t = b.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    Type ft = f.FieldType;
                    object cur = f.GetValue(b);
                    if (entry.Refs.TryGetValue(f.Name, out string target)) { f.SetValue(b, Resolve(ft, target, false)); continue; }
                    if (ft == typeof(string)) { if (cur == null) f.SetValue(b, ""); continue; }
                    if (ft.IsArray)
                    {
                        Type et = ft.GetElementType();
                        if (cur != null && ((Array)cur).Length > 0) continue;
                        int n = entry.Arrays.TryGetValue(f.Name, out int len) ? len : 0;
                        Array arr = Array.CreateInstance(et, n);
                        if (typeof(UnityEngine.Object).IsAssignableFrom(et))
                            for (int i = 0; i < n; i++) arr.SetValue(Resolve(et, f.Name + "[" + i + "]", true), i);
                        f.SetValue(b, arr);
                        continue;
                    }
                    if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        if (cur == null) f.SetValue(b, Activator.CreateInstance(ft));
                        continue;
                    }
                    // Resolve fills a still-empty object field by the field's name: an object of
                    // that name, any matching script in the scene, or a new object or asset. Unity
                    // leaves unassigned references null.
                    if (!typeof(UnityEngine.Object).IsAssignableFrom(ft) || (cur is UnityEngine.Object o && o != null)) continue;
                    f.SetValue(b, Resolve(ft, f.Name, false));
                }
        }

        static object Resolve(Type ft, string name, bool makeScript)
        {
            GameObject named = FindAny(name);
            if (ft == typeof(GameObject)) return named ?? new GameObject(name);
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (IsEngineType(ft)) return (named ?? new GameObject(name)).GetComponent(ft);
                Component own = named?.components.FirstOrDefault(c => ft.IsInstanceOfType(c));
                if (own != null) return own;
                Component any = AllObjects().SelectMany(o => o.components).FirstOrDefault(c => ft.IsInstanceOfType(c));
                if (any != null && !makeScript) return any;
                if (!makeScript) return null;
                return (named ?? new GameObject(name)).AddComponent(ft);
            }
            if (ft.IsAbstract) return null;
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(ft, true);
            asset.name = name;
            return asset;
        }

        // ---- Instantiate ----
        internal static UnityEngine.Object Clone(UnityEngine.Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (GameObject go in Hierarchy(copy))
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            return original is GameObject ? copy : (UnityEngine.Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            bool was = building;
            building = true;
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            Transform st = source.transform, ct = copy.transform;
            ct.localPosition = st.localPosition; ct.localScale = st.localScale; ct.localRotation = st.localRotation;
            // Only position, rotation, scale and, for a RectTransform, sizeDelta are copied. Other
            // transform state stays as the new object made it, whereas Unity's Instantiate copies
            // the whole transform.
            if (st is RectTransform sr && ct is RectTransform cr) cr.sizeDelta = sr.sizeDelta;
            map[source] = copy; map[st] = ct;
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", AnyInstance);
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone makes a shallow copy: arrays, lists and other reference fields
                // stay shared with the original unless Remap swaps them for a cloned object.
                // Non-serialized fields are copied too, whereas Unity's Instantiate builds fresh
                // copies of serialized data.
                Component cc = (Component)clone.Invoke(c, null);
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children.ToList())
                CloneTree(child.gameObject, map).transform.SetParent(ct, false);
            building = was;
            return copy;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (f.IsStatic || f.IsInitOnly) continue;
                    object v = f.GetValue(c);
                    if (v != null && map.TryGetValue(v, out object nv)) f.SetValue(c, nv);
                }
        }
    }

    /// <summary>The player's scene list: one plain text file naming each scene's objects and scripts.</summary>
    public static class SceneList
    {
        public class Entry
        {
            public string Name;
            public int Depth;
            public bool Inactive;
            public List<string> Scripts = new List<string>();
            public Dictionary<string, int> Arrays = new Dictionary<string, int>();
            public Dictionary<string, string> Refs = new Dictionary<string, string>();
        }

        static readonly Dictionary<string, List<Entry>> scenes = new Dictionary<string, List<Entry>>();
        public static string FirstScene;

        public static void Load(string path)
        {
            scenes.Clear();
            FirstScene = null;
            List<Entry> current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                if (line.StartsWith("scene "))
                {
                    string name = line.Substring(6).Trim();
                    current = new List<Entry>();
                    scenes[name] = current;
                    if (FirstScene == null) FirstScene = name;
                    continue;
                }
                Entry e = new Entry { Depth = (line.Length - line.TrimStart().Length) / 2 };
                line = line.Trim();
                if (line.StartsWith("!")) { e.Inactive = true; line = line.Substring(1); }
                int colon = line.IndexOf(": ");
                if (line.EndsWith(":")) colon = line.Length - 1;
                e.Name = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                if (colon >= 0)
                    foreach (string word in line.Substring(colon + 1).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int eq = word.IndexOf('=');
                        if (eq > 0 && word[eq + 1] == '@') e.Refs[word.Substring(0, eq)] = word.Substring(eq + 2);
                        else if (eq > 0) e.Arrays[word.Substring(0, eq)] = int.Parse(word.Substring(eq + 1));
                        else e.Scripts.Add(word);
                    }
                current.Add(e);
            }
        }

        internal static List<Entry> Get(string scene)
        {
            if (!scenes.TryGetValue(scene, out List<Entry> list))
            {
                Console.Error.WriteLine("scene list has no scene '" + scene + "'");
                return new List<Entry>();
            }
            return list;
        }

        internal static Type ScriptType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name, false);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            Type loaded = Assembly.Load("Ludo").GetType(name, false);
            if (loaded == null) throw new InvalidOperationException("no script named " + name);
            return loaded;
        }
    }
}
