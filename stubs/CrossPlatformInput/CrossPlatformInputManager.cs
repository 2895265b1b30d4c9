// Stand-in for Standard Assets' CrossPlatformInputManager: input axes that the host sets. Not its code.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }
    }
}
