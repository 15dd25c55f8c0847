// Stand-in for the Unity engine (not Unity itself): the frame loop, messages, coroutines, timers,
// and the small part a host calls to run frames, pause and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public float due;
            public int frame;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Routine> invokes = new List<Routine>();
        internal static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static float time;
        static int frame;

        /// <summary>
        /// Every exception a script threw; each is also logged, and the frame goes on.
        /// </summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>
        /// Runs frames of 1/30 s for the given seconds of game time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 30); i > 0; i--)
            {
                Frame(1f / 30);
            }
        }

        /// <summary>
        /// Sends OnApplicationPause(true) to every script, as a phone does when the game goes to
        /// the back.
        /// </summary>
        public static void Pause()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                Send(script, "OnApplicationPause", true);
            }
        }

        /// <summary>
        /// Closes the game: every object is destroyed.
        /// </summary>
        public static void Quit()
        {
            foreach (GameObject root in roots.ToArray())
            {
                DestroyNow(root);
            }
        }

        /// <summary>
        /// Forgets the scene, the prefabs, the timers and the cached saves, for a new start in the
        /// same process.
        /// </summary>
        public static void Reset()
        {
            roots.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            Exceptions.Clear();
            Resources.prefabs.Clear();
            PlayerPrefs.values = null;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            time = 0f;
        }

        static void Frame(float length)
        {
            frame++;
            Time.deltaTime = length * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts)
            {
                if (script.live && !script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.live && script.started)
                {
                    Send(script, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.frame < frame && routines.Contains(routine))
                {
                    Step(routine);
                }
            }
            foreach (Routine invoke in invokes.Where(invoke => invoke.due <= time).ToArray())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.gameObject.destroyed)
                {
                    Send(invoke.owner, invoke.method);
                }
            }
            foreach (KeyValuePair<GameObject, float> destroy in destroys.Where(destroy => destroy.Value <= time).ToArray())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.Key);
            }
        }

        internal static void Step(Routine routine)
        {
            routine.frame = frame;
            try
            {
                if (!routine.steps.MoveNext())
                {
                    routines.Remove(routine);
                }
            }
            catch (Exception e)
            {
                routines.Remove(routine);
                Log(e);
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (GameObject part in Tree(go))
            {
                part.destroyed = true;
            }
            go.Refresh();
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            roots.Remove(go);
        }

        /// <summary>
        /// The objects active in the hierarchy: roots in creation order, parents before children,
        /// children in sibling order.
        /// </summary>
        internal static IEnumerable<GameObject> Scene()
        {
            return roots.ToArray().SelectMany(Tree).Where(go => go.activeInHierarchy);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(child => Tree(child.gameObject)));
        }

        static List<MonoBehaviour> Scripts()
        {
            return Scene().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(script => script.live).ToList();
        }

        /// <summary>
        /// A message method by name on the class or its bases, whatever its visibility.
        /// </summary>
        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo found;
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls a message on a script; what it throws is logged and kept, and the game goes on.
        /// </summary>
        internal static void Send(Component target, string message, object value = null)
        {
            MethodInfo method = Method(target.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException);
            }
        }

        static void Log(Exception e)
        {
            Exceptions.Add(e);
            Debug.Log(e);
        }
    }
}
