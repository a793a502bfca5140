using UnityEngine;
using System.Collections.Generic;

public sealed class SRLayers
{
    private const string _tsInternal = "1.2.2-Unity5";
    private SRLayers()
    {
    }
    public static TypeSafe.Layer MainCar
    {
        get { return __all[0]; }
    }
    public static TypeSafe.Layer GhostMainCar
    {
        get { return __all[1]; }
    }
    /// <summary>
    /// The second argument is the layer index; the properties above read this array by position.
    /// </summary>
    private static System.Collections.Generic.IList<TypeSafe.Layer>
    __all =
        new System.Collections.ObjectModel.ReadOnlyCollection<TypeSafe.Layer>
        (
        new TypeSafe.Layer[]
	    {
	        new TypeSafe.Layer("MainCar", 8),
new TypeSafe.Layer("GhostMainCar", 9),
	    }
        );
}
