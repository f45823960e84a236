/*
 * A single shared instance passes the scene name straight to SceneManager.LoadScene.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// シーン切り替え
/// </summary>
public class SceneController
{
    public static readonly SceneController Instance = new SceneController();

    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
