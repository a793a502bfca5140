/*
 * Keeps particles flowing along a CurvedPath. PreSpawn first fills the path as if spawning had
 * already run for a full traversal, then InvokeRepeating adds one particle every SpawnRate
 * seconds.
 */
using UnityEngine;

[RequireComponent(typeof(CurvedPath))]
public class ElectricitySpawner : MonoBehaviour {
    [SerializeField] private ElectricityParticle ElectricParticle;
    public float SpawnRate;

    private CurvedPath _path;

    void Start() {
      _path = GetComponent<CurvedPath>();
      PreSpawn();
      InvokeRepeating("Spawn", SpawnRate, SpawnRate);
    }

    private void PreSpawn() {
      // The spacing is the fraction of the path covered per spawn. SpawnRate 0.5 and TimeForPath 2
      // give 0.25, placing four particles at 0, 0.25, 0.5 and 0.75. SpawnRate must be positive or
      // this loop never ends.
      float timeAdd = SpawnRate / ElectricParticle.TimeForPath;
      float timeCurrent = 0;
      while (timeCurrent < 1f) {
        var particle = Instantiate(ElectricParticle);
        particle.transform.parent = _path.transform;
        particle.transform.position = _path.transform.position;
        particle.Path = _path;
        particle.CurrentPercent = timeCurrent;
        timeCurrent += timeAdd;
      }
    }
    void Spawn() {
        var electricParticle = Instantiate(ElectricParticle);
        electricParticle.Path = _path;
        electricParticle.transform.parent = _path.transform;
        }    
    }
