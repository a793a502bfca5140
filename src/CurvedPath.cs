using UnityEngine;

/// <summary>
/// A Bezier curve from the first point to the last; the points between bend it.
/// </summary>
public class CurvedPath : MonoBehaviour
{
    public Transform[] Points;

    /// <summary>
    /// The position at percent 0..1 of the way along the curve.
    /// </summary>
    public Vector3 GetPosition(float percent)
    {
        var positions = new Vector3[Points.Length];
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = Points[i].position;
        }

        for (int count = positions.Length - 1; count > 0; count--)
        {
            for (int i = 0; i < count; i++)
            {
                positions[i] = Vector3.Lerp(positions[i], positions[i + 1], percent);
            }
        }

        return positions[0];
    }
}
