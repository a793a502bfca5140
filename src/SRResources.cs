/*
 * Groups typed handles to Resources assets into nested classes, one per folder. Each nested class
 * builds a read-only list of TypeSafe entries, each pairing a short name with its Resources path,
 * when the class is first used, and its properties return fixed positions in that list.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class SRResources
{
    private const string _tsInternal = "1.2.2-Unity5";
    /// <summary>
    /// The private constructors here and in the nested classes leave only static access.
    /// </summary>
    private SRResources()
    {
    }
    public sealed class Powerups
    {
        private Powerups()
        {
        }
        /// <summary>
        /// Loads the asset at Resources path "Powerups/GhostPowerup".
        /// </summary>
        public static TypeSafe.Resource<Powerup> GhostPowerup
        {
            // Position 0 must stay the GhostPowerup entry; reordering or inserting into the array
            // below would make this property return another asset.
            get { return __all[0]; }
        }
        private static System.Collections.Generic.IList<TypeSafe.Resource<Powerup>>
        __all =
            new System.Collections.ObjectModel.ReadOnlyCollection<TypeSafe.Resource<Powerup>>
            (
            new TypeSafe.Resource<Powerup>[]
	        {
	            new TypeSafe.Resource<Powerup>("GhostPowerup", "Powerups/GhostPowerup"),
	        }
            );
    }
    public sealed class Effects
    {
        private Effects()
        {
        }
        /// <summary>
        /// Loads the prefab at Resources path "Effects/InsuranceCoinShower".
        /// </summary>
        public static TypeSafe.PrefabResource InsuranceCoinShower
        {
            get { return __all[0]; }
        }
        private static System.Collections.Generic.IList<TypeSafe.PrefabResource>
        __all =
            new System.Collections.ObjectModel.ReadOnlyCollection<TypeSafe.PrefabResource>
            (
            new TypeSafe.PrefabResource[]
	        {
	            new TypeSafe.PrefabResource("InsuranceCoinShower", "Effects/InsuranceCoinShower"),
	        }
            );
    }
}
