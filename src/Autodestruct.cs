/*
 * Destroys this GameObject once Delay seconds have passed after Start.
 */
using System.Collections;
using UnityEngine;

public class Autodestruct : MonoBehaviour
{
    public float Delay;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(Delay);
        Destroy(gameObject);
    }
}
