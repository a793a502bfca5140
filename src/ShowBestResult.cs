using UnityEngine;

public class ShowBestResult : BTAction
{

    public override ActionResult Process()
    {
        // The record is hidden until shown, so the search must see inactive objects too.
        GameObject record = System.Array.Find(Resources.FindObjectsOfTypeAll<GameObject>(), go => go.tag == "Record");
        if (record == null)
        {
            return ActionResult.Fail;
        }

        record.SetActive(true);

        return ActionResult.Success;
    }
}
