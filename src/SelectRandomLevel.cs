/*
 * Chooses the next level's name and size for the loader. Before play starts, it picks a starting
 * straight segment from the first StartSegmentCount straight levels. During play it switches
 * between straight and complex pieces, filters them by how many pieces have loaded since play
 * began, and rejects the previous name. An "_evening" suffix is added when the saved DayTime is 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectRandomLevel : BTAction
{
    [System.Serializable]
    public class Level
    {
        public string Name;
        public int ComplexyMin;
        /// <summary>
        /// With ComplexyMin, this bounds the Step at which a level may appear, inclusive at both
        /// ends; the default leaves no upper limit.
        /// </summary>
        public int ComplexyMax = int.MaxValue;

        public float Size = 40;
    }

    public int StartSegmentCount;

    public List<Level> StraightLevels;
    public List<Level> Levels;

    private int _step;
    public int Step { get { return _step; } }

    private int _previouslyLoadedCount;
    /// <summary>
    /// Holds the LevelsLoaded count from the last pre-play pick; Step is measured from it.
    /// </summary>
    private int _firstLevelNum;

    /// <summary>
    /// Says whether the current pick comes from StraightLevels.
    /// </summary>
    private bool _straight;

    public override ActionResult Process()
    {
        int dayTime = PlayerPrefs.GetInt("DayTime",0);
        string ext = string.Empty;
        // Any DayTime value other than 1 leaves the suffix empty.
        switch (dayTime)
        {
            case 0:
                break;
            case 1:
                ext = "_evening";
                break;
        }
        if (Levels == null || Levels.Count==0)
        {
            return ActionResult.Fail;
        }
        string previousLevel = blackboard.GetValue<string>("PreviousLevel");
        if (!blackboard.GetValue<bool>("IsPlay"))
        {
            Level straightLevel;
            do {
                _firstLevelNum = blackboard.GetValue<int>("LevelsLoaded");
                 // Draws again until the suffixed name differs from PreviousLevel.
                 straightLevel = StraightLevels[Random.Range(0, Mathf.Min(StraightLevels.Count, StartSegmentCount))];
            } while (straightLevel.Name + ext == previousLevel);
            blackboard.SetValue<string>("Level", straightLevel.Name + ext);
            blackboard.SetValue<float>("Size", straightLevel.Size);
            return ActionResult.Success;
        }

        int levelsLoaded = blackboard.GetValue<int>("LevelsLoaded");
        _step = levelsLoaded - _firstLevelNum;
        Level lvl = null;

        // Only a new load count changes the mode, so repeated calls for the same count keep it.
        // After a complex piece the next one is straight; after a straight one there is an 80%
        // chance of a complex piece.
        if (_previouslyLoadedCount != levelsLoaded)
        {
            if (!_straight)
            {
                _straight = true;
            }
            else
            {
                if (Random.Range(0, 1f) < 0.8f)
                {
                    _straight = false;
                }
            }
        }
        
        while (lvl == null || lvl.Name + ext == previousLevel)
        {
            if (_straight)
            {
                lvl = StraightLevels[Random.Range(0, StraightLevels.Count)];
            }
            else
            {
                lvl = Levels[Random.Range(0, Levels.Count)];
            }
            // Example: a _step of 5 rejects a level with ComplexyMin 8, and the loop draws again.
            if (_step < lvl.ComplexyMin || _step > lvl.ComplexyMax)
            {
                lvl = null;
            }
        }
        _previouslyLoadedCount = levelsLoaded;
        // An empty Name fails the action, after the load count has already been recorded.
        if (lvl.Name.Length == 0)
        {
            return ActionResult.Fail;
        }
        blackboard.SetValue<string>("Level", lvl.Name + ext);
        blackboard.SetValue<float>("Size", lvl.Size);

        return ActionResult.Success;
    }
}
