using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene through a loading scene: the loading scene comes first, and its Loading component
/// then loads the scene asked for.
/// </summary>
public class Loading : MonoBehaviour
{
    private static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        SceneManager.LoadScene(loadingScene);
    }

    void Start()
    {
        SceneManager.LoadScene(nextScene);
    }
}
