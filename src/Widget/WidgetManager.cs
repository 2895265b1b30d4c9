using UnityEngine;

namespace milaTor.Widget
{
    public enum WidgetName
    {
        ShopPanle
    }

    /// <summary>
    /// Opens widgets, panels made from the prefab "Widgets/&lt;name&gt;".
    /// </summary>
    public class WidgetManager
    {
        private static WidgetManager instance;

        public static WidgetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WidgetManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes the widget from the prefab "Widgets/&lt;name&gt;", names it, and shows it when
        /// active is set. hideBelow, closeOthers and reuse are not used.
        /// </summary>
        public void Push(WidgetName name, bool active, bool hideBelow, bool closeOthers, bool reuse)
        {
            GameObject widget = (GameObject)Object.Instantiate(Resources.Load("Widgets/" + name));
            widget.name = name.ToString();
            widget.SetActive(active);
        }
    }
}
