/*
 * Spawns turbo powerups on the track ahead of the player, measured in total distance. When the
 * game starts, a first target distance is set. Each frame, the distance looked ahead by
 * _outrunningDistance is compared with that target. On reaching it, a powerup is placed on a
 * random side, unless an overlap check finds something there. In that case the target moves on by
 * _retryDistance and the check is tried again.
 */
using UnityEngine;

public class TurboPowerupGenerator : MonoBehaviour
{
    [SerializeField] private MinMaxFloat _distanceBetweenPowerups;
    [SerializeField] private TurboPowerupItem _powerupPrefab;

    [SerializeField] private float _outrunningDistance = 60f;  // we fill the positions before running. So we can see what is ahead
    [SerializeField] private float _retryDistance = 10f;       // if positions are not free. We retry after this extra distance

    private float _nextPowerupDistance;
    private float _currentDistance;

    private void Start()
    {
        GameStateEvents.Instance.GameStarted += OnGameStarted;
    }

    private void OnDestroy() {
        GameStateEvents.Instance.GameStarted -= OnGameStarted;
    }

    private void OnGameStarted()
    {
        // With TotalDistance 0 and the default lookahead of 60, the base is 30, and a random gap
        // is added to it.
        _nextPowerupDistance = DistanceManager.Instance.TotalDistance + _outrunningDistance - 30f;
        DecideNextPowerupDistance();
    }

    private void Update()
    {
        if (GameStateEvents.Instance.IsGameStarted)
        {
            _currentDistance = DistanceManager.Instance.TotalDistance + _outrunningDistance;
            if (_currentDistance > _nextPowerupDistance)
            {
                Spawn();
            }
        }
    }

    private void Spawn()
    {
        // Maps 0 or 1 to -1 or +1.
        int randomSign = Random.Range(0, 2) * 2 - 1;
        float randomTurboSpawnPosition = randomSign * 1.42f; // left or right x 1.42
        Vector3 spawnPosition = new Vector3(randomTurboSpawnPosition, 0, _currentDistance);

        if (PositionBanned(_powerupPrefab, spawnPosition))
        {
            _nextPowerupDistance += _retryDistance;
            return;
        }

        Instantiate(_powerupPrefab, spawnPosition, Quaternion.identity);
        DecideNextPowerupDistance();
    }

    private bool PositionBanned(TurboPowerupItem powerupPrefab, Vector3 spawnPosition)
    {
        BoxCollider boxCollider = powerupPrefab.GetComponent<BoxCollider>();
        // The sphere radius is half the prefab box's depth; mask 1 << 18 tests only layer 18,
        // triggers included.
        Collider[] colliders = Physics.OverlapSphere(boxCollider.center + spawnPosition, boxCollider.size.z / 2, 1 << 18, QueryTriggerInteraction.Collide);

        return colliders.Length > 0;
    }

    private void DecideNextPowerupDistance()
    {
        _nextPowerupDistance += _distanceBetweenPowerups.Random();
    }
}
