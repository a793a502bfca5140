using UnityEngine;

/// <summary>
/// Runs along Path in TimeForPath seconds, then is destroyed.
/// </summary>
public class ElectricityParticle : MonoBehaviour
{
    public float TimeForPath;

    public CurvedPath Path { get; set; }

    /// <summary>
    /// 0 at the start of the path, 1 at its end.
    /// </summary>
    public float CurrentPercent { get; set; }

    private void Update()
    {
        CurrentPercent += Time.deltaTime / TimeForPath;
        if (CurrentPercent >= 1f)
        {
            Destroy(gameObject);
            return;
        }

        transform.position = Path.GetPosition(CurrentPercent);
    }
}
