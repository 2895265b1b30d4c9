// Stand-in for the Game Data Editor plug-in's record readers (GameDataEditor.DictionaryExtensions):
// typed reads of a record's fields, where a missing field gives the type's default, and whole
// records built through their LoadFromDict. Not the plug-in's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        static bool TryGet<T>(Dictionary<string, object> dict, string key, out T value)
        {
            object raw;
            value = default(T);
            if (dict == null || !dict.TryGetValue(key, out raw) || raw == null) return false;
            value = (T)Convert.ChangeType(raw, typeof(T), CultureInfo.InvariantCulture);
            return true;
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value) { return TryGet(dict, key, out value); }
        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value) { return TryGet(dict, key, out value); }
        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value) { return TryGet(dict, key, out value); }
        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value) { return TryGet(dict, key, out value); }

        /// <summary>A list of points written as [{"x":..,"y":..,"z":..}, ...].</summary>
        public static bool TryGetVector3List(this Dictionary<string, object> dict, string key, out List<Vector3> value)
        {
            List<object> points;
            TryGet(dict, key, out points);
            value = points == null ? null : points.Cast<Dictionary<string, object>>().Select(p =>
            {
                float x, y, z;
                p.TryGetFloat("x", out x);
                p.TryGetFloat("y", out y);
                p.TryGetFloat("z", out z);
                return new Vector3(x, y, z);
            }).ToList();
            return points != null;
        }

        /// <summary>The record under key, built from its fields with saved values on top.</summary>
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
        {
            object fields = null;
            if (dict != null) dict.TryGetValue(key, out fields);
            value = new T();
            value.LoadFromDict(key, fields as Dictionary<string, object>);
            return fields != null;
        }
    }
}
