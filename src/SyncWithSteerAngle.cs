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
		Vector3 yup = transform.parent.up;
		float xang = 0;
		// Breaks the parent's rotation into angle and axis, then adds twice the wheel's steer
		// angle to the angle.
		transform.parent.rotation.ToAngleAxis(out xang, out yup);
		Quaternion rott = Quaternion.AngleAxis(xang + targetCollider.steerAngle * 2, yup);
		// Skips frames where the rotation comes out as NaN.
		if (!float.IsNaN(rott.x))
		{
			gameObject.transform.rotation = rott;
		}
	}
}
