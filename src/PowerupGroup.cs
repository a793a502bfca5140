/*
 * Asset listing powerups that Powerup.ConflictWithGroup refers to for conflicts.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "New Powerup", menuName = "Custom/PowerupGroup")]
public class PowerupGroup : ScriptableObject
{
    public List<Powerup> Powerups;
}
