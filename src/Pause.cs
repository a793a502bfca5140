/*
 * Freezes game time by setting Time.timeScale to 0, and lets a pause toggle switch between the
 * pause menu and a delay overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : BTAction
{
    public GameObject PauseUI;
    public Toggle PauseBtn;
    public GameObject DelayUI;
    
    public override ActionResult Process()
    {
        Stop();
        return ActionResult.Success;
    }

    public void Stop()
    {
        Time.timeScale = 0;
    }

    public void Togle()
    {
        // When already paused with the delay overlay hidden, this hides the pause menu and shows
        // the delay overlay, and time stays at 0; any other case pauses and shows the pause menu.
        if (Time.timeScale==0&&!DelayUI.activeSelf) {
            if (PauseUI != null) {
                PauseBtn.isOn = false;
                PauseUI.SetActive(false);
                DelayUI.SetActive(true);

            }
        }
        else
        {
            Time.timeScale=0;
            if (PauseUI != null) {
                PauseBtn.isOn = true;
                PauseUI.SetActive(true);
                DelayUI.SetActive(false);
            }
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // Backgrounding the app during play only turns the pause toggle on; timeScale is not
        // touched here.
        if (pause && GameStateEvents.Instance.State == GameState.Playing) {
            PauseBtn.isOn = true;
        }

    }
}
