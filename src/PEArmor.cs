/*
 * When the effect starts, adds one to ArmorManager's Armor count.
 */
using UnityEngine;

public class PEArmor : PowerupEffect
{
	protected override void OnStart()
	{
		ArmorManager.Instance.Armor++;
	}
}
