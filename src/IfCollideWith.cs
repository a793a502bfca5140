/*
 * Latches the first collision with an object whose tag is in Tags and which is not in Exclude.
 * From then on Process succeeds until the component is re-enabled. On that hit it stores the
 * relative velocity and contact points on the blackboard and removes all rigidbody constraints.
 */
using System.Collections.Generic;
using UnityEngine;

public class IfCollideWith : BTAction
{
    public List<string> Tags;
    public List<GameObject> Exclude;
    private bool _collide;
    private Rigidbody _body;

    protected override void Awake()
    {
        base.Awake();
        _body = GetComponent<Rigidbody>();
    }

    private void OnEnable()
    {
        // Clears the latch each time the component is enabled.
        _collide = false;
    }

    public override ActionResult Process()
    {
        if (_collide)
        {
            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Later collisions are ignored, so the stored velocity and contacts stay those of the
        // first hit.
        if (_collide)
        {
            return;
        }

        foreach (GameObject obj in Exclude)
        {
            if (collision.gameObject == obj)
            {
                return;
            }
        }

        foreach (string tag in Tags)
        {
            // Assigned on each loop pass. The break keeps it true on a match; with no match it
            // ends false.
            _collide = collision.gameObject.tag == tag;
            if (_collide)
            {
                blackboard.SetValue("CollisionVelocity", collision.relativeVelocity);
                blackboard.SetValue("Contacts", collision.contacts);
                _body.constraints = RigidbodyConstraints.None;
                break;
            }
        }
    }
}
