// Stand-in for the Rateme plug-in (WelbeVel.Rateme): a completed level asks for no rating here and
// goes straight on to its callback. Not its code.
using System;
using UnityEngine;

namespace WelbeVel.Rateme
{
    public class RatemeLevelHandler
    {
        static RatemeLevelHandler instance;

        public static RatemeLevelHandler GetInstance()
        {
            if (instance == null) instance = new RatemeLevelHandler();
            return instance;
        }

        public void CompleteLevel(string level, Action callback)
        {
            Debug.Log("Rate me: level " + level + " complete");
            callback();
        }
    }
}
