/*
 * Lets the main car pass through cars while the effect is active. OnStart sets the body's
 * DisableCollisionTrigger flag and moves each child collider on the MainCar layer to GhostMainCar.
 * OnEnd reverses both changes, but only while the game is still started.
 */
using UnityEngine;

public class PEMainCarMovesThroughCars : PowerupEffect
{
	protected override void OnStart()
	{
        var carLogicBody = MainCar.Instance.RigidBody.GetComponent<CarLogicBody>();
	    carLogicBody.DisableCollisionTrigger = true;

        Collider[] colliders = MainCar.Instance.RigidBody.GetComponentsInChildren<Collider>();
	    foreach (var collider in colliders)
	    {
	        // Only MainCar-layer colliders are moved, so OnEnd can find the ones to restore by
	        // looking for GhostMainCar.
	        if (collider.gameObject.layer == SRLayers.MainCar)
	        {
	            collider.gameObject.layer = SRLayers.GhostMainCar;
	        }
	    }
	}

	protected override void OnEnd()
	{
	    // If the game is not running, the flag stays set and the colliders stay on GhostMainCar.
	    if (!GameStateEvents.Instance.IsGameStarted)
	        return;

        var carLogicBody = MainCar.Instance.RigidBody.GetComponent<CarLogicBody>();
        carLogicBody.DisableCollisionTrigger = false;
	    
        Collider[] colliders = MainCar.Instance.RigidBody.GetComponentsInChildren<Collider>();
	    foreach (var collider in colliders)
	    {
	        if (collider.gameObject.layer == SRLayers.GhostMainCar)
	        {
	            collider.gameObject.layer = SRLayers.MainCar;
	        }
	    }
	}
}
