/// <summary>
/// Event-system handler contract that receives a prefab string when something spawns.
/// </summary>
public interface ISpawn : UnityEngine.EventSystems.IEventSystemHandler
{
    void OnSpawn(string prefab);
}
