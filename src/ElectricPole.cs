/*
 * On each enable, picks one prefab variant from the count of loaded sectors and spawns it as a
 * child with an identity local transform, replacing any earlier pole.
 */
using UnityEngine;

public class ElectricPole : MonoBehaviour {
  [System.Serializable]
  public class PoleVariant {
    public int maxScore;
    public GameObject Prefab;
  }

  public PoleVariant[] VariantsPrefabs;

  private int _currentVariantIndex;
  private PoleVariant CurrentVariant { get { return VariantsPrefabs[_currentVariantIndex]; } }

  private GameObject _pole;

  private void OnEnable() {
    _currentVariantIndex = 0;
    InstantiateVariant();
  }

  private void InstantiateVariant() {
    int infinityPoleBarrier = OptLevelGenerator.Instance.LoadedSectors;
    // Wraps the count into the last variant's range; the last maxScore must be non-zero. With
    // maxScores 10, 20, 30 and 45 sectors, 45 % 30 = 15 and the scan stops at index 1, whose 20
    // reaches 15.
    infinityPoleBarrier %= VariantsPrefabs[VariantsPrefabs.Length-1].maxScore;
    while (CurrentVariant.maxScore < infinityPoleBarrier && _currentVariantIndex < VariantsPrefabs.Length-1) {
      _currentVariantIndex++;
    }

    if (_pole != null) {
      Destroy(_pole);
    }
    
    _pole = Instantiate(CurrentVariant.Prefab);
    _pole.transform.parent = transform;
    _pole.transform.localPosition = Vector3.zero;
    _pole.transform.localRotation = Quaternion.identity;
    _pole.transform.localScale = Vector3.one;
  }
}
