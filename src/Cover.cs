using UnityEngine;

/// <summary>
/// The cover's two mode buttons: each writes ModeInfo's flags and goes to the map select.
/// </summary>
public class Cover : MonoBehaviour
{
    public void OnNormalMode()
    {
        StartMode(false);
    }

    public void OnFreeMode()
    {
        StartMode(true);
    }

    private void StartMode(bool free)
    {
        ModeInfo mode = ModeInfo.GetSington();
        // The first-launch defaults are written first, so they cannot overwrite the chosen mode.
        mode.GameStartSet();
        PlayerPrefs.SetInt(mode.IsFreeMode, free ? 1 : 0);
        if (free)
        {
            PlayerPrefs.SetInt(mode.HaveEnteredFreeMode, 1);
        }
        Loading.LoadScene("Garage", "Loading");
    }
}
