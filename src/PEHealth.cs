/*
 * When the effect starts, adds one to HealthManager's Health count.
 */
using UnityEngine;

public class PEHealth : PowerupEffect
{
	protected override void OnStart()
	{
		HealthManager.Instance.Health++;
	}
}
