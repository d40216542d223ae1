// A plain stand-in for the Unity engine's player loop. Host is the stand-in's own class, not a
// Unity type: the host program registers scenes and input axes, holds keys, plays frames and
// clicks controls through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<(Object target, int frame)> doomed = new List<(Object, int)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<KeyCode> holding = new HashSet<KeyCode>();
        static List<MonoBehaviour> waking;
        internal static int frame;
        internal static string pendingScene;

        public static string scene { get; private set; }
        public static bool quit;

        internal sealed class Invoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal int frame, rate;
        }

        // Starts afresh: no objects, scenes or axes, and the saved values read from prefsFile
        // (none when it is null or missing).
        public static void Reset(string prefsFile)
        {
            foreach (GameObject g in objects.ToList())
            {
                Kill(g);
            }
            coroutines.Clear();
            invokes.Clear();
            loads.Clear();
            doomed.Clear();
            scenes.Clear();
            Input.axes.Clear();
            Physics.touching.Clear();
            holding = new HashSet<KeyCode>();
            Input.held = new HashSet<KeyCode>();
            frame = 0;
            pendingScene = scene = null;
            quit = false;
            AudioListener.volume = 1f;
            QualitySettings.level = 0;
            PlayerPrefs.Load(prefsFile);
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void AddAxis(string name, KeyCode negative, KeyCode positive) => Input.axes[name] = (negative, positive);

        // The keys held from the next frame on.
        public static void Hold(params KeyCode[] keys) => holding = new HashSet<KeyCode>(keys);

        // A prefab is a template that takes no part in the frame loop; its copies are live.
        public static void Prefab(GameObject template) => template.prefab = true;

        public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.values;

        /// <summary>
        /// Time runs in whole frames at a fixed 60 a second, unlike Unity, where frame length
        /// varies. The 0.001 keeps exact products from rounding up, so Frames(0.5) = ceil(29.999) =
        /// 30.
        /// </summary>
        internal static int Frames(float seconds) => (int)Math.Ceiling(seconds * 60f - 0.001f);

        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        public static List<GameObject> Live() => objects.Where(g => !g.destroyed && !Root(g).prefab).ToList();

        public static GameObject Find(string name) => Live().FirstOrDefault(g => g.name == name);

        static bool Runs(MonoBehaviour s) => s && s.enabled && s.gameObject.activeInHierarchy && !Root(s.gameObject).prefab;

        public static void Run(float seconds)
        {
            for (int i = 0; i < Frames(seconds) && !quit; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frame++;
            Input.last = Input.held;
            Input.held = new HashSet<KeyCode>(holding);
            List<MonoBehaviour> scripts = Scripts();
            Begin(scripts);
            invokes.RemoveAll(i => !i.owner);
            foreach (Invoke call in invokes.Where(i => frame >= i.frame).ToList())
            {
                call.frame += Math.Max(call.rate, 1);
                if (Runs(call.owner))
                {
                    Send(call.owner, call.method);
                }
            }
            Physics.Step();
            // Update is the only per-frame message this loop sends itself; Unity also sends
            // LateUpdate after it.
            foreach (MonoBehaviour s in scripts.Where(s => s.started && Runs(s)))
            {
                Send(s, "Update");
            }
            foreach (Coroutine c in coroutines.Where(c => frame >= c.frame).ToList())
            {
                if (coroutines.Contains(c))
                {
                    Step(c);
                }
            }
            foreach ((Object target, int due) in doomed.Where(d => frame >= d.frame).ToList())
            {
                doomed.Remove((target, due));
                Kill(target);
            }
            foreach (AsyncOperation load in loads.ToList())
            {
                // An async load reaches 0.9 on its first frame and, once activation is allowed,
                // completes on a later frame, unlike Unity, where progress follows the actual
                // loading work.
                if (load.progress < 0.9f)
                {
                    load.progress = 0.9f;
                }
                else if (load.allowSceneActivation)
                {
                    loads.Remove(load);
                    pendingScene = load.scene;
                    load.progress = 1f;
                    load.isDone = true;
                }
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        // Sends Start once to each script that runs and hasn't started.
        static void Begin(List<MonoBehaviour> scripts)
        {
            foreach (MonoBehaviour s in scripts.Where(s => !s.started && Runs(s)))
            {
                s.started = true;
                Send(s, "Start");
            }
        }

        // Destroys every object not kept by DontDestroyOnLoad, builds the scene, wakes what it
        // made, sends OnLevelWasLoaded to every live script, then starts them before any input.
        static void Load(string name)
        {
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => !Root(g).kept).ToList())
            {
                Kill(g);
            }
            scene = name;
            waking = new List<MonoBehaviour>();
            scenes[name]();
            List<MonoBehaviour> made = waking;
            waking = null;
            made.ForEach(Wake);
            foreach (MonoBehaviour s in Scripts().Where(Runs))
            {
                Send(s, "OnLevelWasLoaded", scenes.Keys.ToList().IndexOf(name));
            }
            Begin(Scripts());
        }

        internal static bool Knows(string name)
        {
            if (name != null && scenes.ContainsKey(name))
            {
                return true;
            }
            Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        // A message by name, private methods included; an exception is reported and play goes on.
        internal static void Send(MonoBehaviour s, string message, params object[] args)
        {
            if (!methods.TryGetValue((s.GetType(), message), out MethodInfo method))
            {
                method = methods[(s.GetType(), message)] = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(s, args.Take(method.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(s.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(c.owner.GetType().Name + " coroutine: " + e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // WaitForSeconds waits at least one frame. Any other yielded value, a nested coroutine
            // included, waits exactly one frame, unlike Unity, which waits for that coroutine to
            // finish.
            c.frame = frame + (c.routine.Current is WaitForSeconds wait ? Math.Max(Frames(wait.seconds), 1) : 1);
        }

        internal static void Created(Component c)
        {
            if (c is MonoBehaviour s)
            {
                if (waking != null)
                {
                    waking.Add(s);
                }
                else
                {
                    Wake(s);
                }
            }
        }

        static void Wake(MonoBehaviour s)
        {
            if (!s.awoken && s && s.gameObject.activeInHierarchy)
            {
                s.awoken = true;
                Send(s, "Awake");
            }
        }

        internal static void ActiveChanged(GameObject g)
        {
            if (g.activeInHierarchy)
            {
                Tree(g).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList().ForEach(Wake);
            }
            else
            {
                coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            }
        }

        internal static void Destroy(Object target, float seconds) => doomed.Add((target, frame + Frames(seconds)));

        static void Kill(Object target)
        {
            if (!target)
            {
                return;
            }
            if (target is GameObject g)
            {
                g.transform.children.ToList().ForEach(c => Kill(c.gameObject));
                g.transform.parentTransform?.children.Remove(g.transform);
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
            coroutines.RemoveAll(c => !c.owner);
        }

        // Copies a hierarchy with each component's serialized fields, references inside it
        // pointing at their copies, then wakes the copy.
        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map = null)
        {
            map = map ?? new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, map);
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Unlike Unity's Instantiate, a private field declared outside this
                        // assembly is not copied even when marked SerializeField. A public field
                        // of any type is copied, and its value is shared unless it holds an
                        // Object, an array or a generic list.
                        if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Host).Assembly))
                        {
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            Tree(copy).SelectMany(g => g.components).ToList().ForEach(Created);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, self = original.self };
            if (original.transform is RectTransform rect)
            {
                copy.Attach(new RectTransform { anchoredPosition = rect.anchoredPosition });
            }
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component k = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(k);
                map[c] = k;
            }
            foreach (Transform child in original.transform.children)
            {
                Transform t = CopyTree(child.gameObject, map).transform;
                t.parentTransform = copy.transform;
                copy.transform.children.Add(t);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Listeners added at run time are not copied.
            return value != null && value.GetType().Namespace == "UnityEngine.Events" ? Activator.CreateInstance(value.GetType()) : value;
        }

        // A pointer reaches a control only when its object is active, the control is enabled and
        // interactable, and every CanvasGroup on it and above it blocks raycasts.
        public static bool Reachable(Selectable control)
        {
            // Only these flags and the groups' blocksRaycasts count. No position or overlap is
            // checked, unlike a Unity pointer event, so a control lying under another still counts
            // as reachable.
            if (!control || !control.enabled || !control.interactable || !control.gameObject.activeInHierarchy)
            {
                return false;
            }
            for (Transform t = control.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool Click(Button button)
        {
            if (!Reachable(button))
            {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }

        public static bool Slide(Slider slider, float value)
        {
            if (!Reachable(slider))
            {
                return false;
            }
            slider.value = value;
            return true;
        }

        public static bool Pick(Dropdown dropdown, int index)
        {
            if (!Reachable(dropdown))
            {
                return false;
            }
            dropdown.value = index;
            return true;
        }
    }
}
