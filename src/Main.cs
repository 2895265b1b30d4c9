using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// Lazily created singleton that survives scene loads. It loads the game data once and hands out
/// the user record and the level records.
/// </summary>
public class Main : MonoBehaviour
{
    private static Main sington;
    private GDEUserDataData userData;
    private Dictionary<int, GDELevelDataData> levels = new Dictionary<int, GDELevelDataData>();

    public static Main Sington()
    {
        if (sington == null)
        {
            GameObject temp = new GameObject();
            temp.name = "MainSington";
            DontDestroyOnLoad(temp);
            sington = temp.AddComponent<Main>();
            GDEDataManager.Init("gde_data");
        }
        return sington;
    }

    public GDEUserDataData GetUserData()
    {
        if (userData == null)
        {
            GetGameDate().TryGetCustom("UserData", out userData);
        }
        return userData;
    }

    /// <summary>
    /// Every record of the game data by key.
    /// </summary>
    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    /// <summary>
    /// The record of the given level, or null past the last level in the data.
    /// </summary>
    public GDELevelDataData GetNowLevelData(int level)
    {
        GDELevelDataData levelData;
        if (!levels.TryGetValue(level, out levelData))
        {
            if (!GetGameDate().TryGetCustom("Level" + level, out levelData))
            {
                levelData = null;
            }
            levels[level] = levelData;
        }
        return levelData;
    }

    /// <summary>
    /// Plays the named sound effect on a source of its own and returns that source.
    /// </summary>
    public static AudioSource PlaySoundEffect(string name)
    {
        GameObject effect = new GameObject(name);
        effect.transform.parent = Sington().transform;
        AudioSource source = effect.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>(name);
        source.Play();
        return source;
    }
}
