/*
 * On Start, swaps this object's mesh for the one configured for the current game environment. If
 * no variant matches, the mesh already assigned stays.
 */
using System;
using System.Linq;
using UnityEngine;

public class EnvironmentModelSwitch : MonoBehaviour
{
    [SerializeField] private ModelVariant[] _variants;
    
    
    [Serializable]
    public class ModelVariant
    {
        public GameEnvironment Environment;
        public Mesh Mesh;
    }


    private void Start()
    {
        // If an environment is listed twice, the first matching entry wins.
        var variantForCurrentEnvironment =
            _variants.FirstOrDefault(v => v.Environment == EnvironmentManager.Instance.CurrentEnvironment);
        if (variantForCurrentEnvironment != null)
        {
            GetComponent<MeshFilter>().mesh = variantForCurrentEnvironment.Mesh;
        }
    }
}
