/*
 * On Awake, gives this car's Colorization either the limo or the default color scheme list from
 * EnvironmentManager, chosen by the inspector flag.
 */
using UnityEngine;

public class EnvironmentCarColorList : MonoBehaviour
{
    [SerializeField] private bool _isLimo;


    private void Awake()
    {
        GetComponent<Colorization>().Schemes = _isLimo
            ? EnvironmentManager.Instance.LimoCarScheme
            : EnvironmentManager.Instance.DefaultCarScheme;
    }
}
