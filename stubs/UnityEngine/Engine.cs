// Stand-in only, no Unity counterpart: plays the Unity player's part for the host program and the
// tests. It holds the loaded scene, wakes and starts scripts, runs frames, loads registered scenes
// and takes the player's input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> Roots = new List<GameObject>();
        private static readonly HashSet<GameObject> Kept = new HashSet<GameObject>();
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static readonly List<KeyValuePair<Object, float>> Doomed = new List<KeyValuePair<Object, float>>();
        private static readonly List<KeyValuePair<Action, float>> Pending = new List<KeyValuePair<Action, float>>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> Messages = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static bool _loading;
        private static string _nextScene;
        private static float _clock;

        /// <summary>
        /// Unscaled seconds one frame lasts.
        /// </summary>
        public const float FrameTime = 0.02f;

        public static readonly List<string> OpenedUrls = new List<string>();

        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// What the last frame's OnGUI calls drew, one line each.
        /// </summary>
        public static IList<string> GuiLines { get { return GUI.Lines; } }

        public static RuntimePlatform Platform { set { Application.platform = value; } }

        /// <summary>
        /// The file PlayerPrefs reads at first use and writes on Save; none keeps them in memory.
        /// </summary>
        public static string PlayerPrefsFile { set { PlayerPrefs.UseFile(value); } }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>
        /// Clears every object, scene, setting and record, as a fresh start of the player.
        /// </summary>
        public static void Reset()
        {
            foreach (var root in Roots)
                MarkDestroyed(root);
            Roots.Clear();
            Kept.Clear();
            Scenes.Clear();
            Doomed.Clear();
            Pending.Clear();
            _nextScene = null;
            _loading = false;
            _clock = 0;
            OpenedUrls.Clear();
            QuitRequested = false;
            Time.Reset();
            SetScreen(1024, 768);
            Application.Reset();
            Input.Reset();
            GUI.Reset();
            PlayerPrefs.UseFile(null);
            Debug.Lines.Clear();
            LayerMask.Reset();
            Physics.gravity = new Vector3(0, -9.81f, 0);
            Physics2D.gravity = new Vector2(0, -9.81f);
            AudioListener.pause = false;
            AudioListener.volume = 1;
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.Reset();
            GoogleMobileAds.Api.AdRequest.Reset();
            AdBuddizBinding.Calls.Clear();
            TapjoyUnity.Tapjoy.Calls.Clear();
            Store.WindowsStore.Reset();
        }

        public static void RegisterScene(string name, Action build)
        {
            Scenes[name] = build;
        }

        /// <summary>
        /// A GameObject kept out of the scene as a prefab: its scripts neither wake nor run, and
        /// Instantiate puts copies of it into the scene.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.isAsset = true;
            RemoveRoot(prefab);
            return prefab;
        }

        /// <summary>
        /// Loads a scene at once: every root not kept goes, the scene's builder runs, then its
        /// objects wake.
        /// </summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!Scenes.TryGetValue(name, out build))
                throw new InvalidOperationException("Scene '" + name + "' is not registered.");
            foreach (var root in Roots.ToList())
            {
                if (!Kept.Contains(root))
                    DestroyNow(root);
            }
            Application.loadedLevelName = name;
            _loading = true;
            try
            {
                build();
            }
            finally
            {
                _loading = false;
            }
            foreach (var root in Roots.ToList())
                Wake(root);
        }

        internal static void RequestLoad(string name)
        {
            _nextScene = name;
        }

        /// <summary>
        /// One frame: answers due from outside services, Start for new scripts, FixedUpdate, Update,
        /// OnGUI, due destroys, then a pending scene load.
        /// </summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            _clock += FrameTime;
            foreach (var due in Pending.Where(p => p.Value <= _clock + 0.0001f).ToList())
            {
                Pending.Remove(due);
                due.Key();
            }

            var scripts = ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts)
            {
                if (!script.started && Live(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            RunAll(scripts, "FixedUpdate");
            RunAll(scripts, "Update");
            GUI.Lines.Clear();
            RunAll(scripts, "OnGUI");
            GUI.PendingClick = null;
            Input.EndFrame();

            foreach (var doomed in Doomed.Where(d => d.Value <= Time.time).ToList())
            {
                Doomed.Remove(doomed);
                DestroyNow(doomed.Key);
            }
            if (_nextScene != null)
            {
                string next = _nextScene;
                _nextScene = null;
                LoadScene(next);
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>
        /// Runs frames until the given unscaled seconds have passed.
        /// </summary>
        public static void Wait(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / FrameTime - 0.001));
        }

        public static void PressKey(string key) { Input.KeysDown.Add(key.ToLowerInvariant()); }

        public static void PressButton(string button) { Input.ButtonsDown.Add(button); }

        public static void SetAxis(string axis, float value) { Input.Axes[axis] = value; }

        /// <summary>
        /// The next frame's GUI.Button with this text or texture name reports a click; a button the
        /// last frame did not draw is refused.
        /// </summary>
        public static void ClickGui(string text)
        {
            if (!GUI.Lines.Contains("Button: " + text))
                throw new ArgumentException("no GUI button '" + text + "' is drawn");
            GUI.PendingClick = text;
        }

        /// <summary>
        /// Calls a mouse, trigger or collision message on both objects, each given the other's
        /// collider or a collision with it: OnMouseDown goes to the first only.
        /// </summary>
        public static void Contact(GameObject first, GameObject second, string message)
        {
            if (message.StartsWith("OnCollision"))
            {
                Send(first, message, new Collision2D(second));
                Send(second, message, new Collision2D(first));
            }
            else
            {
                Send(first, message, second.GetComponent<Collider2D>());
                Send(second, message, first.GetComponent<Collider2D>());
            }
        }

        /// <summary>
        /// Calls the message, by name, on every script of the object that has it.
        /// </summary>
        public static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
                Call(script, message, args);
        }

        /// <summary>
        /// Runs the action at the start of the frame when the unscaled delay has passed, the next
        /// frame at the earliest.
        /// </summary>
        internal static void Later(Action action, float delay = 0)
        {
            Pending.Add(new KeyValuePair<Action, float>(action, _clock + Math.Max(delay, FrameTime)));
        }

        internal static void AddRoot(GameObject go)
        {
            if (!Roots.Contains(go))
                Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            Roots.Remove(go);
        }

        internal static void Keep(GameObject go)
        {
            Kept.Add(go);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            Doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// Wakes the components of an active object in the scene that have not woken yet, and
        /// those of its children; a scene being built wakes once it is whole.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (_loading || !InScene(go) || !go.activeInHierarchy)
                return;
            foreach (var component in go.components.ToList())
            {
                if (!component.awoken)
                {
                    component.awoken = true;
                    if (component is MonoBehaviour)
                        Call(component, "Awake");
                }
            }
            foreach (var child in go.transform.children.ToList())
                Wake(child.gameObject);
        }

        /// <summary>
        /// Every active object of the scene, parents before children.
        /// </summary>
        internal static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<GameObject>(Roots.Where(r => r.activeSelf && !r.destroyed).Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--)
                {
                    var child = go.transform.children[i].gameObject;
                    if (child.activeSelf)
                        stack.Push(child);
                }
            }
        }

        private static bool InScene(GameObject go)
        {
            var root = go.transform;
            while (root.parent != null)
                root = root.parent;
            return !go.destroyed && !root.gameObject.isAsset;
        }

        private static bool Live(MonoBehaviour script)
        {
            return !script.destroyed && script.awoken && script.enabled && script.gameObject.activeInHierarchy && InScene(script.gameObject);
        }

        private static void RunAll(List<MonoBehaviour> scripts, string message)
        {
            foreach (var script in scripts)
            {
                if (Live(script))
                    Call(script, message);
            }
        }

        private static void Call(Component target, string message, params object[] args)
        {
            var key = Tuple.Create(target.GetType(), message);
            MethodInfo method;
            if (!Messages.TryGetValue(key, out method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message);
                }
                Messages[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = (Component)obj;
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            Roots.Remove(go);
            Kept.Remove(go);
            MarkDestroyed(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var component in go.components)
                component.destroyed = true;
            foreach (var child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }
    }
}
