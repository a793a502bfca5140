using UnityEngine;

/// <summary>
/// An achievement of the game. Completion is kept in PlayerPrefs by id, beside the counts the
/// achievements keep, so a completed one stays completed in later runs.
/// </summary>
public abstract class GameAchievement
{
    /// <param name="icon">Not shown by anything yet.</param>
    protected GameAchievement(string id, Sprite icon)
    {
        Id = id;
    }

    public string Id { get; private set; }

    public string Description { get; protected set; }

    public bool Completed
    {
        get { return PlayerPrefs.GetInt("Achievements." + Id + ".Completed", 0) == 1; }
    }

    public void Complete()
    {
        PlayerPrefs.SetInt("Achievements." + Id + ".Completed", 1);
        Debug.Log("Achievement completed: " + Description + " (" + Id + ")");
    }
}
