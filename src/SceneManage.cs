using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// The map select: fills the map cards from the map records of the game data, in their order,
/// and marks the chosen card.
/// </summary>
public class SceneManage : MonoBehaviour
{
    public List<SceneSelectMap> maps;
    public SceneSelectMap nowMap;

    void Start()
    {
        int index = 0;
        foreach (KeyValuePair<string, object> record in Main.Sington().GetGameDate())
        {
            string schema;
            ((Dictionary<string, object>)record.Value).TryGetString("_gdeSchema", out schema);
            if (schema != "SceneData" || index >= maps.Count)
            {
                continue;
            }
            GDESceneDataData scene;
            Main.Sington().GetGameDate().TryGetCustom(record.Key, out scene);
            maps[index].InitData(scene, index);
            index++;
        }
    }

    public void CheckSceleState(SceneSelectMap map)
    {
        nowMap = map;
        foreach (SceneSelectMap card in maps)
        {
            card.SelectImage.enabled = card == map;
        }
    }
}
