// Stand-in for NodeCanvas's Blackboard component (NodeCanvas.Framework): named values read and
// written by name. Not its code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public class Blackboard : MonoBehaviour
    {
        public Dictionary<string, object> variables = new Dictionary<string, object>();

        /// <summary>The value under varName as T, or T's default when there is none.</summary>
        public T GetValue<T>(string varName)
        {
            object value;
            return variables.TryGetValue(varName, out value) ? (T)Convert.ChangeType(value, typeof(T)) : default(T);
        }

        public void SetValue(string varName, object value)
        {
            variables[varName] = value;
        }
    }
}
