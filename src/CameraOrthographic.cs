using UnityEngine;

/// <summary>
/// Places the camera along the road by RoadPosition (which CameraMove moves), shakes it for
/// ShakeTime after StartShake, and holds the parameters for each screen orientation.
/// </summary>
public class CameraOrthographic : MonoBehaviour
{
    [System.Serializable]
    public class OrientationParameters
    {
        /// <summary>
        /// The lead of the car over the road position at which the camera keeps pace with the
        /// car's top speed; CameraMove closes a smaller lead more slowly.
        /// </summary>
        public float MaxGap = 10f;
    }

    public OrientationParameters Portrait = new OrientationParameters();
    public OrientationParameters Landscape = new OrientationParameters();
    public float ShakeTime = 0.5f;
    public float ShakeAmplitude = 0.2f;

    private Vector3 _startPosition;
    private float _shakeTimer;

    /// <summary>
    /// The z on the road the camera stands at; 0 is where the scene placed it.
    /// </summary>
    public float RoadPosition { get; set; }

    public OrientationParameters CurrentParameters
    {
        get
        {
            bool landscape = Screen.orientation == ScreenOrientation.LandscapeLeft ||
                Screen.orientation == ScreenOrientation.LandscapeRight;
            return landscape ? Landscape : Portrait;
        }
    }

    public void StartShake()
    {
        _shakeTimer = ShakeTime;
    }

    private void Awake()
    {
        _startPosition = transform.position;
    }

    private void LateUpdate()
    {
        Vector3 shake = Vector3.zero;
        if (_shakeTimer > 0f)
        {
            _shakeTimer -= Time.deltaTime;
            shake = new Vector3(Random.Range(-ShakeAmplitude, ShakeAmplitude), Random.Range(-ShakeAmplitude, ShakeAmplitude), 0f);
        }

        transform.position = _startPosition + Vector3.forward * RoadPosition + shake;
    }
}
