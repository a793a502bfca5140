/*
 * Overrides both hooks with empty bodies, so it acts like the base effect.
 */
using UnityEngine;

public class PEMainCarSpeedUp : PowerupEffect
{
	protected override void OnStart()
	{

	}

	protected override void OnEnd()
	{

	}
}
