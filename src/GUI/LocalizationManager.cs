/*
 * Loads "key=value" lines from a Resources text asset named for the chosen language and answers
 * lookups from them. The language comes from the saved preference; when none is saved, it is
 * picked from the system language and saved.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GUI
{
    /// <summary>
    /// Words by key for the language saved as "SLanguageL" ("EN" or "RU"), else the system's.
    /// </summary>
    public class LocalizationManager : MonoBehaviour
    {
        private static LocalizationManager _instance;
        private Dictionary<string, string> _words = new Dictionary<string, string>();
        public string language;

        public static LocalizationManager instance
        {
            get
            {
                // The first access creates a GameObject with the component, and Unity runs Awake
                // inside AddComponent, so the words are loaded before the getter returns.
                if (_instance == null)
                    _instance = new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
                return _instance;
            }
        }

        void Awake()
        {
            language = PlayerPrefs.GetString("SLanguageL");
            // PlayerPrefs.GetString returns an empty string for a missing key, so this branch runs
            // only until a language has been saved once.
            if (language == "")
            {
                language = Application.systemLanguage == SystemLanguage.Russian ? "RU" : "EN";
                PlayerPrefs.SetString("SLanguageL", language);
            }
            TextAsset file = Resources.Load<TextAsset>("Localization/" + language);
            foreach (string line in file.text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                // "play = Play" gives the key "play" and the value "Play"; lines with no '=' or
                // with '=' first are skipped, and a repeated key keeps its last value.
                if (eq > 0)
                    _words[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        public string GetWord(string key)
        {
            // An unknown key comes back unchanged, so missing words show their key instead of
            // failing.
            return _words.TryGetValue(key, out string word) ? word : key;
        }
    }
}
