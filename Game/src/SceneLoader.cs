/*
 * Replaces the current scenes with the scene named "game" when LoadGameScene is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void LoadGameScene()
    {
        SceneManager.LoadScene("game");
    }
}
