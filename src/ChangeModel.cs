/*
 * Swaps the object's mesh for a random one from Meshes and sets each wheel filter to the matching
 * WheelsMeshes entry. It also plays a random crash clip when a source and clips are set.
 */
using UnityEngine;

public class ChangeModel : BTAction
{
    public Mesh[] Meshes;
    public Mesh[] WheelsMeshes;
    public MeshFilter[] Wheels;

    public AudioSource OneShotSource;
    public AudioClip[] CrashClips;

    private MeshFilter _meshFilter;

    protected override void Awake()
    {
        base.Awake();
        _meshFilter = GetComponent<MeshFilter>();
    }

    public override ActionResult Process()
    {
        int length = Meshes.Length;

        if (length == 0)
        {
            return ActionResult.Fail;
        }

        // Random.Range with int arguments excludes the upper bound, so any index from 0 to
        // length-1 can be picked.
        Mesh current = Meshes[Random.Range(0, length)];
        _meshFilter.mesh = current;

         // WheelsMeshes needs at least as many entries as Wheels; entry i goes to wheel i.
         for (int i = 0; i < Wheels.Length; i++)
         {
             Wheels[i].mesh = WheelsMeshes[i];
         }

        if (OneShotSource != null && CrashClips != null && CrashClips.Length > 0)
        {
            OneShotSource.PlayOneShot(CrashClips[Random.Range(0, CrashClips.Length)]);
        }

        return ActionResult.Success;
    }
}
