// Stand-in for the Unity engine (not Unity's code): the one static world behind the objects (the frame loop,
// messages, coroutines, Destroy, Instantiate's copy, scene loading) and Host, the handle the example and tests hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneName = "", pendingScene;
        internal static bool building, inFixed, quit;
        internal static double time, fixedTime;
        internal static long frame;
        internal static Action<string> onPrint, onSound;

        internal static void Reset(int seed)
        {
            Clear();
            scenes.Clear();
            sceneName = "";
            pendingScene = null;
            quit = false;
            time = fixedTime = 0;
            frame = 0;
            Time.timeScale = 1;
            Random.rng = new System.Random(seed);
            Input.Clear();
            onPrint = onSound = null;
        }

        static void Clear()
        {
            foreach (var o in objects)
            {
                o.destroyed = true;
                foreach (var c in o.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroys.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Physics2D.Clear();
        }

        internal static void Print(string line) => onPrint?.Invoke(line);

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (!(c is MonoBehaviour b)) return;
            behaviours.Add(b);
            // As Unity's serializer does, a script's serialized lists, arrays and strings start empty, not null.
            foreach (var f in Serialized(c.GetType()))
                if (f.GetValue(c) == null)
                {
                    Type t = f.FieldType;
                    if (t == typeof(string)) f.SetValue(c, "");
                    else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                }
        }

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (; type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building || !go.Live) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Awake(b);
            foreach (var t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        // A disabled behaviour, or one on an inactive object, gets no messages; one whose Destroy is
        // pending still does until the end of the frame, as in Unity.
        internal static bool Ready(MonoBehaviour b) => !b.destroyed && b.enabled && b.go.Live;

        internal static void Send(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = FindMethod(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void SendAll(GameObject go, string name, object arg = null)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && Ready(b)) Send(b, name, arg);
        }

        static void Report(Exception e) => Print($"{e.GetType().Name}: {e.Message}\n  at {e.StackTrace?.Split('\n')[0].Trim()}");

        static void RunStarts()
        {
            foreach (var b in behaviours.ToArray())
                if (b.awoken && !b.started && Ready(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        static void SendEach(string name)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && Ready(b)) Send(b, name);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            // On an inactive or prefab object the routine never runs, yet a Coroutine is returned
            // with no message, whereas Unity logs an error and returns null.
            if (routine == null || !owner.go.Live) return c;
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e)
            {
                Report(e);
                c.done = true;
                return;
            }
            object y = c.routine.Current;
            c.kind = 0;
            c.mark = frame;
            // Anything yielded other than a positive WaitForSeconds or a WaitForFixedUpdate, a
            // nested IEnumerator or Coroutine included, resumes next frame, whereas Unity waits
            // for a yielded coroutine to finish.
            if (y is WaitForSeconds w && w.seconds > 0)
            {
                c.kind = 1;
                c.resumeAt = time + w.seconds;
            }
            else if (y is WaitForFixedUpdate) c.kind = 2;
        }

        static void RunCoroutines(bool fixedStep)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.Live) { c.done = true; continue; }
                bool due = fixedStep ? c.kind == 2 : c.kind == 0 && frame > c.mark || c.kind == 1 && time >= c.resumeAt - 1e-6;
                if (due) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            destroys.Add((obj, time + t));
        }

        /// <summary>
        /// Destroying sends no OnDisable or OnDestroy, which Unity sends, and a Transform given
        /// alone is left in place without the error Unity logs.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (var t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour b) behaviours.Remove(b);
                }
                objects.Remove(g);
                g.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.go.components.Remove(c);
                if (c is MonoBehaviour b) behaviours.Remove(b);
            }
        }

        // Instantiate: a deep copy of the tree; references into the copied tree point at the copies.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            Transform s = original.transform, t = copy.transform;
            if (parent == null)
            {
                t.localPosition = s.position;
                t.localRotation = s.rotation;
            }
            else t.SetParentLocal(parent);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject o, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, active = o.active };
            if (o.transform is RectTransform r) g.AddComponent<RectTransform>().anchoredPosition = r.anchoredPosition;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localRotation = o.transform.localRotation;
            g.transform.localScale = o.transform.localScale;
            map[o] = g;
            map[o.transform] = g.transform;
            foreach (var c in o.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(g, n);
                map[c] = n;
            }
            foreach (var child in o.transform.children) CopyTree(child.gameObject, map).transform.SetParentLocal(g.transform);
            return g;
        }

        // Game scripts: public and [SerializeField] fields. Stand-in components: their state, less what is marked [NonSerialized].
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            if (from is MonoBehaviour)
            {
                foreach (var f in Serialized(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
                return;
            }
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(Remap(e, map));
                return copy;
            }
            // Other reference values, such as instances of plain serializable classes, end up
            // shared by original and copy, whereas Unity's copy gets its own instances.
            return v;
        }

        internal static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Print($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            // Loading drops every object at once without sending OnDestroy, unlike Unity.
            Clear();
            sceneName = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var o in objects.ToArray())
                if (o.transform.parent == null) AwakeTree(o);
        }

        // A fixed step of 0.02 s is due once game time has reached its end.
        internal static bool FixedStepDue(double at) => fixedTime + 0.02 <= at + 1e-9;

        internal static void Frame()
        {
            frame++;
            // Each frame adds a fixed 1/60 s scaled by Time.timeScale rather than real elapsed
            // time as in Unity, so runs repeat exactly.
            time += 1 / 60.0 * Time.timeScale;
            RunStarts();
            while (FixedStepDue(time))
            {
                fixedTime += 0.02;
                inFixed = true;
                RunStarts();
                SendEach("FixedUpdate");
                Physics2D.Step();
                RunCoroutines(true);
                inFixed = false;
            }
            Input.SendMouseMessages();
            RunStarts();
            // No LateUpdate follows Update here, unlike Unity.
            SendEach("Update");
            RunCoroutines(false);
            DG.Tweening.DOTween.Step(1 / 60f * Time.timeScale);
            foreach (var d in destroys.ToArray())
                if (d.due <= time + 1e-6)
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadNow(next);
            }
            Input.EndFrame();
        }
    }

    // The host's handle on the stand-in: the example and the tests drive the game through it.
    public static class Host
    {
        public static void Reset(int seed = 1) => World.Reset(seed);
        public static void Scene(string name, Action build) => World.scenes[name] = build;
        public static void Load(string name) => World.LoadNow(name);

        // A prefab: outside the scene until Instantiate copies it in.
        public static GameObject Asset(GameObject go)
        {
            go.isAsset = true;
            return go;
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !World.quit; i++) World.Frame();
        }
        public static void Run(float seconds) => Frames((int)Math.Round(seconds * 60));
        // Whether the next frame runs a fixed step (FixedUpdate reads one-frame input only then).
        public static bool FixedStepNext => World.FixedStepDue(World.time + Time.timeScale / 60.0);
        // The scripts of type T on active scene objects.
        public static IEnumerable<T> All<T>() => World.objects.Where(o => o.Live).SelectMany(o => o.GetComponents<T>()).ToList();
        // A scene object by name, active or not.
        public static GameObject Object(string name) => World.objects.FirstOrDefault(o => o.name == name && o.InScene);

        public static void Mouse(Vector2 screen) => Input.mousePosition = screen;
        public static void Button(int button, bool down) => Input.Set(Input.buttons, button, down);
        public static void Key(KeyCode key, bool down) => Input.Set(Input.keys, key, down);
        public static void Scroll(float value) => Input.scroll = value;

        public static Action<string> OnSound { get => World.onSound; set => World.onSound = value; }
        public static Action<string> OnPrint { get => World.onPrint; set => World.onPrint = value; }
        public static bool QuitCalled => World.quit;
    }
}
