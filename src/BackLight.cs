using UnityEngine;

/// <summary>
/// A car's brake light: Lamp shows EnabledMaterial while the car brakes and DisabledMaterial when
/// it stops braking. Sits on the car's object, where the brake events are sent.
/// </summary>
public class BackLight : MonoBehaviour, IStartBrakeHandler, IEndBrakeHandler
{
    public Renderer Lamp;
    public Material EnabledMaterial;
    public Material DisabledMaterial;

    public void OnStartBrake()
    {
        Lamp.sharedMaterial = EnabledMaterial;
    }

    public void OnEndBrake()
    {
        Lamp.sharedMaterial = DisabledMaterial;
    }
}
