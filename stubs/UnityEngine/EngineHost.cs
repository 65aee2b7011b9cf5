/*
 * Stand-in for the Unity player around the game's scripts, outside Unity's names: it holds the
 * scene, sends the activation and frame messages (Awake, OnEnable, Start, FixedUpdate, Update,
 * LateUpdate, OnDisable), runs coroutines, copies and destroys objects, loads registered scenes
 * and stage bundles, and lets the example and the tests advance frames, give input, NGUI and
 * physics events, set the platform and start parameters, and clear everything between runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Task> pendingRequests = new List<Task>();
        internal static readonly List<WWW> downloads = new List<WWW>();
        internal static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();
        internal static string pendingLevel;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> bundles = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        static int deferActivation;
        static readonly List<GameObject> deferred = new List<GameObject>();
        static int frame;

        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> nextKeysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<int> mouseHeld = new HashSet<int>();
        internal static readonly HashSet<int> mouseUp = new HashSet<int>();
        static readonly HashSet<int> nextMouseUp = new HashSet<int>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static Vector3 mousePosition;
        internal static Vector3 acceleration;

        public static RuntimePlatform platform;
        public static bool isEditor;
        public static string srcValue;
        public static string dataPath;
        public static SystemLanguage systemLanguage;
        public static int screenWidth;
        public static int screenHeight;
        /// <summary>Seconds of game time a frame lasts at time scale 1.</summary>
        public static float frameTime;
        /// <summary>Unscaled seconds of the current frame (NGUI's tweens ignore the time scale).</summary>
        public static float realDeltaTime;
        /// <summary>Print the game's log lines to standard error as they come (on unless a host turns it off).</summary>
        public static bool echo = true;

        public static readonly List<string> log = new List<string>();
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static readonly List<string> levelsLoaded = new List<string>();
        public static readonly List<string> openedUrls = new List<string>();

        static EngineHost() { Reset(); }

        /// <summary>Clears the scene, prefs, time, input and registrations.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) MarkDestroyed(go);
            roots.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingRequests.Clear();
            downloads.Clear();
            pendingOperations.Clear();
            pendingLevel = null;
            scenes.Clear();
            bundles.Clear();
            deferActivation = 0;
            deferred.Clear();
            keysHeld.Clear();
            keysDown.Clear();
            nextKeysDown.Clear();
            axes.Clear();
            mouseHeld.Clear();
            mouseUp.Clear();
            nextMouseUp.Clear();
            touches.Clear();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
            log.Clear();
            exceptions.Clear();
            levelsLoaded.Clear();
            openedUrls.Clear();
            PlayerPrefs.DeleteAll();
            platform = RuntimePlatform.LinuxPlayer;
            isEditor = false;
            srcValue = string.Empty;
            dataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Data");
            systemLanguage = SystemLanguage.English;
            screenWidth = 1024;
            screenHeight = 576;
            frameTime = 0.02f;
            frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Application.backgroundLoadingPriority = ThreadPriority.Normal;
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
            RenderSettings.flareStrength = 1;
            RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
            RenderSettings.fogDensity = 0.01f;
            RenderSettings.fogEndDistance = 300;
            RenderSettings.fogStartDistance = 0;
            RenderSettings.haloStrength = 0.5f;
            RenderSettings.skybox = null;
        }

        #region frames

        /// <summary>One frame: Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, destruction.</summary>
        public static void Frame()
        {
            try { Task.WaitAll(pendingRequests.ToArray(), 10000); } catch (AggregateException) { }
            pendingRequests.Clear();
            frame++;
            realDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            keysDown.Clear();
            keysDown.UnionWith(nextKeysDown);
            nextKeysDown.Clear();
            mouseUp.Clear();
            mouseUp.UnionWith(nextMouseUp);
            nextMouseUp.Clear();

            // Every pending scene operation loads in full in the first frame after it is queued. A
            // real Unity load spreads its progress over frames in the background.
            foreach (AsyncOperation operation in pendingOperations.ToArray())
            {
                pendingOperations.Remove(operation);
                operation.load();
                operation.isDone = true;
            }
            foreach (WWW download in downloads.ToArray())
            {
                // Progress grows by a fixed quarter each frame, whatever the bundle's size. A
                // download is therefore done after four frames, for example 0.25, 0.5, 0.75 and
                // then 1.0. A real download's progress depends on the network.
                download.bundleProgress += 0.25f;
                if (download.bundleProgress >= 1f) downloads.Remove(download);
            }

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects(false)) behaviours.AddRange(go.GetComponents<MonoBehaviour>());
            foreach (MonoBehaviour b in behaviours)
            {
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per frame, or not at all while timeScale is 0, and
                // WaitForFixedUpdate coroutines resume once with it. Unity steps FixedUpdate on
                // its own fixed timestep, which can mean zero or several calls within one frame.
                foreach (MonoBehaviour b in behaviours) if (Runs(b) && b.started) Call(b, "FixedUpdate");
                Resume(c => c.waitingOn is WaitForFixedUpdate, false);
            }
            foreach (MonoBehaviour b in behaviours) if (Runs(b) && b.started) Call(b, "Update");
            Resume(c => c.waitingOn is WaitForSeconds ? Time.time >= c.resumeAt
                : c.waitingOn is AsyncOperation ? ((AsyncOperation)c.waitingOn).isDone
                : c.waitingOn is WWW ? ((WWW)c.waitingOn).isDone
                : !(c.waitingOn is YieldInstruction), false);
            foreach (MonoBehaviour b in behaviours) if (Runs(b) && b.started) Call(b, "LateUpdate");
            Resume(c => c.waitingOn is WaitForEndOfFrame, true);

            foreach (Object o in destroyQueue.ToArray())
            {
                destroyQueue.Remove(o);
                DestroyNow(o);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject go in roots.ToArray()) DestroyNow(go);
                BuildScene(level);
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        /// <summary>Runs frames covering that many seconds at the current frame time.</summary>
        public static void Seconds(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / frameTime - 1e-4));
        }

        /// <summary>Runs frames until the condition holds; false if it did not within maxFrames.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.isDestroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo method = FindMessage(b.GetType(), name);
            if (method != null && method.GetParameters().Length == 0) Invoke(b, method, null);
        }

        #endregion

        #region scene

        /// <summary>Objects of the scene, depth first; stage bundle assets are not part of it.</summary>
        internal static List<GameObject> SceneObjects(bool includeInactive)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Collect(root.transform, includeInactive, result);
            return result;
        }

        static void Collect(Transform t, bool includeInactive, List<GameObject> result)
        {
            GameObject go = t.gameObject;
            if (go.isDestroyed || go.isAsset || (!includeInactive && !go.activeSelf)) return;
            result.Add(go);
            foreach (Transform child in t.children.ToArray()) Collect(child, includeInactive, result);
        }

        /// <summary>
        /// Sends Awake (once) and OnEnable or OnDisable to the MonoBehaviours below go whose state
        /// changed, or to the one component given.
        /// </summary>
        internal static void UpdateActivation(GameObject go, Component only = null)
        {
            if (deferActivation > 0)
            {
                deferred.Add(go);
                return;
            }
            List<Transform> tree = new List<Transform>();
            tree.Add(go.transform);
            for (int i = 0; only == null && i < tree.Count; i++) tree.AddRange(tree[i].children);
            foreach (Transform t in tree)
            {
                foreach (Component c in only == null ? t.gameObject.components.ToArray() : new Component[] { only })
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null || b.isDestroyed) continue;
                    if (t.gameObject.activeInHierarchy && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    bool on = b.enabled && t.gameObject.activeInHierarchy && !b.isDestroyed;
                    if (on && !b.enableNotified)
                    {
                        b.enableNotified = true;
                        Call(b, "OnEnable");
                    }
                    else if (!on && b.enableNotified)
                    {
                        b.enableNotified = false;
                        Call(b, "OnDisable");
                    }
                    if (!t.gameObject.activeInHierarchy) StopCoroutines(b, null);
                }
            }
        }

        /// <summary>Runs create with Awake and OnEnable held back until all it makes is in place.</summary>
        public static void Build(Action create)
        {
            deferActivation++;
            try { create(); }
            finally { deferActivation--; }
            if (deferActivation > 0) return;
            GameObject[] touched = deferred.ToArray();
            deferred.Clear();
            foreach (GameObject go in touched) UpdateActivation(go);
        }

        internal static GameObject BuildAsset(Func<GameObject> create)
        {
            GameObject asset = null;
            Build(() =>
            {
                asset = create();
                roots.Remove(asset);
                asset.isAsset = true;
            });
            return asset;
        }

        /// <summary>A scene that Application.LoadLevel and LoadLevelAdditiveAsync can load by name.</summary>
        public static void RegisterScene(string name, Action create) { scenes[name] = create; }

        /// <summary>A stage bundle file whose main asset WWW.assetBundle gives, downloaded over four frames.</summary>
        public static void RegisterBundle(string fileName, Func<GameObject> create) { bundles[fileName] = create; }

        internal static void BuildScene(string name)
        {
            Action create;
            if (scenes.TryGetValue(name, out create)) Build(create);
            else Debug.LogError("Level '" + name + "' couldn't be loaded.");
        }

        internal static void GameObjectCreated(GameObject go)
        {
            if (deferActivation > 0) deferred.Add(go);
        }

        static void DestroyNow(Object o)
        {
            if (o.isDestroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                Transform parent = go.transform.parent;
                if (parent != null) parent.children.Remove(go.transform);
                else roots.Remove(go);
                MarkDestroyed(go);
                return;
            }
            Component c = (Component)o;
            MarkDestroyed(c);
            c.gameObject.components.Remove(c);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components) MarkDestroyed(c);
            go.isDestroyed = true;
        }

        /// <summary>OnDisable when it was enabled, its coroutines stopped, and it compares equal to null.</summary>
        static void MarkDestroyed(Component c)
        {
            // Only OnDisable is sent to a behaviour being destroyed. Unity would also send it
            // OnDestroy, which this host never calls.
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.enableNotified)
            {
                b.enableNotified = false;
                Call(b, "OnDisable");
            }
            if (b != null) StopCoroutines(b, null);
            c.isDestroyed = true;
        }

        /// <summary>
        /// Copies a hierarchy with its components and their public fields; references into the
        /// original point at the copy's own parts. The copy is a root named "…(Clone)".
        /// </summary>
        internal static Object Clone(Object original)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                }
            });
            return component != null ? map[component] : copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelfValue;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour) ((Behaviour)copy).enabled = ((Behaviour)source).enabled;
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    object value = f.GetValue(source);
                    // Only public, writable fields are copied, and a reference of another class
                    // type is left at its default. Unity's Instantiate also copies private fields
                    // marked for serialization and makes its own copies of serializable class
                    // instances. Those stay default here, while arrays and lists are rebuilt with
                    // their references remapped.
                    if (value is Delegate || (value != null && !(value is string) && !f.FieldType.IsValueType && !(value is Object) && !(value is IList))) continue;
                    f.SetValue(copy, Remap(value, map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        #endregion

        #region messages and coroutines

        internal static MethodInfo FindMessage(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (messages.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            messages[key] = found;
            return found;
        }

        internal static void Invoke(MonoBehaviour target, MethodInfo method, object value)
        {
            object[] args = null;
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                if (value == null && type.IsValueType) value = Activator.CreateInstance(type);
                else if (value != null && !type.IsInstanceOfType(value) && value is IConvertible && type.IsPrimitive) value = Convert.ChangeType(value, type);
                args = new object[] { value };
            }
            try
            {
                IEnumerator routine = method.Invoke(target, args) as IEnumerator;
                if (routine != null) StartCoroutine(target, routine, method.Name);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
        }

        static void Report(Exception e)
        {
            exceptions.Add(e);
            Write("Exception: ", e);
        }

        internal static void Write(string prefix, object message)
        {
            string line = prefix + message;
            log.Add(line);
            if (echo) Console.Error.WriteLine(line);
        }

        /// <summary>Runs to the first yield at once; an inactive object starts none.</summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            c.methodName = methodName;
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.finished) return;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (c.finished) return;
            if (!more)
            {
                c.finished = true;
                coroutines.Remove(c);
                foreach (Coroutine waiter in c.waiters.ToArray()) Step(waiter);
                return;
            }
            c.waitingOn = c.routine.Current;
            c.yieldedFrame = frame;
            if (c.waitingOn is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)c.waitingOn).seconds;
            Coroutine child = c.waitingOn as Coroutine;
            if (child != null)
            {
                if (child.finished) c.waitingOn = null;
                else child.waiters.Add(c);
            }
        }

        /// <summary>Steps the coroutines due now; yields of this frame wait unless thisFrameToo.</summary>
        static void Resume(Func<Coroutine, bool> due, bool thisFrameToo)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.finished || (!thisFrameToo && c.yieldedFrame >= frame) || c.waitingOn is Coroutine || !due(c)) continue;
                if (c.owner.isDestroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.finished = true;
                    coroutines.Remove(c);
                    continue;
                }
                Step(c);
            }
        }

        /// <summary>Stops the owner's coroutines started under that name, or all of them.</summary>
        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == (object)owner && (methodName == null || c.methodName == methodName))
                {
                    c.finished = true;
                    coroutines.Remove(c);
                }
            }
        }

        #endregion

        #region input and events

        public static void PressKey(KeyCode key)
        {
            keysHeld.Add(key);
            nextKeysDown.Add(key);
        }

        public static void ReleaseKey(KeyCode key) { keysHeld.Remove(key); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static void SetMousePosition(Vector3 position) { mousePosition = position; }

        public static void PressMouseButton(int button) { mouseHeld.Add(button); }

        /// <summary>Up in the next frame, and no longer held.</summary>
        public static void ReleaseMouseButton(int button)
        {
            mouseHeld.Remove(button);
            nextMouseUp.Add(button);
        }

        public static void SetAcceleration(Vector3 value) { acceleration = value; }

        public static void SetTouches(params Touch[] current)
        {
            touches.Clear();
            touches.AddRange(current);
        }

        /// <summary>NGUI's press: OnPress(true), and OnPress(false) with OnClick on release.</summary>
        public static void Press(GameObject go) { go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver); }

        public static void Release(GameObject go)
        {
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        public static void Click(GameObject go)
        {
            Press(go);
            Release(go);
        }

        public static void Hover(GameObject go, bool over) { go.SendMessage("OnHover", over, SendMessageOptions.DontRequireReceiver); }

        public static void Select(GameObject go, bool selected) { go.SendMessage("OnSelect", selected, SendMessageOptions.DontRequireReceiver); }

        public static void TriggerEnter(GameObject go, Collider other) { go.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver); }

        public static void TriggerStay(GameObject go, Collider other) { go.SendMessage("OnTriggerStay", other, SendMessageOptions.DontRequireReceiver); }

        public static void TriggerExit(GameObject go, Collider other) { go.SendMessage("OnTriggerExit", other, SendMessageOptions.DontRequireReceiver); }

        public static void CollisionEnter(GameObject go, Collision collision) { go.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver); }

        #endregion
    }
}
