/*
 * Randomly spawns rows of coins on the current level section while play is active. The chance of a
 * set builds up on the blackboard under "CoinSetChance" with each call, in proportion to the
 * level's Size, and resets to 0 once a set is placed. A set goes in one lane at x = ±1.5, usually
 * the lane opposite the car, at a random z within the section. It is placed only if downward
 * raycasts find nothing in the way at the coin spots.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenerateCoins : BTAction {
    public float StartChance;
    public GameObject CoinPrefab;
    public LayerMask LayersToIgnore;
    public float DistanceBetweenCoins = 1.0f;
    public List<int> NumbersOfCoins;
    public float CoinY = 0.32f;

    protected override void Awake() {
        base.Awake();

        blackboard.SetValue("CoinSetChance", StartChance);
    }

    public override ActionResult Process() {
        bool isPlay = blackboard.GetValue<bool>("IsPlay");
        if (!isPlay) {
            return ActionResult.Fail;
        }

        float size = blackboard.GetValue<float>("Size");
        float chance = blackboard.GetValue<float>("CoinSetChance");

        // For example, Size 40 adds 0.4 per call.
        chance += (size / 40.0f) / 2.5f;

        // Random.value lies in 0..1, so a chance above 1 always tries to place a set.
        if (chance > Random.value) {
            if (GenerateCoinSet()) {
                // A failed placement keeps the accumulated chance for the next call.
                chance = 0.0f;
            }
        }

        blackboard.SetValue("CoinSetChance", chance);
        return ActionResult.Success;
    }

    public bool GenerateCoinSet() {
        // NumbersOfCoins must not be empty.
        int numCoins = NumbersOfCoins[Random.Range(0, NumbersOfCoins.Count)];
        float size = blackboard.GetValue<float>("Size");

        GameObject level = blackboard.GetValue<GameObject>("LevelObject");
        if (level == null) {
            return false;
        }

        MainCar car = MainCar.Instance;
        if (car == null) {
            return false;
        }

        // Picks the lane on the other side of the car's x.
        float position = car.CurrentPosition.x > 0.0f ? -1.5f : 1.5f;
        float otherPosition = car.CurrentPosition.x > 0.0f ? 1.5f  : -1.5f;

        // Uses the car's own side 30% of the time.
        float startPosition = Random.value < 0.3f ? otherPosition : position;

        bool isValid = true;

        float startPos = level.transform.position.z - size / 2.0f + DistanceBetweenCoins;
        // The range keeps the whole row inside the section with a margin. With Size 40 at z 100,
        // spacing 1 and 5 coins, start falls between 81 and 114.
        float endPos = level.transform.position.z + size / 2.0f - DistanceBetweenCoins * (numCoins + 1);
		float start = Random.Range(startPos, endPos);

        for (int i = 0; i < numCoins; ++i) {
            RaycastHit hit;
            Vector3 p = new Vector3(startPosition, 100.0f, start + DistanceBetweenCoins * i);
            // Casts down from height 100, skipping LayersToIgnore. A hit at height CoinY or more
            // in absolute value blocks the set; spots with no hit do not.
            if (Physics.Raycast(p, -Vector3.up, out hit, 1000.0f, ~LayersToIgnore)) {
                bool isCoin = Mathf.Abs(hit.point.y) < CoinY;
                isValid = isValid && isCoin;
            }
        }

        if (isValid) {
            for (int i = 0; i < numCoins; ++i) {
                Vector3 p = new Vector3(startPosition, CoinY, start + DistanceBetweenCoins * i);
                Object.Instantiate(CoinPrefab, p, Quaternion.identity);
            }
        } else {
            return false;
        }

        return true;
    }
} //GenerateCoins
