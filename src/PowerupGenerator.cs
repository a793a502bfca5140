/*
 * Spawns random powerup pickups ahead of the car. Once the game starts, it sets a first target
 * distance. Each frame it compares the travelled distance plus a look-ahead against that target
 * and tries to spawn when the target is passed. A rejected attempt (occupied spot, banned police
 * pickup, or powerup already active) moves the target by the retry distance, and a successful
 * spawn adds a new random gap. In the editor, a non-empty debug list replaces the normal prefabs,
 * and gaps are scaled by a debug multiplier.
 */
using UnityEngine;
using System.Collections.Generic;
using TypeReferences;
using TypeSafe;


public class PowerupGenerator : MonoBehaviour
{
    #region Inspector Variables

    /// <summary>
    /// Range for the random gap added after each successful spawn.
    /// </summary>
    [SerializeField] private MinMaxFloat _distanceBetweenPowerups;

    [SerializeField] private PowerupItem _policePowerup;

    [SerializeField] private List<PowerupItem> _powerupPrefabs;

    [SerializeField] private List<PowerupItem> _debugPrefabs;
    
    [SerializeField]
    [Range(0.05f, 2f)] 
    private float _debugMultiplierForDistance = 1f;

    /// <summary>
    /// Look-ahead added to the travelled distance, and this sum becomes the spawn's z position.
    /// </summary>
    [SerializeField] private float _outrunningDistance = 60f;
    /// <summary>
    /// Distance added to the target after a rejected spawn before the next attempt.
    /// </summary>
    [SerializeField] private float _retryDistance = 10f;
    #endregion

    #region Member Variables

    /// <summary>
    /// Value of _currentDistance at which the next spawn is attempted.
    /// </summary>
    private float _nextPowerupDistance;
    private float _currentDistance;

    #endregion

    #region MonoBehaviour

    private void Start ()
	{
	    // The debug list replaces the normal list only in the editor, and only when it has
	    // entries.
	    if (Application.isPlaying &&
            Application.isEditor &&
            _debugPrefabs.Count > 0) {
	        _powerupPrefabs = _debugPrefabs;
	    }


	    GameStateEvents.Instance.GameStarted += OnGameStarted;
	}

    private void OnDestroy()
    {
        GameStateEvents.Instance.GameStarted -= OnGameStarted;
    }

    private void OnGameStarted()
    {
        // Example: total 0 and look-ahead 60 give a base of 30, then a random gap g is added, so
        // the first attempt comes once total + 60 exceeds 30 + g.
        _nextPowerupDistance = DistanceManager.Instance.TotalDistance + _outrunningDistance - 30f;
        DecideNextPowerupDistance();
    }

    private void Update ()
	{
	    if (GameStateEvents.Instance.IsGameStarted)
	    {
	        _currentDistance = DistanceManager.Instance.TotalDistance + _outrunningDistance;
	        // At most one attempt is made per frame, and after a rejection the next try waits
	        // until the car covers _retryDistance more.
	        if (_currentDistance > _nextPowerupDistance)
	        {
                Spawn();
	        }
	    }
	}

    private void Spawn()
    {
		// Integer Random.Range excludes its maximum, so any index from 0 to Count-1 can be picked,
		// and the list must not be empty.
		PowerupItem chosenPrefab = _powerupPrefabs[Random.Range(0, _powerupPrefabs.Count)];

	    // Random.Range(0, 2) gives 0 or 1, which maps to -1 or 1, so X is either -1.42 or 1.42.
	    float randomX = ((Random.Range(0, 2) * 2) - 1) * 1.42f;

	    Vector3 spawnPosition = new Vector3(randomX, 0, _currentDistance);
        
	    // A rejection keeps no choice: the next attempt picks the prefab and side again.
	    if (PositionBanned(chosenPrefab, spawnPosition) ||
            PowerupManager.Instance.IsPowerupActive(chosenPrefab.Powerup))
	    {
	        _nextPowerupDistance += _retryDistance;
	        return;
	    }

	    Instantiate(chosenPrefab, spawnPosition, Quaternion.identity);

        // The gap is added to the old target rather than to the spawn point, so spacing runs from
        // target to target.
        DecideNextPowerupDistance();
    }

    private bool PositionBanned(PowerupItem powerupPrefab, Vector3 spawnPosition)
    {
        // The police pickup is always rejected while the main car has a PolicePowerupRecharger
        // component.
        if (MainCar.Instance.GetComponent<PolicePowerupRecharger>() != null &&
            powerupPrefab == _policePowerup)
        {
            return true;
        }

        BoxCollider collider = powerupPrefab.GetComponent<BoxCollider>();

        // Tests a sphere at the prefab's box centre plus the spawn position, with a radius of half
        // the box depth; any collider hit on the masked layers, triggers included, rejects the
        // spot.
        Vector3 checkPosition = collider.center + spawnPosition;
        float radius = collider.size.z / 2;

        var colliders = Physics.OverlapSphere( checkPosition, radius, 262144, QueryTriggerInteraction.Collide);

        return colliders.Length > 0;
    }

    private void DecideNextPowerupDistance()
    {
        float random = _distanceBetweenPowerups.Random();

        // Builds use the gap unchanged. In the editor, for example, a gap of 100 with a multiplier
        // of 0.5 gives 50.
        if (Application.isEditor)
        {
            random *= _debugMultiplierForDistance;
        }

        _nextPowerupDistance += random;
    }

    #endregion
}
