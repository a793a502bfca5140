/*
 * Keeps the object's yaw close to the heading it had at Awake or at pool Init, and ends the game
 * when the player rolls too far. Clamp runs both from Process and from FixedUpdate while
 * "CanClampAngle" is set on the blackboard.
 */
using UnityEngine;

public class ClampAngle : BTAction, PoolObjectInitializer
{
    public float AngleCheck = 0.5f;
    private float _startAngle;

    protected override void Awake()
    {
        base.Awake();

        _startAngle = transform.eulerAngles.y;
    }

    public void Init()
    {
        // Re-reads the heading when the object is reused from a pool.
        _startAngle = transform.eulerAngles.y;
    }

    public void Deinit()
    {
    }

    public override ActionResult Process()
    {

        Clamp();
        return ActionResult.Success;
    }

    private void FixedUpdate()
    {
        if (blackboard.GetValue<bool>("CanClampAngle"))
        {
            Clamp();
        } 
    }

    public void Clamp()
    {
        Vector3 angle = transform.eulerAngles;

        if (gameObject.tag == "Player")
        {
            // A roll between 60 and 300 degrees means the player has tilted past 60 either way.
            // This fires game over and clears "CanClampAngle", which stops the FixedUpdate clamps,
            // and frees all rigidbody constraints.
            if (angle.z >= 60.0f && angle.z <= 300.0f)
            {
                Debug.Log(gameObject.tag);
                Debug.Log("Clamp GameOver: " + angle.z);
                GameStateEvents.Instance.FireGameOver("Clamp Angle");
                blackboard.SetValue("CanClampAngle", false);

                Rigidbody body = GetComponent<Rigidbody>();
                if (body)
                {
                    body.constraints = RigidbodyConstraints.None;
                }
                return;
            }
        }

        Quaternion from = Quaternion.Euler(new Vector3(angle.x, _startAngle, angle.z));
        Quaternion to = Quaternion.Euler(new Vector3(angle.x, angle.y, angle.z));

        // Lerping 95% toward the current rotation pulls yaw back only 5% toward the start heading
        // on each call, so drift decays gradually.
        transform.rotation = Quaternion.Lerp(from, to, 0.95f);
    }
}
