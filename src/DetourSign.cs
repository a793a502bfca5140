/*
 * Saves the sign's local position, rotation and scale at Awake. Each enable restores them and
 * sleeps its Rigidbody, so it reappears at rest.
 */
using UnityEngine;

public class DetourSign : MonoBehaviour {
    private Vector3 _storedPosition;
    private Quaternion _storedRotation;
    private Vector3 _storedScale;

    void Awake() {
      _storedPosition = transform.localPosition;
      _storedRotation = transform.localRotation;
      _storedScale = transform.localScale;
    }
    void OnEnable() {
        transform.localPosition = _storedPosition;
        transform.localRotation = _storedRotation;
        transform.localScale = _storedScale;
        GetComponent<Rigidbody>().Sleep();
    }
}
