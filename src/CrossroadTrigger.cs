using UnityEngine;

/// <summary>
/// Отключает действие скриптов на пересечении дорог для определённых машинок
/// по логике пауэрапов PEOncomingCarsDontStopBeforeCrossroad и PECarsStopBeforeCrossroad,
/// на события которых подписывается данный скрипт
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class CrossroadTrigger : MonoBehaviour
{
    /// <summary>
    /// Находится на дороге главной машины; определяет, по логике какого пауэрапа работать
    /// </summary>
    [SerializeField] private bool _placedOnMainCarRoad;
    /// <summary>
    /// Всегда выключен: объект уничтожается при создании
    /// </summary>
    [SerializeField] private bool _alwaysDeactivated;
    /// <summary>
    /// Включаем пересечение, если до машинки растояние менее указанной
    /// 0 значит работает только флаг
    /// </summary>
    [SerializeField] private float _distanceToMainCarToActivate;
    private BoxCollider _collider;
    private PowerupEffect _powerup;
    private bool _shouldBeEnabled;

    private void Awake()
    {
        _collider = GetComponent<BoxCollider>();
        if (_alwaysDeactivated)
        {
            // Returns before subscribing, so OnDestroy then finds no _powerup to unsubscribe from.
            Destroy(gameObject);
            return;
        }
        if (_placedOnMainCarRoad)
            _powerup = PowerupManager.Instance.
                GetPowerupEffect<PEOncomingCarsDontStopBeforeCrossroad>();
        else
            _powerup = PowerupManager.Instance.
                GetPowerupEffect<PECarsStopBeforeCrossroad>();
        // Subscribed after the power-up is resolved; OnDestroy unsubscribes to keep the power-up
        // from calling into a destroyed trigger.
        _powerup.Started += ActivateEffect;
        _powerup.Ended += DeactivateEffect;
        // на случай если при создании эффект уже активен
        if (_powerup.IsActive)
            ActivateEffect();
        else
            DeactivateEffect();
    }

    private void OnDestroy()
    {
        if (_powerup == null)
            return;
        _powerup.Started -= ActivateEffect;
        _powerup.Ended -= DeactivateEffect;
    }

    private void FixedUpdate()
    {
        // Outside the activation distance the collider keeps its default state: on for the
        // main-car road, off otherwise; a distance of 0 skips this check, so only the power-up
        // flag counts.
        if (_distanceToMainCarToActivate > 0 && 
            Mathf.Abs(MainCar.Instance.CurrentLogicPosition.z - transform.position.z) > _distanceToMainCarToActivate)
            _collider.enabled = _placedOnMainCarRoad;
        else
            _collider.enabled = _shouldBeEnabled;
    }
    // Для главной дороги задача сделать чтобы отключить процесс остановки
    // При вкл эффекта отключаем коллайдер
    private void ActivateEffect() {
        // On the main car's road the collider is switched off while the power-up runs, elsewhere
        // it is switched on.
        _shouldBeEnabled = !_placedOnMainCarRoad;
    }
    // При выкл включаем коллайдер
    private void DeactivateEffect() {
        // Restores the default state: on for the main-car road, off for other roads.
        _shouldBeEnabled = _placedOnMainCarRoad;
    }
}
