/*
 * Gives each game scene as a TypeSafe.Scene holding its name and index; the properties read the
 * shared read-only list by position, so their order must match the array.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class SRScenes
{
    private const string _tsInternal = "1.2.2-Unity5";
    private SRScenes()
    {
    }
    public static TypeSafe.Scene Preloader
    {
        get { return __all[0]; }
    }
    public static TypeSafe.Scene Launcher
    {
        get { return __all[1]; }
    }
    public static TypeSafe.Scene main
    {
        get { return __all[2]; }
    }
    public static TypeSafe.Scene Garage
    {
        get { return __all[3]; }
    }
    public static System.Collections.Generic.IList<TypeSafe.Scene>
    All
    {
        get { return __all; }
    }
    /// <summary>
    /// ReadOnlyCollection lets All expose the list without callers replacing its entries.
    /// </summary>
    private static System.Collections.Generic.IList<TypeSafe.Scene>
    __all =
        new System.Collections.ObjectModel.ReadOnlyCollection<TypeSafe.Scene>
        (
        new TypeSafe.Scene[]
	    {
	        new TypeSafe.Scene("Preloader", 0),
new TypeSafe.Scene("Launcher", 1),
new TypeSafe.Scene("main", 2),
new TypeSafe.Scene("Garage", 3),
	    }
        );
}
