/*
 * Turns this object to its parent's rotation angle plus twice the wheel collider's steer angle,
 * about the parent's rotation axis. A result with NaN is skipped, and nothing happens without a
 * target collider.
 */
using DG.Tweening;
using UnityEngine;

public class SyncWithSteerAngle : MonoBehaviour {

	public WheelCollider targetCollider;

	private void Update()
	{
		if (targetCollider == null)
		{
			return;
		}
		Vector3 axis = transform.parent.up;
		float angle = 0;
		transform.parent.rotation.ToAngleAxis(out angle, out axis);
		Quaternion rotation = Quaternion.AngleAxis(angle + targetCollider.steerAngle * 2, axis);
		if (!float.IsNaN(rotation.x))
		{
			gameObject.transform.rotation = rotation;
		}
	}
}
