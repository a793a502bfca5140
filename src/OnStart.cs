using BehaviourTrees;
using UnityEngine;

/// <summary>
/// Succeeds exactly once after Start or after a pool Init, then fails until it is armed again;
/// Deinit disarms it.
/// </summary>
public class OnStart : BTAction, PoolObjectInitializer
{
    private bool _start;

    void Start()
    {
        _start = true;
    }
    
    public void Init()
    {
        _start = true;
    }

    public void Deinit()
    {
        _start = false;
    }

    public override ActionResult Process()
    {

        if (_start)
        {
            _start = false;
            return ActionResult.Success;
        }
        return ActionResult.Fail;
    }
}
