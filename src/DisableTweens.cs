/*
 * Kills all DOTween tweens whose target is this GameObject and succeeds.
 */
using DG.Tweening;

public class DisableTweens : BTAction
{
    public override ActionResult Process()
    {
        DG.Tweening.DOTween.Kill(gameObject);
        return ActionResult.Success;
    }
}
