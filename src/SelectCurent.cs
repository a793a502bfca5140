/*
 * Saves the car currently shown in the garage as the player's selection, logs it as an analytics
 * event and loads the main scene. UpdateState shows the button only while the garage's current car
 * equals Id.
 */
using System.Collections.Generic;
using Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectCurent : MonoBehaviour
{
    public int Id;
    public Button Ui;

    private IAnalytics _flurry;
    private void Awake()
    {
        _flurry = MonoSingleton<Flurry>.Instance;
    }
    public void Select()
    {
        var blackboard = GameObject.Find("Garage").GetComponent<Blackboard>();
        var carId = blackboard.GetValue<int>("CurentCar");
        PlayerPrefs.SetInt("SelectedCar", carId);
        // Flushes the choice to disk now rather than leaving it to be written at application quit.
        PlayerPrefs.Save();

        _flurry.LogEvent("SelectCar", new Dictionary<string, string>
        {
            {"CarNumber",carId.ToString() }
        });

        SceneManager.LoadScene("main");
    }

    void UpdateState()
    {
        var blackboard = GameObject.Find("Garage").GetComponent<Blackboard>();
        var id = blackboard.GetValue<int>("CurentCar");
        if (id != Id && Ui != null)
        {
            Ui.gameObject.SetActive(false);
        }
        else if (Ui != null)
        {
            Ui.gameObject.SetActive(true);
        }
    }

}
