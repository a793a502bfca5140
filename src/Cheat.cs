/*
 * Adds 1000 coins to the shared CoinsManager instance when called.
 */
using UnityEngine;

public class Cheat : MonoBehaviour
{
    public void Add100Coins()
    {
        CoinsManager.Instance.Coins += 1000;
    }
}
