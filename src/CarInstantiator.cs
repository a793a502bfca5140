/*
 * Spawns the car prefab whose index is saved under "SelectedCar" at this object's position and
 * rotation. An index past the end of Prefs falls back to 0. This object is then parented under the
 * new car.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarInstantiator : MonoBehaviour
{
    public List<GameObject> Prefs;

    private void Awake()
    {
        int carNum = PlayerPrefs.GetInt("SelectedCar", 0);

        if(carNum >= Prefs.Count)
            carNum = 0;

        GameObject car = Instantiate(Prefs[carNum], transform.position, transform.rotation);
        transform.parent = car.transform;
    }
}
