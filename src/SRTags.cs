/*
 * Keeps the project's tag names as constants for comparisons such as other.tag == SRTags.MainCar,
 * plus All, a read-only list of the same names.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class SRTags
{
    private const string _tsInternal = "1.2.2-Unity5";
    public const string Untagged = "Untagged";
    public const string Respawn = "Respawn";
    public const string Finish = "Finish";
    public const string EditorOnly = "EditorOnly";
    public const string MainCamera = "MainCamera";
    public const string Player = "Player";
    public const string GameController = "GameController";
    public const string Enemy = "Enemy";
    public const string Score = "Score";
    public const string Record = "Record";
    public const string KmUI = "KmUI";
    public const string StartScene = "StartScene";
    public const string Stoper = "Stoper";
    public const string MainCar = "MainCar";
    /// <summary>
    /// Private constructor: only the static members are used, so no instance can be made.
    /// </summary>
    private SRTags()
    {
    }
    public static System.Collections.Generic.IList<string> All
    {
        get { return __all; }
    }
    /// <summary>
    /// The array repeats each name by value, so a tag added above also needs an entry here to
    /// appear in All.
    /// </summary>
    private static System.Collections.Generic.IList<string>
    __all =
        new System.Collections.ObjectModel.ReadOnlyCollection<string>
        (
        new string[]
	    {
	        "Untagged",
"Respawn",
"Finish",
"EditorOnly",
"MainCamera",
"Player",
"GameController",
"Enemy",
"Score",
"Record",
"KmUI",
"StartScene",
"Stoper",
"MainCar",
	    }
        );
}
