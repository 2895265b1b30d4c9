using UnityEngine;

/// <summary>
/// The game's time scale: 0 stops play behind a panel, 0.5 slows it, 1 is normal speed.
/// </summary>
public static class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
