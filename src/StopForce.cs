/*
 * While the blackboard "Stop" is true, pushes the Rigidbody backward each physics step as long as
 * its z velocity is positive.
 */
using UnityEngine;

public class StopForce : MonoBehaviour
{
    public float Force;

    private void FixedUpdate()
    {
        bool stop = GetComponent<Blackboard>().GetValue<bool>("Stop");
        if (stop)
        {
            Rigidbody rigid = GetComponent<Rigidbody>();
            if (rigid.velocity.z > 0)
            {
                // Force is multiplied by 10000 and by the fixed timestep that deltaTime returns
                // inside FixedUpdate.
                rigid.AddForce(Vector3.back * Force * 10000 * Time.deltaTime);
            }
        }
    }
}
