using UnityEngine;

/// <summary>
/// Marks a main car that brings the police power-up's help itself, so PowerupGenerator does not
/// spawn that power-up for it.
/// </summary>
public class PolicePowerupRecharger : MonoBehaviour
{
}
