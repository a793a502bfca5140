/*
 * When the effect ends during a running game, spawns a coin shower attached to the main car's
 * body, credits the car's InsuranceCost as coins and plays a reward animation for that amount.
 */
using UnityEngine;
using TypeSafe;

public class PEInsuranceAfterCrash : PowerupEffect
{
    
    protected override void OnEnd()
    {
        // If the game is not running when the effect ends, nothing is spawned and no coins are
        // granted.
        if (!GameStateEvents.Instance.IsGameStarted)
            return;

        GameObject InsuranceCoinShowerPrefab = SRResources.Effects.InsuranceCoinShower.Load();

        // Places the shower at the body position plus the prefab's local offset, and re-parenting
        // it afterwards makes it move with the car.
        GameObject InsuranceCoinShower =
            Object.Instantiate(InsuranceCoinShowerPrefab, MainCar.Instance.RigidBody.position + InsuranceCoinShowerPrefab.transform.localPosition, InsuranceCoinShowerPrefab.transform.localRotation);

        InsuranceCoinShower.transform.parent = MainCar.Instance.RigidBody;

        CoinsManager.Instance.Coins += MainCar.Instance.InsuranceCost;
        VideoRewardAnimation.Instance.ShowAnimation(MainCar.Instance.InsuranceCost, 2.5f);
    }
}
