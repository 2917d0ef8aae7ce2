// Stand-in for the Unity engine (not Unity's code): the player loop that a host program drives
// frame by frame, with Awake, Start, Update, touches, coroutines, animators and end-of-frame waits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>
        /// Every live object, in creation order.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods =
            new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>
        /// Set by Application.Quit: the run has ended and no more frames run.
        /// </summary>
        public static bool quit;

        /// <summary>
        /// Forgets every object and all engine state, and reads PlayerPrefs from prefsPath.
        /// </summary>
        public static void Clear(string prefsPath)
        {
            foreach (GameObject o in objects)
                o.destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            Time.frameCount = 0;
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.Set(null, KeyCode.None);
            Screen.width = 480;
            Screen.height = 800;
            AudioListener.pause = false;
            quit = false;
            PlayerPrefs.Load(prefsPath);
        }

        /// <summary>
        /// Any object of that name, active or not.
        /// </summary>
        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// Runs frames for that many seconds of real time, or until the game quits.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !quit; i++)
                Frame();
        }

        /// <summary>
        /// One frame, with these touches and key held for it only.
        /// </summary>
        public static void Frame(Touch[] touches = null, KeyCode key = KeyCode.None)
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.Set(touches, key);

            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour b && b.awoken && !b.started && Live(b))
                {
                    b.started = true;
                    Invoke(b, "Start", null);
                }

            // Touches are also mouse clicks, as Unity simulates the mouse with the first finger.
            foreach (Touch t in Input.touches)
                if (t.phase == TouchPhase.Began && t.fingerId == 0 && Camera.main != null)
                {
                    Collider2D hit = Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(t.position), 0f);
                    if (hit != null)
                        hit.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                }

            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour b && b.started && Live(b))
                    Invoke(b, "Update", null);

            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && !c.endOfFrame && Time.frameCount > c.frame && Time.time >= c.until)
                    Step(c);

            foreach (Animator a in components.OfType<Animator>().ToList())
                if (Live(a))
                    a.Advance(Time.deltaTime);

            foreach (Coroutine c in coroutines.Where(c => c.endOfFrame).ToList())
                if (!c.done)
                    Step(c);

            coroutines.RemoveAll(c => c.done);
            Input.Set(null, KeyCode.None);
        }

        static bool Live(Behaviour b)
        {
            return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
        }

        internal static void Register(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour b && c.gameObject.activeInHierarchy)
                Awake(b);
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Invoke(b, "Awake", null);
        }

        internal static void Wake(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && go.activeInHierarchy)
                    Awake(b);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy)
                    Wake(child.gameObject);
        }

        internal static void DestroyObject(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                DestroyObject(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                components.Remove(c);
            }
            StopInactiveCoroutines();
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines)
                if (!c.owner.gameObject.activeInHierarchy)
                    c.done = true;
        }

        internal static void Step(Coroutine c)
        {
            c.endOfFrame = false;
            try
            {
                if (c.done || !c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                // As in Unity, an exception ends the coroutine and is logged; the game goes on.
                c.done = true;
                Debug.Log(e.GetType().Name + ": " + e.Message);
                return;
            }
            object wait = c.routine.Current;
            c.frame = Time.frameCount;
            c.until = wait is WaitForSeconds w ? Time.time + w.seconds : 0f;
            c.endOfFrame = wait is WaitForEndOfFrame;
        }

        /// <summary>
        /// Calls the most derived method of that name, private ones too; false if there is none.
        /// </summary>
        internal static bool Invoke(MonoBehaviour target, string name, object arg)
        {
            var key = (target.GetType(), name, arg != null);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                        BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1);
                    method = found.OrderBy(m => m.GetParameters().Length == (arg != null ? 1 : 0) ? 0 : 1)
                        .FirstOrDefault();
                }
                methods[key] = method;
            }
            if (method == null)
                return false;
            try
            {
                // A message that returns IEnumerator, such as Start, runs as a coroutine.
                if (method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null) is IEnumerator routine)
                    target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
