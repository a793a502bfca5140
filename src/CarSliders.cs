/*
 * Drives a tuning screen for the player's car. Start finds Player.Instance and its tuning
 * components, then sets each slider from PlayerPrefs, falling back to the component's current
 * value. The On…Change handlers write a slider value straight into the matching component and
 * refresh the labels. OnSave stores all six values under keys made from the player's name plus a
 * suffix, the same pattern CarParametersInit reads.
 */
using UnityEngine.UI;
using UnityEngine;

public class CarSliders : MonoBehaviour
{
    public Text MaxSpeedText;
    public Slider MaxSpeed;

    public Text StartSpeedText;
    public Slider StartSpeed;

    public Text EnginePowerText;
    public Slider EnginePower;

    public Text BrakePowerText;
    public Slider BrakePower;

    public Text StopForceText;
    public Slider StopForceSlider;

    public Text TiltAnimationText;
    public Slider TiltAnimationSlider;
  

    private string _name;

    private VelocityLimit _velocityLimit;
    private WheelTorque _wheelTorque;
    private Blackboard _blackboard;
    private BrakeWheelTorque _brakeTorque;
    private StopForce _stopForce;
    private SteerTween _steerTween;

    private void Start()
    {
        GameObject player = Player.Instance;
        // With no player, every component field stays null and the sliders keep their editor
        // values.
        if(player == null) { return; }
        _name = player.name;
        _velocityLimit = player.GetComponent<VelocityLimit>();
        _wheelTorque = player.GetComponent<WheelTorque>();
        _blackboard = player.GetComponent<Blackboard>();
        _brakeTorque = player.GetComponent<BrakeWheelTorque>();
        _stopForce = player.GetComponent<StopForce>();
        _steerTween = player.GetComponent<SteerTween>();

        // Only VelocityLimit is checked before the others are read.
        if(_velocityLimit == null) { return; }

        // For a player named "Car", this reads the key "Car_MaxSpeed".
        MaxSpeed.value = PlayerPrefs.GetFloat(_name + "_MaxSpeed", _velocityLimit.VelocityClamp);
        StartSpeed.value = PlayerPrefs.GetFloat(_name + "_StartSpeed", _wheelTorque.StartPower);
        EnginePower.value = PlayerPrefs.GetFloat(_name + "_EnginePower", _blackboard.GetValue<float>("Speed"));
        BrakePower.value = PlayerPrefs.GetFloat(_name + "_BrakePower", _brakeTorque.BrakePower);
        StopForceSlider.value = PlayerPrefs.GetFloat(_name + "_StopForce", _stopForce.Force);
        TiltAnimationSlider.value = PlayerPrefs.GetFloat(_name + "_TiltAnimation", _steerTween.Tilt);

        UpdateText();
    }

    /// <summary>
    /// Changes take effect on the car immediately but are kept only after OnSave.
    /// </summary>
    public void OnMaxSpeedChange(float value)
    {
        _velocityLimit.VelocityClamp = value;
        UpdateText();
    }

    public void OnStartSpeedChange(float value)
    {
        _wheelTorque.StartPower = value;
        UpdateText();
    }

    public void OnEnginePowerChange(float value)
    {
        // Engine power is the Blackboard float "Speed", which CarParametersInit also reads.
        _blackboard.SetValue<float>("Speed", value);
        UpdateText();
    }

    public void OnBrakePowerChange(float value)
    {
        _brakeTorque.BrakePower = value;
        UpdateText();
    }

    public void OnStopForceChange(float value)
    {
        _stopForce.Force = value;
        UpdateText();
    }

    public void OnTiltAnimationChange(float value)
    {
        _steerTween.Tilt = value;
        UpdateText();
    }

    public void OnSave()
    {
        // Values are read back from the components, not the sliders, so only changes applied
        // through the handlers are saved.
        PlayerPrefs.SetFloat(_name + "_MaxSpeed", _velocityLimit.VelocityClamp);
        PlayerPrefs.SetFloat(_name + "_StartSpeed", _wheelTorque.StartPower);
        PlayerPrefs.SetFloat(_name + "_EnginePower", _blackboard.GetValue<float>("Speed"));
        PlayerPrefs.SetFloat(_name + "_BrakePower", _brakeTorque.BrakePower);
        PlayerPrefs.SetFloat(_name + "_StopForce", _stopForce.Force);
        PlayerPrefs.SetFloat(_name + "_TiltAnimation", _steerTween.Tilt);
        // Writes the preferences to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Labels show the slider positions, which match the components only after a handler has run.
    /// </summary>
    private void UpdateText()
    {
        MaxSpeedText.text = string.Format("Max Speed: {0}", MaxSpeed.value);
        StartSpeedText.text = string.Format("Start Speed: {0}", StartSpeed.value);
        EnginePowerText.text = string.Format("Engine Power: {0}", EnginePower.value);
        BrakePowerText.text = string.Format("Brake Power: {0}", BrakePower.value);
        StopForceText.text = string.Format("Stop Force: {0}", StopForceSlider.value);
        TiltAnimationText.text = string.Format("Tilt Animation: {0}", TiltAnimationSlider.value);
    }
}
