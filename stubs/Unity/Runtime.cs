// Stand-in for Unity's runtime services (not Unity's code): logging, application and scene
// loading, settings, input, sound, animation, resources, saved preferences and coroutine waits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    public enum SystemLanguage { English, German, Japanese, Portuguese, Russian, Spanish, Turkish, Unknown }

    public static class Application
    {
        public static int loadedLevel
        {
            get { return Engine.sceneNames.IndexOf(Engine.loaded); }
        }

        public static string loadedLevelName
        {
            get { return Engine.loaded; }
        }

        /// <summary>The process's language.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only these seven languages are told apart, and any other UI culture gives
                // Unknown, whereas Unity's enum names many more languages.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "de": return SystemLanguage.German;
                    case "ja": return SystemLanguage.Japanese;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ru": return SystemLanguage.Russian;
                    case "es": return SystemLanguage.Spanish;
                    case "tr": return SystemLanguage.Turkish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>The scene loads at the end of this frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(Engine.sceneNames[index]);
        }

        public static void OpenURL(string url)
        {
            // This only logs the link, while Unity opens it.
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            // This only logs and sets Engine.quit, while Unity closes the application.
            Debug.Log("Quit");
            Engine.quit = true;
        }
    }

    public static class QualitySettings
    {
        static int level = 2;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = index;
        }
    }

    public enum KeyCode { I }

    public static class Input
    {
        public static bool multiTouchEnabled = true;

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        // No sound device here.
        public void Play()
        {
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Keeps the parameters set. While the bool eventBool holds for clipLength seconds,
    /// eventMessage is sent to the object, as an event in that clip would be.</summary>
    public class Animator : Behaviour
    {
        public string eventBool;
        public string eventMessage;
        public float clipLength = 1;
        private float played;
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            // A trigger stays set for good and is read back through WasTriggered, which Unity's
            // Animator does not have; in Unity a trigger resets once a transition consumes it.
            triggers.Add(name);
        }

        public bool WasTriggered(string name)
        {
            return triggers.Contains(name);
        }

        void Update()
        {
            played = eventBool != null && GetBool(eventBool) ? played + Time.deltaTime : 0;
            if (played >= clipLength)
            {
                played = 0;
                SendMessage(eventMessage);
            }
        }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>The prefabs that the start registers by name.</summary>
        public static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        public static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly HashSet<string> sprites = new HashSet<string>(Directory.EnumerateFiles(folder, "*.png").Select(Path.GetFileNameWithoutExtension), StringComparer.OrdinalIgnoreCase);

        /// <summary>A registered prefab, or a sprite from Resources/name.png found without regard to case, as Unity does; null when there is neither.</summary>
        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out Object prefab))
            {
                return prefab;
            }
            // Only registered prefabs and .png sprites in the Resources folder can be loaded here,
            // while Unity loads any kind of asset kept under a Resources folder.
            return sprites.Contains(path) ? new Sprite { name = path } : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    /// <summary>Values kept in a file, so a later start remembers them.</summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.txt");
        private static string read;
        private static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (read != path)
            {
                read = path;
                values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
            return values;
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            // The whole file is rewritten on every change, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save is called or the application quits.
            Save();
        }

        static string Get(string key)
        {
            return Values().TryGetValue(key, out string value) ? value : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key) ?? defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }
}
