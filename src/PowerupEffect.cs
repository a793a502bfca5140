/*
 * Base class for powerup effects. Start and End set IsActive, run the subclass hook, then raise
 * Started or Ended for listeners. Reset clears IsActive without running OnEnd or raising Ended.
 */
using UnityEngine;

public delegate void PowerupEffectEventHandler();
public abstract class PowerupEffect
{
    public bool IsActive { get; private set; }

    public void Start()
    {
        IsActive = true;
        // The hook runs before the event, so listeners see any state the subclass has already
        // changed.
        OnStart();
        if( Started != null )
            Started();
    }

    public void End()
    {
        IsActive = false;
        OnEnd();
        if( Ended != null )
            Ended();
    }

    public void Reset()
    {
        IsActive = false;
    }
    
    public event PowerupEffectEventHandler Started;
    public event PowerupEffectEventHandler Ended;

	protected virtual void OnStart() { }
	protected virtual void OnEnd() { }
}
