// Stand-in for Unity's player loop, written from how src/ uses it: it keeps the live objects,
// sends Awake/OnEnable/Start/Update/LateUpdate/FixedUpdate/OnDisable/OnDestroy by name, runs
// coroutines, steps simulated time, loads scenes from the host's scene table and destroys
// objects at the end of the frame. The host (host/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> building;
        static float fixedAccumulator;

        /// <summary>The build's scene list, in build order: name and the builder that creates its objects.</summary>
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        /// <summary>Where Debug.Log, print and the host's screen lines go.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Length given to a null array field of engine objects that a builder left unset.</summary>
        public static Func<FieldInfo, int> PlaceholderArrayLength = f => 0;
        /// <summary>Called after every frame (the host feeds input through it).</summary>
        public static event Action FrameEnded;
        public static bool QuitRequested { get; internal set; }
        public static int FrameCount { get; private set; }

        public static void Log(string line) => Output(line);

        internal static void Register(GameObject go) => objects.Add(go);

        static bool IsPrefabbed(GameObject go) => go.transform.root.gameObject.isPrefab;

        public static IEnumerable<GameObject> LiveObjects() => objects.Where(o => !o.destroyed && !IsPrefabbed(o)).ToArray();

        /// <summary>Resets everything (each test starts from an empty world).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); delayedDestroys.Clear();
            Scenes.Clear(); building = null; fixedAccumulator = 0; FrameCount = 0;
            QuitRequested = false; FrameEnded = null;
            Time.Reset(); Input.Reset(); Physics.Reset();
            SceneManager.Reset();
        }

        // ---------- messages ----------
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type c = t; c != null && c != typeof(MonoBehaviour); c = c.BaseType)
            {
                m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) break;
            }
            methods[(t, name)] = m;
            return m;
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(mb, args);
                // Any message method that returns an IEnumerator, Awake and Update included, is
                // started as a coroutine here; Unity does so only for some messages, such as
                // Start, and never for Update.
                if (r is IEnumerator e) StartCoroutine(mb, e);
                return r;
            }
            catch (TargetInvocationException ex)
            {
                LogException(ex.InnerException);
                return null;
            }
        }

        public static void LogException(Exception ex)
        {
            if (ex is TargetInvocationException tie && tie.InnerException != null) ex = tie.InnerException;
            Output("[Exception] " + ex.GetType().Name + ": " + ex.Message + " " + FirstFrame(ex));
        }
        static string FirstFrame(Exception ex)
        {
            string st = ex.StackTrace ?? "";
            string line = st.Split('\n').FirstOrDefault(l => l.Contains(".cs:")) ?? st.Split('\n').FirstOrDefault() ?? "";
            return line.Trim();
        }

        static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { arg });
            return true;
        }

        /// <summary>Sends a message by name to every live, active MonoBehaviour of the object (triggers use it).</summary>
        public static void SendToObject(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabledFlag && go.activeInHierarchy) Send(mb, name, arg);
        }

        // ---------- building ----------
        /// <summary>Runs a scene builder: components added inside get their serialized fields'
        /// placeholders and then Awake/OnEnable, as a loaded scene's objects do.</summary>
        public static void Build(Action builder)
        {
            List<Component> outer = building;
            building = new List<Component>();
            try { builder(); }
            finally
            {
                List<Component> added = building;
                building = outer;
                foreach (Component c in added) Placeholders.Fill(c, added);
                Wake(added);
            }
        }

        static void Wake(List<Component> added)
        {
            foreach (Component c in added)
            {
                if (c is Collider col) Physics.Add(col);
                if (c is MonoBehaviour mb) behaviours.Add(mb);
            }
            foreach (Component c in added)
                if (c is MonoBehaviour mb && !mb.destroyed && mb.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabledFlag && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Send(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.enableSent)
            {
                mb.enableSent = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (building != null) { building.Add(c); return; }
            Wake(new List<Component> { c });
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (building != null || IsPrefabbed(go)) return;
            foreach (Transform t in Transform.Walk(go.transform))
            {
                if (t.gameObject.destroyed) continue;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed || !behaviours.Contains(mb)) continue;
                    if (active && t.gameObject.activeInHierarchy) Activate(mb);
                    else if (!active)
                    {
                        Deactivate(mb);
                        StopAll(mb);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || building != null || !behaviours.Contains(mb) || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabledFlag) Activate(mb); else Deactivate(mb);
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Instantiate: not a GameObject or Component");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> added = new List<Component>();
            GameObject copy = CopyTree(source, map, added);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            // While a scene builder runs, the copy's Awake and OnEnable wait until the builder
            // ends, whereas Unity's Instantiate sends them before it returns.
            if (building != null) building.AddRange(added); else Wake(added);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<Component> added)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfFlag = source.activeSelfFlag;
            map[source] = go;
            Transform st = source.transform, gt = go.transform;
            gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
            map[st] = gt;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = go.AddComponentInternal(c.GetType());
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                map[c] = n;
                added.Add(n);
            }
            foreach (Transform child in st.children)
                CopyTree(child.gameObject, map, added).transform.SetParent(gt, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform) return;
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == typeof(Engine).Assembly;
                    if (!serialized || f.IsInitOnly && t.Assembly != typeof(Engine).Assembly || f.FieldType == typeof(List<Coroutine>)) continue;
                    if (t.Assembly == typeof(Engine).Assembly && (f.Name == "owner" || f.Name == "awoken" || f.Name == "started" || f.Name == "enableSent")) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
                return n;
            }
            if (v is Array arr) return arr.Clone();
            // Lists, other class instances and the elements of non-Object arrays are shared
            // between the original and the copy here, whereas Unity's Instantiate rebuilds
            // serialized ones, so its copy gets its own list.
            return v;
        }

        // ---------- Destroy ----------
        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (delay > 0f) delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform removes the whole GameObject here; Unity refuses to
                // destroy a Transform and leaves the object in place.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && behaviours.Contains(mb))
            {
                Deactivate(mb);
                StopAll(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            if (c is Collider col) Physics.Remove(col);
            c.destroyed = true;
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy || owner.destroyed)
            {
                Log("[Error] Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            c.done = true;
            c.owner.coroutines.Remove(c);
            coroutines.Remove(c);
        }

        static void StopAll(MonoBehaviour mb)
        {
            foreach (Coroutine c in mb.coroutines.ToArray()) StopCoroutine(c);
        }

        // Runs the coroutine until its next wait.
        static void Step(Coroutine c)
        {
            c.wait = null;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); StopCoroutine(c); return; }
                if (c.done) return;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { StopCoroutine(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                c.wait = y ?? "frame";
                c.waitFrame = FrameCount;
                return;
            }
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && ready(c)) Step(c);
        }

        static bool ReadyInUpdate(Coroutine c)
        {
            if (c.wait is WaitForEndOfFrame || c.wait is WaitForFixedUpdate) return false;
            if (c.waitFrame == FrameCount) return false;
            if (c.wait is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
            if (c.wait is Coroutine other) return other.done;
            if (c.wait is AsyncOperation op) return op.isDone;
            return true;
        }

        // ---------- the frame ----------
        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.Advance();
            // Start comes before the first FixedUpdate, as in Unity.
            foreach (MonoBehaviour mb in Running())
                if (!mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (MonoBehaviour mb in Running()) Send(mb, "FixedUpdate");
                Physics.Step();
                Time.inFixed = false;
                Resume(c => c.wait is WaitForFixedUpdate);
            }
            foreach (MonoBehaviour mb in Running()) if (mb.started) Send(mb, "Update");
            Resume(ReadyInUpdate);
            foreach (MonoBehaviour mb in Running()) if (mb.started) Send(mb, "LateUpdate");
            SceneManager.ProcessLoads();
            Resume(c => c.wait is WaitForEndOfFrame);
            // Queued and due destroys run only after the end-of-frame coroutines above, so an
            // object destroyed this frame is still alive when they resume; Unity destroys it after
            // the Update loop, before those coroutines.
            for (int i = delayedDestroys.Count - 1; i >= 0; i--)
                if (delayedDestroys[i].Key <= Time.time)
                {
                    destroyQueue.Add(delayedDestroys[i].Value);
                    delayedDestroys.RemoveAt(i);
                }
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            Input.EndFrame();
            FrameEnded?.Invoke();
        }

        static IEnumerable<MonoBehaviour> Running() =>
            behaviours.ToArray().Where(mb => !mb.destroyed && mb.enabledFlag && mb.gameObject.activeInHierarchy);

        /// <summary>Runs frames for that much unscaled game time (or until the game quits).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        // ---------- scenes ----------
        internal static void DestroyForSingleLoad()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.persistent && !Placeholders.KeptWith(go))
                    DestroyNow(go);
            // Destroy calls still queued for objects that survive the load are dropped here, so
            // those objects stay alive, whereas Unity still destroys them at the end of the frame.
            destroyQueue.Clear();
        }
    }
}
