/*
 * Tracks one trigger overlap with a collider whose tag is in Tags. It fires the sibling
 * FireStartBrake action when the overlap begins and FireEndBrake when it ends. The overlap is also
 * ended in Update when the tracked object becomes inactive. Process itself always fails; the work
 * happens in the callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class IfTriggerStayWith : BTAction
{
    public List<string> Tags;
    private Collider _collider;

    private FireStartBrake _fireStart;
    private FireEndBrake _fireEnd;

    protected override void Awake()
    {
        base.Awake();

        _fireStart = GetComponent<FireStartBrake>();
        _fireEnd = GetComponent<FireEndBrake>();
    }

    private void OnEnable()
    {
        // Forgets any overlap when re-enabled, without firing the end action.
        _collider = null;
    }

    private void Update()
    {
        if (_collider != null)
        {
            if (!_collider.gameObject.activeInHierarchy)
            {
                _collider = null;
                _fireEnd.Process();
            }
        }
    }

    public override ActionResult Process()
    {
        return ActionResult.Fail;
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (_collider == null)
        {
            // Only the first matching collider is tracked. Others entering meanwhile are ignored,
            // and their exits do not match it.
            if (Tags.Contains(collider.tag))
            {
                _collider = collider;
                _fireStart.Process();
            }
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (_collider == collider)
        {
            _collider = null;
            _fireEnd.Process();
        } 
    }
}
