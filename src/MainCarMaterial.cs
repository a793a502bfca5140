/*
 * Each LateUpdate this picks the normal, ghost or blink material from the state of a
 * MainCarMaterialSwitcher found on this object or a parent. It assigns the result as the
 * renderer's shared material.
 */
using UnityEngine;

/// <summary>
/// Отвечает за отображение корректных материалов главной машины
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class MainCarMaterial : MonoBehaviour
{
    /// <summary>
    /// Обычный материал
    /// </summary>
    public Material NormalMaterial;
    /// <summary>
    /// Призрак
    /// </summary>
    public Material GhostMaterial;
    /// <summary>
    /// Мигание
    /// </summary>
    public Material BlinkMaterial;

    private MeshRenderer _renderer;
    private MainCarMaterialSwitcher _stateParent;

	void Awake ()
    {
        _renderer = GetComponent<MeshRenderer>();
        // The switcher is looked up once here, and LateUpdate dereferences it without a null
        // check.
        _stateParent = GetComponentInParent<MainCarMaterialSwitcher>();
    }
	
    void LateUpdate()
    {
        Material material;
        switch (_stateParent.State)
        {
            case MainCarMaterialState.Ghost:
                material = GhostMaterial;
                break;
            case MainCarMaterialState.Blink:
                // Without a blink material, this part keeps showing the normal one while blinking.
                if (BlinkMaterial != null)
                {
                    material = BlinkMaterial;
                    // The colour is written into the material asset itself, so every renderer
                    // sharing BlinkMaterial shows it.
                    material.SetColor("_Color", _stateParent.BlinkColor);
                }
                else
                    material = NormalMaterial;
                break;
            // Any other state falls back to the normal material.
            default:
                material = NormalMaterial;
                break;
        }
        _renderer.sharedMaterial = material;
    }
}
