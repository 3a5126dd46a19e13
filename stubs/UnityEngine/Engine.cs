// Stand-in for the Unity engine, written for the scripts in src/: this part is the engine's player
// loop, which the real engine keeps to itself. The program in game/ hands it the scenes and drives it.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Scene names in build order, and what builds the scene at a given index.
        /// </summary>
        public static string[] scenes;
        public static System.Action<int> build;
        public static int loaded;
        public static int? next;
        public static bool quit;
        /// <summary>
        /// The loaded scene's objects, in the order they were made.
        /// </summary>
        public static List<GameObject> objects = new List<GameObject>();
        private static HashSet<Component> awoken = new HashSet<Component>();
        private static HashSet<Component> started = new HashSet<Component>();

        /// <summary>
        /// The old scene's objects go; the new one is built, then woken and started.
        /// </summary>
        public static void Load(int index)
        {
            objects.Clear();
            awoken.Clear();
            started.Clear();
            loaded = index;
            build(index);
            Run("Awake", awoken);
            Run("Start", started);
        }

        /// <summary>
        /// One frame: Awake and Start for what became active, Update on every active behaviour,
        /// then the level that LoadLevel asked for.
        /// </summary>
        public static void Frame()
        {
            Run("Awake", awoken);
            Run("Start", started);
            Run("Update", null);
            Input.keyDown = KeyCode.None;
            Input.mouseUp = false;
            if (next != null)
            {
                int index = next.Value;
                next = null;
                Load(index);
            }
        }

        public static T Find<T>() where T : Component
        {
            foreach (GameObject obj in objects)
            {
                T found = obj.GetComponent<T>();
                if (found != null && obj.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the named private method on every behaviour of an active object, once each where
        /// a set is given. An exception is printed and the others still run.
        /// </summary>
        private static void Run(string method, HashSet<Component> once)
        {
            for (int o = 0; o < objects.Count; o++)
            {
                for (int c = 0; c < objects[o].components.Count; c++)
                {
                    Component component = objects[o].components[c];
                    if (!(component is MonoBehaviour) || !objects[o].activeInHierarchy || (once != null && !once.Add(component)))
                    {
                        continue;
                    }
                    MethodInfo call = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    try
                    {
                        if (call != null)
                        {
                            call.Invoke(component, null);
                        }
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                    }
                }
            }
        }
    }
}
