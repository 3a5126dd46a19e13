// Stand-in for the Unity engine, written for the scripts in src/: input, levels, preferences, the
// log, resources and sound. There is no sound device: playing a clip prints its name.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        /// <summary>
        /// What the program fed in for this one frame.
        /// </summary>
        public static KeyCode keyDown;
        public static bool mouseUp;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }
    }

    /// <summary>
    /// A level is loaded at the end of the frame that asks for it.
    /// </summary>
    public static class Application
    {
        public static void LoadLevel(int index)
        {
            Engine.next = index;
        }

        public static void LoadLevel(string name)
        {
            Engine.next = System.Array.IndexOf(Engine.scenes, name);
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    /// <summary>
    /// Kept for the run only.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Finds the file of that name, whatever its ending, in the Resources folder beside the
        /// program; null where there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
            {
                return null;
            }
            T asset = new T();
            asset.name = path;
            return asset;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            System.Console.WriteLine("sound: " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            System.Console.WriteLine("sound: " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            PlayClipAtPoint(clip, position);
        }
    }
}
