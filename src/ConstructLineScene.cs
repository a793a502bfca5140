/*
 * Instantiates NumChanks copies of ChankPrefab in a row starting at StartPoint, each ChankSize
 * further along negative x. Each copy gets Init with its index and is parented under this object.
 */
using UnityEngine;

public class ConstructLineScene : BTAction
{
    public int NumChanks;
    public float ChankSize;
    public GameObject ChankPrefab;
    public Transform StartPoint;

    public override ActionResult Process()
    {
        Vector3 currentPos = StartPoint.position;
        for (int i = 0; i < NumChanks; ++i)
        {
            GameObject chank = Instantiate(ChankPrefab, currentPos, Quaternion.identity);
            chank.SendMessage("Init", i);
            chank.transform.parent = transform;

            // Only x steps back; y and z stay those of StartPoint.
            currentPos = new Vector3(currentPos.x - ChankSize, currentPos.y, currentPos.z);
        }

        return ActionResult.Success;
    }
}
