/*
 * On each frame this reads the blackboard "Contacts" array. At every contact it spawns a punch
 * effect, plus an explosion when that prefab is set, facing along the contact normal and sized by
 * the collision speed. It then clears the key so each collision is shown once.
 */
using BehaviourTrees;
using UnityEngine;

public class ShowPunchInContacts : MonoBehaviour {

    public GameObject PunchPref;
    public GameObject ExplosionPref;

    private Blackboard _blackboard;

    private void Awake()
    {
        _blackboard = GetComponent<Blackboard>();        
    }

    private void Update()
    {
        ContactPoint[] contacts = _blackboard.GetValue<ContactPoint[]>("Contacts");
        Vector3 collisionVelocity = _blackboard.GetValue<Vector3>("CollisionVelocity");
        if (contacts == null)
        {
            return;
        }

        foreach (ContactPoint contact in contacts)
        {
            GameObject obj = Instantiate(PunchPref, contact.point, Quaternion.LookRotation(contact.normal));
            // Scale rises linearly from 0.2 at speed 0 to 2 at speed 15, and Lerp clamps, so
            // faster hits stay at 2. Example: a speed of 7.5 gives a scale of 1.1.
            obj.transform.localScale = Vector3.Lerp(new Vector3(0.2f, 0.2f, 0.2f),new Vector3(2f, 2f, 2), collisionVelocity.magnitude / 15);

            if (ExplosionPref != null)
            {
                GameObject explosion = Instantiate(ExplosionPref, contact.point, Quaternion.LookRotation(contact.normal));
                explosion.transform.localScale = Vector3.Lerp(new Vector3(0.2f, 0.2f, 0.2f), new Vector3(2f, 2f, 2), collisionVelocity.magnitude / 15);
            }
        }
        _blackboard.SetValue("Contacts", null);

    }
}
