/*
 * On Awake, replaces the main texture of materials under this object, including inactive children,
 * with what EnvironmentManager returns for the current environment. Renderer materials are changed
 * in place. Materials held in fields of MainCarMaterial, BackLight and PingPongMaterialSwap are
 * cloned, changed and written back to those fields. A material with no main texture or no
 * replacement is left as it is.
 */
using UnityEngine;

public class EnvironmentTextureSwitch : MonoBehaviour
{
    private void Awake()
    {
        foreach (var meshRenderer in GetComponentsInChildren<MeshRenderer>(true))
        {
            // Unity's renderer materials property returns per-renderer instances, so editing them
            // here leaves the shared asset untouched.
            foreach (var material in meshRenderer.materials)
            {
                SwitchTexture(material);
            }
        }

        // These fields are separate material references that the renderer loop does not reach, so
        // each one is switched on its own.
        foreach (var m in GetComponentsInChildren<MainCarMaterial>(true))
        {
            m.NormalMaterial = SwitchMaterial(m.NormalMaterial);
            m.GhostMaterial = SwitchMaterial(m.GhostMaterial);
            m.BlinkMaterial = SwitchMaterial(m.BlinkMaterial);
        }
        
        foreach (var bl in GetComponentsInChildren<BackLight>(true))
        {
            bl.EnabledMaterial = SwitchMaterial(bl.EnabledMaterial);
            bl.DisabledMaterial = SwitchMaterial(bl.DisabledMaterial);
        }
        
        foreach (var pingPong in GetComponentsInChildren<PingPongMaterialSwap>(true))
        {
            pingPong.FirstMaterial = SwitchMaterial(pingPong.FirstMaterial);
            pingPong.SecondMaterial = SwitchMaterial(pingPong.SecondMaterial);
        }
    }


    private void SwitchTexture(Material material)
    {
        if (material == null || material.mainTexture == null)
        {
            return;
        }

        var replacement = CurrentReplacementForTexture(material);
        if (replacement == null)
        {
            return;
        }

        material.mainTexture = replacement;
    }


    private Material SwitchMaterial(Material material)
    {
        if (material == null || material.mainTexture == null)
        {
            return material;
        }

        var replacement = CurrentReplacementForTexture(material);
        if (replacement == null)
        {
            return material;
        }
            
        // The material is cloned so the shared asset, which other objects may use, keeps its
        // original texture.
        var newMaterial = Instantiate(material);
        newMaterial.mainTexture = replacement;
        return newMaterial;
    }


    private Texture2D CurrentReplacementForTexture(Material sourceMaterial)
    {
        // The cast requires the main texture to be a Texture2D; other texture types would throw
        // InvalidCastException.
        return EnvironmentManager.Instance.CurrentReplacementForTexture(
            (Texture2D) sourceMaterial.mainTexture);
    }
}
