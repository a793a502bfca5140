using UnityEngine;

public class ShowBestResult : BTAction
{

    public override ActionResult Process()
    {
        // FindGameObjectWithTag sees only active objects.
        GameObject record = GameObject.FindGameObjectWithTag("Record");
        if (record == null)
        {
            return ActionResult.Fail;
        }

        record.SetActive(true);

        return ActionResult.Success;
    }
}
