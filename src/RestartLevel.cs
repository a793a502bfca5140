/*
 * Reloads the scene named "main"; RestartFast first saves a PlayerPrefs "Restart" value of 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartLevel : BTAction
{

    public override ActionResult Process()
    {
        Restart();
        return ActionResult.Success;
    }

    public void Restart()
    {
        SceneManager.LoadScene("main");
    }

    public void RestartFast()
    {
        PlayerPrefs.SetInt("Restart",1);
        PlayerPrefs.Save();
        SceneManager.LoadScene("main");
    }
}
