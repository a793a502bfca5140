/*
 * Moves this object along its local z toward a point ahead of the player, with the lead distance,
 * speed and gain all rising as the player speeds up.
 */
using UnityEngine;

public class FolowTarget : BTAction
{
    public float MaxVelocity = 17.0f;
    public float MaxThreshold = 0.2f;
    public float MinThreshold = 0.1f;
    public float MaxSpeed = 3.5f;
    public float MinSpeed = 1.5f;
    public float MinShift;
    public float MaxShift = 1.5f;

    private Transform _target;
    private Rigidbody _body;

    private void Init()
    {
        GameObject player = Player.Instance;
        if (player == null)
        {
            return;
        }

        _target = player.transform;
        _body = player.GetComponent<Rigidbody>();
    }

    public override ActionResult Process()
    {
        // Retries the player lookup on each call until one exists.
        if (_target == null)
        {
            Init();
            if (_target == null)
            {
                return ActionResult.Fail;
            }
        }

        float vel = _body.velocity.magnitude;
        // t is the player's speed as a fraction of MaxVelocity. Mathf.Lerp clamps t to 0..1, so
        // speeds above MaxVelocity use the Max values.
        float t = vel / MaxVelocity;

        float shift = Mathf.Lerp(MinShift, MaxShift, t);
        float speed = Mathf.Lerp(MinSpeed, MaxSpeed, t);
        float threshold = Mathf.Lerp(MinThreshold, MaxThreshold, t);

        float target = _target.position.z + shift;
        float position = transform.position.z;
        float delta = target - position;
        // A proportional follow: the object moves by the remaining gap times threshold, speed and
        // frame time. At rest with the defaults, that is 0.1 * 1.5 = 0.15 of the gap per second.
        transform.Translate(Vector3.forward * delta * threshold * speed * Time.deltaTime);
        
        return ActionResult.Success;
    }
}
