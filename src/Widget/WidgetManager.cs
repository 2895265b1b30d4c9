using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
    public enum WidgetName
    {
        ShopPanle
    }

    /// <summary>
    /// Opens widgets, panels made from the prefab "Widgets/&lt;name&gt;", one above the other.
    /// </summary>
    public class WidgetManager
    {
        private static WidgetManager instance;
        private List<GameObject> widgets = new List<GameObject>();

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
        /// Puts the widget on top. active: it shows at once; hideBelow: the widget under it is
        /// hidden; closeOthers: every other widget is removed first; reuse: an open widget of that
        /// name comes to the top instead of a new one.
        /// </summary>
        public void Push(WidgetName name, bool active, bool hideBelow, bool closeOthers, bool reuse)
        {
            widgets.RemoveAll(widget => widget == null);
            GameObject found = reuse ? widgets.Find(widget => widget.name == name.ToString()) : null;
            if (found != null)
            {
                widgets.Remove(found);
            }
            if (closeOthers)
            {
                widgets.ForEach(widget => Object.Destroy(widget));
                widgets.Clear();
            }
            if (hideBelow && widgets.Count > 0)
            {
                widgets[widgets.Count - 1].SetActive(false);
            }
            if (found == null)
            {
                found = (GameObject)Object.Instantiate(Resources.Load("Widgets/" + name));
                found.name = name.ToString();
            }
            found.SetActive(active);
            widgets.Add(found);
        }
    }
}
