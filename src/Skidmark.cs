/*
 * Attaches a skid mark prefab to the wheel after SkidTime seconds of grounded braking, then
 * detaches it when braking ends or the wheel lifts, so the mark stays where it is.
 */
using UnityEngine;


public class Skidmark : MonoBehaviour
{
    public WheelCollider Colider;
    public GameObject SkidPref;
    public float SkidTime = 0.3f;
    GameObject _skid;
    float _timer;

    void Update()
    {

        if (Colider == null)
        {
            if (_skid != null)
            {
                Destroy(_skid);
                _skid = null;
            }
            return;
        }

        if (Colider.brakeTorque > 0 && Colider.isGrounded && _skid == null)
        {
            _timer += Time.deltaTime;
            if (_timer >= SkidTime)
            {
                _timer = 0;
                _skid = Instantiate(SkidPref, transform.position, transform.rotation);
                // Parenting keeps the mark moving with the wheel while the skid lasts.
                _skid.transform.parent = transform;
            }
        }
        else if (_skid != null && (Colider.brakeTorque <= 0 || !Colider.isGrounded))
        {
            _skid.transform.parent = null;
            _skid = null;
        }
        else if (Colider.brakeTorque <= 0)
        {
            // The timer resets only on brake release, so airborne braking keeps the seconds
            // already counted.
            _timer = 0;
        }
    }

}
