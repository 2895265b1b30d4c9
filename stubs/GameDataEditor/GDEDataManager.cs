// Stand-in for the Game Data Editor plug-in's data manager (GameDataEditor.GDEDataManager): loads
// the data file (JSON records under Resources/) into DataDictionary and keeps changed values in
// PlayerPrefs under "<key>_<field>". Not the plug-in's code.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public static class GDEDataManager
    {
        /// <summary>Record key to the dictionary of its fields.</summary>
        public static Dictionary<string, object> DataDictionary { get; private set; }

        public static bool Init(string dataFilePath)
        {
            TextAsset data = Resources.Load<TextAsset>(dataFilePath);
            if (data == null)
            {
                Debug.LogError("GDE data file not found: " + dataFilePath);
                return false;
            }
            using (JsonDocument document = JsonDocument.Parse(data.text))
                DataDictionary = (Dictionary<string, object>)Read(document.RootElement);
            return true;
        }

        static object Read(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object: return element.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
                case JsonValueKind.Array: return element.EnumerateArray().Select(Read).ToList();
                case JsonValueKind.Number: return element.GetDouble();
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object found;
            DataDictionary.TryGetValue(key, out found);
            data = found as Dictionary<string, object>;
            return data != null;
        }

        public static bool GetBool(string key, bool defaultVal) { return PlayerPrefs.GetInt(key, defaultVal ? 1 : 0) == 1; }
        public static int GetInt(string key, int defaultVal) { return PlayerPrefs.GetInt(key, defaultVal); }
        public static float GetFloat(string key, float defaultVal) { return PlayerPrefs.GetFloat(key, defaultVal); }
        public static string GetString(string key, string defaultVal) { return PlayerPrefs.GetString(key, defaultVal); }

        /// <summary>A saved list of points as "x,y,z;x,y,z", else defaultVal.</summary>
        public static List<Vector3> GetVector3List(string key, List<Vector3> defaultVal)
        {
            if (!PlayerPrefs.HasKey(key)) return defaultVal;
            return PlayerPrefs.GetString(key).Split(';').Where(p => p.Length > 0).Select(p =>
            {
                float[] xyz = p.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(xyz[0], xyz[1], xyz[2]);
            }).ToList();
        }

        public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }

        public static void SetVector3List(string key, List<Vector3> value)
        {
            PlayerPrefs.SetString(key, string.Join(";", value.Select(v => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.x, v.y, v.z))));
        }

        /// <summary>Drops the saved value of one field, so the data file's value shows again.</summary>
        public static void ResetToDefault(string itemName, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
        }
    }
}
