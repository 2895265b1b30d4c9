using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level list of the chosen map: each level shows whether it is locked, and an unlocked level
/// starts when chosen.
/// </summary>
public class LevelSelect : MonoBehaviour
{
    public GameObject levelPanel;
    public Text[] levelTexts;

    public void ShowLevel(SceneSelectMap map)
    {
        map.nowLevels.Clear();
        for (int i = 0; i < levelTexts.Length; i++)
        {
            GDELevelDataData level = Main.Sington().GetNowLevelData(i + 1);
            levelTexts[i].gameObject.SetActive(level != null);
            if (level == null)
            {
                continue;
            }
            map.nowLevels.Add(level);
            levelTexts[i].text = "Level " + (i + 1) + (level.isunlcok ? string.Empty : " locked");
        }
        levelPanel.SetActive(true);
    }

    public void ChooseLevel(int level)
    {
        GDELevelDataData levelData = Main.Sington().GetNowLevelData(level);
        if (levelData == null || !levelData.isunlcok)
        {
            return;
        }
        Main.Sington().GetUserData().nowlevel = level;
        Loading.LoadScene("ingame", "Loading");
    }
}
