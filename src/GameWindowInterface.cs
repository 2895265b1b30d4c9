using System.Collections.Generic;
using UnityEngine;

public enum GameWindow
{
    DailyBonus
}

/// <summary>
/// A window of the cover screen, opened and closed by its buttons. One window is registered for
/// each kind; a registered window starts closed, and registering a new one closes the old.
/// </summary>
public class GameWindowInterface : MonoBehaviour
{
    public bool isActivate;
    private static Dictionary<GameWindow, GameWindowInterface> windows = new Dictionary<GameWindow, GameWindowInterface>();

    public virtual void OpenWindow()
    {
        isActivate = true;
        gameObject.SetActive(true);
    }

    public virtual void CloseWindow()
    {
        isActivate = false;
        gameObject.SetActive(false);
    }

    public static void RegiseWindow(GameWindow window, GameWindowInterface windowCtrl)
    {
        GameWindowInterface old;
        if (windows.TryGetValue(window, out old) && old != null && old != windowCtrl)
        {
            old.CloseWindow();
        }
        windows[window] = windowCtrl;
        windowCtrl.CloseWindow();
    }
}
