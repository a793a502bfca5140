/*
 * Powerup effect type with no behaviour beyond the base Start/End events.
 */
using UnityEngine;

public class PECoinsX7 : PowerupEffect
{
}
