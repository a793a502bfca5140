using UnityEngine;

/// <summary>
/// Shows FirstMaterial and SecondMaterial on this renderer in turn, each for Interval seconds, as a
/// flashing light does.
/// </summary>
public class PingPongMaterialSwap : MonoBehaviour
{
    public Material FirstMaterial;
    public Material SecondMaterial;
    public float Interval = 0.5f;

    private Renderer _renderer;

    private void Awake()
    {
        _renderer = GetComponent<Renderer>();
    }

    private void Update()
    {
        _renderer.sharedMaterial = (int)(Time.time / Interval) % 2 == 0 ? FirstMaterial : SecondMaterial;
    }
}
