// Plain stand-in of the Unity engine: the loop that sends the engine's messages (Awake, OnEnable,
// Start, Update, OnDisable), runs Invoke and coroutines in scaled time and loads scenes. The whole
// Engine class belongs to the stand-in; the host registers its scenes here and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int activeScene = -1, pendingScene = -1;
        internal static bool building;
        static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        static readonly List<object[]> routines = new List<object[]>();

        /// <summary>Adds a scene in build order (or replaces one of that name): its code builds its objects.</summary>
        public static void AddScene(string name, Action build)
        {
            int i = scenes.FindIndex(s => s.Key == name);
            if (i < 0) scenes.Add(new KeyValuePair<string, Action>(name, build));
            else scenes[i] = new KeyValuePair<string, Action>(name, build);
        }

        /// <summary>Ends everything: objects, kept ones too, timers, saved prefs and recorded calls.</summary>
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToArray()) if (!go.transform.parent) Destroy(go);
            invokes.Clear();
            routines.Clear();
            activeScene = pendingScene = -1;
            Time.timeScale = 1;
            Time.time = Time.timeSinceLevelLoad = 0;
            PlayerPrefs.DeleteAll();
            Input.axes.Clear();
            AndroidJavaObject.Calls.Clear();
        }

        /// <summary>Lets the given seconds of real time pass, frame by frame.</summary>
        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - 0.001f; t += FrameTime) Frame();
        }

        public static void Frame()
        {
            if (pendingScene >= 0) Load();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (MonoBehaviour mb in Live()) if (!mb.started && mb.live) { mb.started = true; Send(mb, "Start"); }
            foreach (MonoBehaviour mb in Live()) if (mb.started && mb.live) Send(mb, "Update");
            foreach (var call in invokes.ToArray())
            {
                if (call.Item3 > Time.time) continue;
                invokes.Remove(call);
                if (call.Item1) Send(call.Item1, call.Item2);
            }
            foreach (object[] r in routines.ToArray())
                if ((float)r[2] <= Time.time) Step(r);
        }

        static MonoBehaviour[] Live()
        {
            return GameObject.all.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(mb => mb.live).ToArray();
        }

        static void Load()
        {
            activeScene = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in GameObject.all.ToArray()) if (!go.transform.parent && !go.kept) Destroy(go);
            Time.timeSinceLevelLoad = 0;
            building = true;
            scenes[activeScene].Value();
            building = false;
            Debug.Log("[scene] " + scenes[activeScene].Key);
            foreach (GameObject go in GameObject.all.ToArray()) if (!go.transform.parent) Wake(go);
        }

        internal static void Destroy(GameObject go)
        {
            if (!go) return;
            Sleep(go);
            go.transform.parent = null;
            Kill(go);
        }

        static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            GameObject.all.Remove(go);
        }

        // Awake (once) then OnEnable for each behaviour of an object that is now active, then its children.
        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!mb || !go.activeInHierarchy) continue;
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                if (!mb.live && mb && go.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable"); }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.live) { mb.live = false; Send(mb, "OnDisable"); }
            foreach (Transform child in go.transform.children.ToArray()) Sleep(child.gameObject);
        }

        internal static void Invoke(MonoBehaviour mb, string method, float delay)
        {
            invokes.Add(Tuple.Create(mb, method, Time.time + delay));
        }

        internal static void StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            Step(new object[] { mb, routine, 0f });
        }

        // Runs a coroutine to its next yield; WaitForSeconds waits in scaled time, anything else a frame.
        static void Step(object[] r)
        {
            MonoBehaviour mb = (MonoBehaviour)r[0];
            IEnumerator routine = (IEnumerator)r[1];
            routines.Remove(r);
            if (!mb || !mb.gameObject.activeInHierarchy || !routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            r[2] = wait != null ? Time.time + wait.seconds : Time.time;
            routines.Add(r);
        }

        // Like a scene file, fills public and [SerializeField] fields left null with empty arrays and
        // lists, and with new instances of [Serializable] classes.
        internal static void Serialize(object target, int depth)
        {
            for (Type t = target.GetType(); t != null && depth < 4; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.GetValue(target) != null) continue;
                    object value = null;
                    if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    else if (ft.IsClass && (ft.Attributes & TypeAttributes.Serializable) != 0 && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft))
                    {
                        value = Activator.CreateInstance(ft);
                        Serialize(value, depth + 1);
                    }
                    if (value != null) f.SetValue(target, value);
                }
        }

        /// <summary>Calls a message by name, private methods too, the most derived first.</summary>
        internal static bool Send(object target, string method, object arg = null)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != method || ps.Length > 1 || (ps.Length == 1) != (arg != null)) continue;
                    try
                    {
                        m.Invoke(target, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
                    }
                    catch (TargetInvocationException e)
                    {
                        // As in Unity, a script's exception is logged and the loop goes on.
                        Debug.LogError(e.InnerException);
                    }
                    return true;
                }
            return false;
        }

        static object Convert(object arg, Type type)
        {
            if (type.IsInstanceOfType(arg)) return arg;
            if (type.IsEnum) return Enum.Parse(type, arg.ToString());
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }
    }
}
