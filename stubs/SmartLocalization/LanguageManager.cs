// Stand-in for the SmartLocalization asset's LanguageManager (not its code): each language is one
// key=value file, Resources/Language.<code>.txt. English is the start's language, and a key that
// the chosen language lacks gives the English value.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager instance;
        private readonly Dictionary<string, string> english = Read("en");
        private Dictionary<string, string> current;

        public static LanguageManager Instance
        {
            get { return instance ?? (instance = new LanguageManager()); }
        }

        public void ChangeLanguage(string languageCode)
        {
            current = Read(languageCode);
        }

        public string GetTextValue(string key)
        {
            return current != null && current.TryGetValue(key, out string value) || english.TryGetValue(key, out value) ? value : null;
        }

        static Dictionary<string, string> Read(string code)
        {
            return File.ReadLines(Path.Combine(Resources.folder, "Language." + code + ".txt"))
                .Where(line => line.Contains('='))
                .ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));
        }
    }
}
