/*
 * On the first gem hit, ends the round once: raises StopAmbient and StartIntro, then shows
 * WinCanvas. After LoadEasterEgg, Update hides WinCanvas and lifts the main camera at
 * CameraMovementSpeed units per second until it reaches FinalCameraHeight, then loads the
 * "easterEgg" scene. GameEnded is also read by LightBeamManager and PointerController to stop
 * beams and mirror selection.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using ScriptableCore;

public class EndGameManager : MonoBehaviour
{
    public bool GameEnded = false;
    public bool EasterEggStarted = false;
    public GameEvent StopAmbient;
    public GameEvent StartIntro;
    public GameObject WinCanvas;
    public int CameraMovementSpeed = 15;
    public float FinalCameraHeight = 160;

    public void Update()
    {

        if (EasterEggStarted)
        {
            WinCanvas.SetActive(false);
            MoveCameraUp();
        }
    }

    public void OnGemHit()
    {
        // The GameEnded guard makes repeated gem hits do nothing after the first.
        if (GameEnded == false)
            EndGame();
    }

    public void LoadEasterEgg()
    {
        EasterEggStarted = true;
    }

    private void MoveCameraUp()
    {
        // For example, a camera at y 10 with speed 15 and height 160 reaches the height in about
        // 10 seconds.
        if(Camera.main.transform.position.y >= FinalCameraHeight)
        {
            LoadNextGame();
            return;
        }

        var newPosition = Camera.main.transform.position;
        newPosition.y += Time.deltaTime * CameraMovementSpeed;
        Camera.main.transform.position = newPosition;


    }
    private void EndGame()
    {
        GameEnded = true;

        StopAmbient.Raise();
        StartIntro.Raise();

        ShowEndText();
    }

    private void ShowEndText()
    {
        WinCanvas.SetActive(true);
    }

    private void LoadNextGame()
    {
        SceneManager.LoadScene("easterEgg");
    }
  
}
