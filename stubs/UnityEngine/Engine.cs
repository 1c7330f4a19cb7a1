// Stand-in for the Unity engine's player loop: object lifetimes, messages found by name (Awake,
// Start, FixedUpdate, Update, LateUpdate, trigger and collision messages, OnRenderImage),
// coroutines, Invoke, Instantiate's copying, end-of-frame destroys and scene loads. The host
// program calls Frame() once per frame, as Unity's player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where Debug, Application and Social print their lines.</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>Exceptions thrown by the game's messages and coroutines, as Unity logs them.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<GameObject> dormant = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour target, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static string pendingScene;
        static int suspend, frame;
        static bool buildingAssets;
        internal static string activeScene = "";
        internal static double time;

        internal static void Print(string line) { Output.WriteLine(line); }

        // ---- host-facing ----

        /// <summary>Names a scene (its build index is the order of the calls) and what builds it.</summary>
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        /// <summary>Objects made inside build are assets (prefabs): they get no messages.</summary>
        public static void BuildAssets(Action build)
        {
            buildingAssets = true;
            try { build(); } finally { buildingAssets = false; }
        }

        /// <summary>Every live object, in hierarchy order, inactive ones included.</summary>
        public static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in Tree(root)) yield return go;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        /// <summary>One frame of dt seconds, in Unity's order; true when it ended in a scene load.</summary>
        public static bool Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            while (RunStarts()) { }
            // FixedUpdate is sent once per frame with that frame's own delta in this stub, whereas
            // Unity sends it zero or more times per frame at a fixed time step.
            Broadcast("FixedUpdate");
            Physics.Step();
            Broadcast("Update");
            StepCoroutines();
            Broadcast("LateUpdate");
            Render();
            ProcessDestroys();
            // An async load finishes in the same frame in which its allowSceneActivation is true,
            // whereas Unity spreads the load over later frames.
            foreach (AsyncOperation op in loading.ToArray())
                if (op.allowSceneActivation) { loading.Remove(op); pendingScene = op.scene; op.progress = 1; op.isDone = true; }
            bool load = pendingScene != null;
            if (load) LoadNow();
            Input.EndFrame();
            return load;
        }

        /// <summary>Drops every object, scene and pending work, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear(); dormant.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            contacts.Clear(); scenes.Clear(); loading.Clear(); Exceptions.Clear();
            pendingScene = null; activeScene = ""; time = 0; Time.timeScale = 1;
            Input.acceleration = Vector3.zero; Input.EndFrame();
            Resources.Clear();
            Application.targetFrameRate = -1;
            Application.quitRequested = false;
        }

        // ---- lifetimes ----

        internal static void Created(GameObject go)
        {
            if (buildingAssets) { go.asset = true; return; }
            if (suspend > 0) { dormant.Add(go); return; }
            go.live = true;
            roots.Add(go);
        }

        internal static void RootAdded(GameObject go) { if (go.live && !roots.Contains(go)) roots.Add(go); }

        internal static void RootRemoved(GameObject go) { roots.Remove(go); }

        static void SetLive(GameObject go)
        {
            go.live = true;
            foreach (Transform child in go.transform.children) SetLive(child.gameObject);
        }

        internal static void MakeLive(GameObject go)
        {
            if (suspend > 0) return;
            SetLive(go);
            if (go.transform.parent == null) RootAdded(go);
            AwakeTree(go);
        }

        static void AwakeTree(GameObject root)
        {
            foreach (GameObject go in Tree(root).ToList())
                foreach (Component c in go.components.ToArray())
                    if (!c.awoken && !c.destroyed && go.activeInHierarchy) { c.awoken = true; Call(c, "Awake"); }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.live && suspend == 0 && c.gameObject.activeInHierarchy) { c.awoken = true; Call(c, "Awake"); }
        }

        /// <summary>
        /// OnEnable and OnDisable are never sent by this stub, whereas Unity sends them to enabled
        /// behaviours whenever their object's activity changes; here only the first activation
        /// brings Awake.
        /// </summary>
        internal static void ActivityChanged(GameObject go, bool was)
        {
            if (!go.live || suspend > 0) return;
            bool now = go.activeInHierarchy;
            if (!was && now) AwakeTree(go);
            else if (was && !now) coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
        }

        internal static void Destroy(Object o) { if (o) toDestroy.Add(o); }

        static void ProcessDestroys()
        {
            Object[] list = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (Object o in list) DestroyNow(o);
        }

        /// <summary>
        /// No OnDestroy message is sent here, whereas Unity sends it to each destroyed behaviour
        /// that had been awoken.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (o is Component c && !(o is Transform)) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            suspend++;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            suspend--;
            if (suspend == 0)
            {
                dormant.RemoveAll(g => map.ContainsKey(g));
                if (parent == null || parent.gameObject.live) MakeLive(copy);
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        /// <summary>Copies the fields Unity serializes (public or [SerializeField]); references into
        /// the copied tree point at the copies.</summary>
        static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (TryCopy(f.FieldType, f.GetValue(source), map, out object value)) f.SetValue(target, value);
                }
        }

        static bool TryCopy(Type type, object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value == null || value is string || type.IsValueType) return true;
            if (value is Object o) { result = map.TryGetValue(o, out Object m) ? m : o; return true; }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (!TryCopy(type.GetElementType(), array.GetValue(i), map, out object e)) return false;
                    copy.SetValue(e, i);
                }
                result = copy;
                return true;
            }
            // A UnityEvent comes out empty in the copy, whereas Unity's Instantiate copies its
            // persistent listeners.
            if (value is Events.UnityEventBase) { result = Activator.CreateInstance(value.GetType()); return true; }
            // Any other [Serializable] reference, a List<T> included, is handed to the copy as the
            // same object, whereas Unity's Instantiate gives the copy its own copy of it.
            return type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type);
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return messages[(type, name)] = m;
        }

        internal static object Call(Object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            string where = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print("error: " + e.GetType().Name + ": " + e.Message + " " + where);
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Call(c, name, arg);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Gather(root, list);
            return list;
        }

        static void Gather(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is MonoBehaviour b) list.Add(b);
            foreach (Transform child in go.transform.children) Gather(child.gameObject, list);
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy; }

        static bool RunStarts()
        {
            bool any = false;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    any = b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            return any;
        }

        static void Broadcast(string name)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (Runs(b)) Call(b, name);
        }

        static void Render()
        {
            // OnRenderImage gets two fresh, empty RenderTextures and nothing is drawn, whereas
            // Unity passes the camera's rendered image and the target that the method must fill.
            foreach (MonoBehaviour b in Behaviours())
                if (Runs(b) && b.GetComponent<Camera>() is Camera cam && cam.enabled)
                    Call(b, "OnRenderImage", new RenderTexture(), new RenderTexture());
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            if (Advance(co)) coroutines.Add(co);
            return co;
        }

        static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e) { Report(e); return false; }
            co.resumeFrame = frame + 1;
            // Only a WaitForSeconds delays by time; any other yielded value, a nested coroutine or
            // an AsyncOperation included, resumes on the next frame here, whereas Unity waits
            // until that coroutine or operation is done.
            co.resumeTime = co.routine.Current is WaitForSeconds w ? (float)(time + w.seconds) : 0;
            return true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (frame < co.resumeFrame || time + 1e-4 < co.resumeTime || !coroutines.Contains(co)) continue;
                if (!Advance(co)) coroutines.Remove(co);
            }
            foreach (var inv in invokes.ToArray())
                if (time + 1e-4 >= inv.time)
                {
                    invokes.Remove(inv);
                    if (!inv.target.destroyed) Call(inv.target, inv.method);
                }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay) { invokes.Add((target, method, time + delay)); }

        internal static void CancelInvoke(MonoBehaviour target, string method) { invokes.RemoveAll(i => i.target == target && i.method == method); }

        // ---- scenes ----

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }

        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : null; }

        internal static void RequestScene(string name)
        {
            if (SceneIndex(name) < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else pendingScene = name;
        }

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            // The operation reports 0.9 from the start, whereas Unity's progress rises over frames
            // to 0.9 while activation is held back.
            var op = new AsyncOperation { scene = name, progress = 0.9f };
            if (SceneIndex(name) < 0) RequestScene(name);
            else loading.Add(op);
            return op;
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.ToArray())
                if (!root.keepOnLoad) DestroyNow(root);
            coroutines.RemoveAll(co => co.owner.destroyed);
            invokes.RemoveAll(inv => inv.target.destroyed);
            activeScene = name;
            suspend++;
            try { scenes[SceneIndex(name)].build(); } finally { suspend--; }
            GameObject[] made = dormant.Where(g => g.transform.parent == null).ToArray();
            dormant.Clear();
            foreach (GameObject go in made) { SetLive(go); RootAdded(go); }
            foreach (GameObject go in made.SelectMany(Tree).ToList()) AwakeTree(go);
            ProcessDestroys();
        }

        // ---- physics contacts ----

        internal static void Contacts(List<Collider> colliders)
        {
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))) continue;
                    if (a.Overlaps(b)) now[(a, b)] = trigger;
                }
            // Only Enter and Exit messages are sent; Unity also sends Stay messages on each
            // physics step while a contact lasts.
            foreach (var pair in now)
                if (!contacts.ContainsKey(pair.Key)) Touch(pair.Key.Item1, pair.Key.Item2, pair.Value, "Enter");
            foreach (var pair in contacts)
                if (!now.ContainsKey(pair.Key) && pair.Key.Item1.Alive && pair.Key.Item2.Alive) Touch(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
            contacts = now;
        }

        static void Touch(Collider a, Collider b, bool trigger, string phase)
        {
            if (trigger)
            {
                Send(a.gameObject, "OnTrigger" + phase, b);
                Send(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                Send(a.gameObject, "OnCollision" + phase, new Collision(b));
                Send(b.gameObject, "OnCollision" + phase, new Collision(a));
            }
        }

        internal static List<Collider> ActiveColliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }
    }
}
