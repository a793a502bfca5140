/*
 * Asset that describes one powerup: the effect types it applies, the powerups and groups it
 * conflicts with, its duration, whether it ends on a crash, and its timer display data.
 */
using UnityEngine;
using System.Collections.Generic;
using TypeReferences;
using TypeSafe;

[CreateAssetMenu(fileName = "New Powerup", menuName = "Custom/Powerup")]
public class Powerup : ScriptableObject
{
    /// <summary>
    /// ClassExtends limits the inspector's choices to PowerupEffect subclasses.
    /// </summary>
    [ClassExtends(typeof(PowerupEffect))]
    public List<ClassTypeReference> Effects;
    public List<Powerup> ConflictWith;
    public List<PowerupGroup> ConflictWithGroup;
    public bool EndOnCrash = false;

    public float TimeLength;

    public Sprite TimerIcon;
    public Color BlinkColor;

    public bool WithSantaHat = false;
}
