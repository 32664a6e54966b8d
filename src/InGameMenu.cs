/*
 * Pause menu panel. Escape or the resume button restores normal time, clears Master's pause flag
 * and hides the panel; the close button quits the application.
 */
using UnityEngine;

public class InGameMenu : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ResumeButton();
        }
    }

    public void CloseButton()
    {
        Application.Quit();
    }

    public void ResumeButton()
    {
        Time.timeScale = 1.0f;
        Master.staticMaster.pauseMenuRunning = false;
        gameObject.SetActive(false);
    }
}
