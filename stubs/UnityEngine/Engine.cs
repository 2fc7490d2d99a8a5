// Stand-in for the Unity engine's player loop (not the real UnityEngine): scenes, lifecycle
// messages, SendMessage, Invoke, coroutines, deferred Destroy, Instantiate and the 2D physics
// step. The host drives it frame by frame through Engine.Step and builds scenes in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this amount, scaled by Time.timeScale, so the frame
        /// delta never varies with the real frame rate as it does in Unity.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        public static Action<string> Output = Console.WriteLine;
        // The Android activity's answer to ContactUsControl, set by the host.
        public static bool ContactUsControl;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static object pendingScene;
        static float fixedAccumulator;

        class Invocation { public MonoBehaviour target; public string method; public float time; }
        class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float wakeTime; public int wakeFrame; }

        // ---- host side ----

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void RegisterResource(string path, Object obj) { resources[path] = obj; }
        internal static Object LoadResource(string path) { Object o; return resources.TryGetValue(path, out o) ? o : null; }

        // Takes a root object and its children out of the scene: Find does not see them and
        // they get no messages; Instantiate copies them into the scene.
        public static GameObject MakePrefab(GameObject go)
        {
            RemoveRoot(go);
            MarkPrefab(go.transform);
            return go;
        }
        static void MarkPrefab(Transform t)
        {
            t.gameObject.isPrefab = true;
            foreach (Transform c in t.children) MarkPrefab(c);
        }

        // Clears every object, scene, resource, saved pref and timer (a fresh run).
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear(); behaviours.Clear(); destroyQueue.Clear(); timedDestroys.Clear();
            invokes.Clear(); routines.Clear(); scenes.Clear(); resources.Clear();
            pendingScene = null; fixedAccumulator = 0; building = false;
            PlayerPrefs.DeleteAll();
            Time.Reset();
            Input.EndFrame(true);
            AudioListener.volume = 1;
            Physics.gravity = new Vector3(0, -9.81f, 0);
            ContactUsControl = false;
            Application.loadedLevel = -1;
            Application.loadedLevelName = "";
        }

        public static void LoadScene(object scene) { pendingScene = scene; }

        // One frame: Start, fixed steps, Update, coroutines and invokes, LateUpdate, then the
        // deferred destroys and a pending scene load.
        public static void Step()
        {
            Time.frameDelta = FrameTime * Time.timeScale;
            Time.time += Time.frameDelta;
            Time.frameCount++;
            Live(); // runs Start for behaviours that are new since the last frame
            fixedAccumulator += Time.frameDelta;
            bool fixedStep = false;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedStep = true;
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
                PhysicsStep();
                Time.inFixed = false;
            }
            foreach (MonoBehaviour b in Live()) Call(b, "Update");
            RunRoutines();
            RunInvokes();
            foreach (MonoBehaviour b in Live()) Call(b, "LateUpdate");
            EndOfFrame();
            Input.EndFrame(fixedStep);
        }

        // The host's input comes in a frame's Update, after the Start of every new behaviour.
        public static void StartNew() { Live(); }

        // Behaviours that get messages now; Start runs before a behaviour's first message.
        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.awoken || !b.enabledFlag || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                    if (b.destroyed || !b.enabledFlag || !b.gameObject.activeInHierarchy) continue;
                }
                list.Add(b);
            }
            return list;
        }

        /// <summary>
        /// Only moves each active body by its velocity, damped by drag; unlike Unity's 2D physics
        /// it applies no gravity and finds no contacts, which come only from the host through
        /// Contact.
        /// </summary>
        static void PhysicsStep()
        {
            float dt = Time.fixedDeltaTime;
            foreach (GameObject go in SceneObjects(false))
            {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb == null) continue;
                rb.velocity = rb.velocity * (1f / (1f + dt * rb.drag));
                go.transform.position += (Vector3)(rb.velocity * dt);
            }
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.target.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time + 1e-5f < inv.time) continue;
                invokes.Remove(inv);
                Call(inv.target, inv.method);
            }
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (Time.time + 1e-5f < r.wakeTime || Time.frameCount < r.wakeFrame) continue;
                Advance(r);
            }
        }

        static void Advance(Routine r)
        {
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Error(e); routines.Remove(r); return; }
                if (!more) { r.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                // Any other yield, such as WaitForEndOfFrame, WaitForFixedUpdate or the Coroutine
                // that StartCoroutine returns, resumes on the next frame, while Unity waits for
                // the end of the frame, the next fixed step or the end of that coroutine;
                // WaitForSeconds counts scaled Time.time, as in Unity.
                r.wakeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0;
                r.wakeFrame = Time.frameCount + 1;
                return;
            }
            routines.Remove(r);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }
        internal static void AddInvoke(MonoBehaviour b, string method, float delay) { invokes.Add(new Invocation { target = b, method = method, time = Time.time + delay }); }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<float, Object> kv in timedDestroys.ToArray())
            {
                if (Time.time + 1e-5f < kv.Key) continue;
                timedDestroys.Remove(kv);
                destroyQueue.Add(kv.Value);
            }
            FlushDestroys();
            if (pendingScene != null)
            {
                object scene = pendingScene;
                pendingScene = null;
                DoLoad(scene);
            }
        }

        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static void DoLoad(object scene)
        {
            int index = scene is int i ? i : scenes.FindIndex(s => s.Key == (string)scene);
            if (index < 0 || index >= scenes.Count) { Output("error: scene '" + scene + "' is not in the build"); return; }
            foreach (GameObject go in roots.ToArray()) if (!go.keptOnLoad) DestroyNow(go);
            behaviours.RemoveAll(b => b.gameObject.isPrefab); // the last scene's prefabs go with it
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].Key;
            Output("scene: " + scenes[index].Key);
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (GameObject go in roots.ToArray()) AwakeTree(go);
            // What Awake destroyed while the scene loaded is gone before any Start, as in Unity.
            FlushDestroys();
        }

        // ---- objects ----

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        // Every live scene object, depth first from the roots (prefabs excluded).
        internal static List<GameObject> SceneObjects(bool includeInactive)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Collect(root.transform, includeInactive, list);
            return list;
        }
        static void Collect(Transform t, bool includeInactive, List<GameObject> list)
        {
            if (t.destroyed || (!includeInactive && !t.gameObject.activeSelf)) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children) Collect(c, includeInactive, list);
        }

        public static GameObject Find(string name, bool includeInactive)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                foreach (GameObject root in roots)
                {
                    if (root.destroyed || root.name != path.Substring(0, slash) || (!includeInactive && !root.activeSelf)) continue;
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && (includeInactive || t.gameObject.activeInHierarchy)) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in SceneObjects(includeInactive)) if (go.name == name) return go;
            return null;
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            // Unity's serializer gives a script's public strings and arrays empty values, not null.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null || f.IsInitOnly) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            behaviours.Add(b);
            if (!building && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabledFlag && !b.onEnableSent && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableSent = true;
                Call(b, "OnEnable");
            }
        }

        static void AwakeTree(GameObject go)
        {
            if (go.destroyed || go.isPrefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b && !b.destroyed) Wake(b);
            foreach (Transform t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
        }

        static void DisableTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour b) Disable(b);
            foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) DisableTree(t.gameObject);
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b.onEnableSent) return;
            b.onEnableSent = false;
            Call(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (building || go.isPrefab) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) AwakeTree(go);
            if (!now && wasActive) DisableTree(go);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (building || b.gameObject.isPrefab || !b.gameObject.activeInHierarchy) return;
            if (b.enabledFlag) Wake(b);
            else Disable(b);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            if (t > 0) timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
                foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) DestroyNow(c);
                if (go.transform.parentT is not null) go.transform.parentT.children.Remove(go.transform);
                RemoveRoot(go);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    if (b.awoken) Call(b, "OnDestroy");
                    behaviours.Remove(b);
                    invokes.RemoveAll(i => i.target == (object)b);
                    routines.RemoveAll(r => r.owner == (object)b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (MethodInfo cand in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (cand.Name == name && cand.GetParameters().Length <= 1 && (m == null || cand.GetParameters().Length < m.GetParameters().Length)) m = cand;
            methods[key] = m;
            return m;
        }

        static bool Call(MonoBehaviour b, string name) { return Call(b, name, null, false); }
        static bool Call(MonoBehaviour b, string name, object arg, bool hasArg)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            if (ps.Length == 1 && hasArg && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
                args[0] = Convert.ChangeType(arg, ps[0].ParameterType);
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Error(e.InnerException ?? e); }
            catch (Exception e) { Error(e); }
            return true;
        }

        internal static void Error(Exception e)
        {
            string where = "";
            if (e.StackTrace != null)
            {
                string first = e.StackTrace.Split('\n')[0].Trim();
                where = " " + first;
            }
            Output("error: " + e.GetType().Name + ": " + e.Message + where);
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && Call(b, name, arg, hasArg)) received = true;
            if (!received) Output("error: SendMessage " + name + " has no receiver on " + go.name);
        }

        // The host's contact report: both objects' scripts get OnCollisionEnter2D.
        public static void Contact(GameObject a, GameObject b)
        {
            Collide(a, b);
            Collide(b, a);
        }
        static void Collide(GameObject go, GameObject other)
        {
            // Skips disabled scripts, while Unity sends collision messages to disabled behaviours
            // too.
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed && m.enabledFlag) Call(m, "OnCollisionEnter2D", new Collision2D(other), true);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (!(original is GameObject) && !(original is Component)) return original.Copy();
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source.transform, map);
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component from && !(from is Transform)) CopyFields(from, (Component)kv.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent is not null)
            {
                copy.transform.parentT = parent;
                parent.children.Add(copy.transform);
            }
            else AddRoot(copy);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (object o in map.Values) if (o is MonoBehaviour b) behaviours.Add(b);
            if (!building) AwakeTree(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(Transform t, Dictionary<object, object> map)
        {
            GameObject src = t.gameObject;
            GameObject go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.activeFlag = src.activeFlag;
            if (t is RectTransform srt) RectTransform.Replace(go).sizeDelta = srt.sizeDelta;
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            map[src] = go;
            map[t] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                if (c is Behaviour cb) ((Behaviour)n).enabledFlag = cb.enabledFlag;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in t.children)
            {
                if (child.destroyed) continue;
                GameObject cg = CopyTree(child, map);
                cg.transform.parentT = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // Copies every field, private ones included, so a copy keeps the original's runtime
            // state, while Unity's Instantiate copies only serialized fields and leaves the rest
            // at their initial values.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            if (v is Object) return v;
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is ICloneable c) return c.Clone();
            // Anything that is neither an array nor ICloneable, such as a List, is shared by the
            // original and the copy, while Unity gives the copy its own serialized list.
            return v;
        }
    }
}
