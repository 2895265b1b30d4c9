/*
 * One shared instance, created on first use of DefaultCenter, keeps a list of components for each
 * notification name. PostNotification wraps the sender and name in a Notification and hands it to
 * each listed component through Unity's SendMessage, so the method called is the one named like
 * the notification. A component sees a post only if it registered before it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posts named notifications to the components that observe them. Each observer gets the call as
/// SendMessage delivers it, with the Notification as its argument; observers that are gone are
/// dropped.
/// </summary>
public class NotificationCenter
{
    private static NotificationCenter defaultCenter;
    private Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    public void AddObserver(Component observer, string name)
    {
        List<Component> observers;
        if (!notifications.TryGetValue(name, out observers))
        {
            observers = new List<Component>();
            notifications[name] = observers;
        }
        // A component registered twice still gets one message per post.
        if (!observers.Contains(observer))
        {
            observers.Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> observers;
        if (!notifications.TryGetValue(name, out observers))
        {
            return;
        }
        // Unity's == reports destroyed components as null, so this removes them from the stored
        // list for good.
        observers.RemoveAll(observer => observer == null);
        Notification note = new Notification(sender, name);
        foreach (Component observer in observers.ToArray())
        {
            if (observer != null)
            {
                // A component with no method of that name is passed over without an error.
                observer.SendMessage(name, note, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;

        public Notification(Component sender, string name)
        {
            this.sender = sender;
            this.name = name;
        }
    }
}
