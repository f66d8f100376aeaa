using UnityEngine;
using System;

/// <summary>
/// Saved with the rest of the progress; a new entry starts at tier 1 with no progress, not ready
/// and not completed.
/// </summary>
[Serializable]
public class AchievementClass
{
    public int achievementID;
    public int achievementProgres;
    public bool isCompleted;
    public bool isReady;
    public int achievementTier;

    public AchievementClass(int newID)
    {
        achievementID = newID;
        achievementProgres = 0;
        isCompleted = false;
        isReady = false;
        achievementTier = 1;
    }

    // Two records are the same achievement when their IDs match, so listOfAchievements.Contains
    // finds the saved record for an ID.
    public override bool Equals(object obj)
    {
        AchievementClass other = obj as AchievementClass;
        return other != null && other.achievementID == achievementID;
    }

    public override int GetHashCode()
    {
        return achievementID;
    }
}
