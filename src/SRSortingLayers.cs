/*
 * Exposes the sorting layers as a read-only TypeSafe list: Default reads its first entry, named
 * Default with id 0, and All returns the same ReadOnlyCollection, so adding or removing through it
 * throws NotSupportedException.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class SRSortingLayers
{
    private const string _tsInternal = "1.2.2-Unity5";
    private SRSortingLayers()
    {
    }
    public static TypeSafe.SortingLayer Default
    {
        get { return __all[0]; }
    }
    public static System.Collections.Generic.IList<TypeSafe.SortingLayer> All
    {
        get { return __all; }
    }
    private static System.Collections.Generic.IList<TypeSafe.SortingLayer>
    __all =
        new System.Collections.ObjectModel.ReadOnlyCollection<TypeSafe.SortingLayer>
        (
        new TypeSafe.SortingLayer[]
	    {
	        new TypeSafe.SortingLayer("Default", 0),
	    }
        );
}
