/*
 * Steers left in phases. It returns Running while a DOTween tween runs on the Rigidbody, starts
 * SteerTween with -1, and reports Success on the next tick with no tween running.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(IfCollideWith), typeof(IfSwipeRight))]
public class SteerToLeft : BTAction {
	public List<WheelCollider> FrontWheels;
	public List<WheelCollider> BackWheels;
	public float SteerSpeed = 20;
	public float SteerForwardSpeed =  14;
	public float XAxis;

	private GameObject _node;
	private bool _steering;

	protected override void Awake()
	{
		base.Awake();
    }

	public override ActionResult Process()
	{
		if (DOTween.IsTweening(GetComponent<Rigidbody>()))
		{
			return ActionResult.Running;
		}
	    // The first tick with no tween starts the steer and returns Running; _steering makes the
	    // following such tick return Success and reset.
	    if (!_steering)
	    {
	        _steering = true;
            GetComponent<SteerTween>().Steer(-1);
            return ActionResult.Running;
	    }
	    _steering = false;


        return ActionResult.Success;

	}
}
