// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: keys and strings kept in one JSON file under
// Application.persistentDataPath, read when first needed and written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };
        private static Dictionary<string, string> prefs;

        static ObscuredPrefs()
        {
            StandIn.Engine.Resetting += () => prefs = null;
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, "ObscuredPrefs.json");

        private static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : string.Empty;

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            // Values are written as plain text here, unlike Anti-Cheat Toolkit, which stores keys
            // and values encrypted in PlayerPrefs.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs, options));
        }
    }
}
