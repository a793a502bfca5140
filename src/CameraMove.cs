/*
 * Advances the orthographic camera's RoadPosition along the road each frame and pulls it toward
 * the player car. The player's VelocityLimit is found lazily, and Process fails until a player
 * exists. On the first successful lookup the camera snaps to the car's z. After that, RoadPosition
 * moves forward at HurryUpCameraSpeed and also closes any gap when it is behind the car.
 */
using UnityEngine;

public class CameraMove : BTAction
{
    public float HurryUpCameraSpeed;

    private VelocityLimit _carVelocityLimit;
    private CameraOrthographic _cameraOrthographic;

    protected override void Awake()
    {
        base.Awake();

        _cameraOrthographic = GetComponent<CameraOrthographic>();
    }

    private bool Init()
    {
        if (!FindPlayer())
        {
            return false;
        }

        _cameraOrthographic.RoadPosition = _carVelocityLimit.transform.position.z;

        return true;
    }

    public override ActionResult Process()
    {
        // Retries the lookup on every call while no car has been found.
        if (_carVelocityLimit == null)
        {
            if (!Init())
            {
                return ActionResult.Fail;
            }
        }

        float currentPos = _cameraOrthographic.RoadPosition;
        currentPos += HurryUpCameraSpeed * Time.deltaTime;

        // Positive when the car is ahead of the camera; when the car is behind, the camera is not
        // pulled back.
        float gap = _carVelocityLimit.transform.position.z - currentPos;

        if (gap > 0.0f) {
            // The step is proportional to the gap, so a larger lag catches up faster. It is scaled
            // by the car's VelocityClamp over the current MaxGap.
            currentPos = Mathf.MoveTowards(currentPos, _carVelocityLimit.transform.position.z, gap * Time.deltaTime * (_carVelocityLimit.VelocityClamp / _cameraOrthographic.CurrentParameters.MaxGap)); 
        }

        _cameraOrthographic.RoadPosition = currentPos;

        return ActionResult.Success;
    }

    private bool FindPlayer()
    {
        GameObject player = Player.Instance;
        if (player == null)
        {
            return false;
        }

        _carVelocityLimit = player.GetComponent<VelocityLimit>();
        if (_carVelocityLimit == null)
        {
            return false;
        }

        return true;
    }
}
