/*
 * Adds the blackboard int under CountName to the int under ValueName and stores the sum back; 10
 * and 5 give 15.
 */
using UnityEngine;

public class IncrementValue : BTAction
{
    public string ValueName;
    public string CountName;

    public override ActionResult Process()
    {
        int value = blackboard.GetValue<int>(ValueName);
        int count = blackboard.GetValue<int>(CountName);

        blackboard.SetValue(ValueName, value + count);
        return ActionResult.Success;
    }
}
