/*
 * Keeps one lazily created ModeInfo that survives scene loads and holds the PlayerPrefs key names
 * for the mode flags and the saved car pose. The mode flags are stored as ints, and only the value
 * 1 counts as set. StoreCarPosition writes six floats, and oldCarPosition and oldCarAngle read
 * them back; before any store both return zero vectors, because PlayerPrefs.GetFloat defaults to
 * 0. GameStartSet runs from Start and seeds the three mode flags once.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour
{
    private static ModeInfo sington;

    public string IsFreeMode = "IsFreeMode";
    public string FreeModeIsUnLock = "FreeModeIsUnLock";
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";
    public string carPosition_X = "carPosition_X";
    public string carPosition_Y = "carPosition_Y";
    public string carPosition_Z = "carPosition_Z";
    public string carAngle_X = "carAngle_X";
    public string carAngle_Y = "carAngle_Y";
    public string carAngle_Z = "carAngle_Z";
    
    public static ModeInfo GetSington()
    {
        // The new GameObject is kept across scene loads, so later calls in any scene return this
        // same component and its key strings.
        if (sington == null)
        {
            GameObject temp = new GameObject();
            temp.name = "ModeInfoSington";
            DontDestroyOnLoad(temp);
            sington = temp.AddComponent<ModeInfo>();
        }
        return sington;
    }

    public void StoreCarPosition(Vector3 position, Vector3 angle)
    {
        PlayerPrefs.SetFloat(carPosition_X, position.x);
        PlayerPrefs.SetFloat(carPosition_Y, position.y);
        PlayerPrefs.SetFloat(carPosition_Z, position.z);
        PlayerPrefs.SetFloat(carAngle_X, angle.x);
        PlayerPrefs.SetFloat(carAngle_Y, angle.y);
        PlayerPrefs.SetFloat(carAngle_Z, angle.z);
    }

    public Vector3 oldCarPosition()
    {
        Vector3 position = new Vector3(PlayerPrefs.GetFloat(carPosition_X), PlayerPrefs.GetFloat(carPosition_Y), PlayerPrefs.GetFloat(carPosition_Z));
        return position;
    }

    public Vector3 oldCarAngle()
    {
        Vector3 angle = new Vector3(PlayerPrefs.GetFloat(carAngle_X), PlayerPrefs.GetFloat(carAngle_Y), PlayerPrefs.GetFloat(carAngle_Z));
        return angle;
    }

    void Start()
    {
        GameStartSet();
    }
    
    public void GameStartSet()
    {
        // The literal first-run key defaults to 0 on a fresh install, so the three flags are
        // written as 0 once; setting the key to 1 makes later starts leave them alone.
        if (PlayerPrefs.GetInt("FristTime_Set", 0) == 0)
        {
            PlayerPrefs.SetInt(IsFreeMode, 0);
            PlayerPrefs.SetInt(FreeModeIsUnLock, 0);
            PlayerPrefs.SetInt(HaveEnteredFreeMode, 0);
            PlayerPrefs.SetInt("FristTime_Set", 1);
        }
    }


    public bool IsInFreeMode()
    {

		// A missing key reads as 0, so before GameStartSet runs this still returns false.
		if (PlayerPrefs.GetInt(IsFreeMode) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool UnlockFreeMode()
    {
        // This only reads the unlock flag and returns true for 1; it writes nothing.
        if (PlayerPrefs.GetInt(FreeModeIsUnLock) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
