/*
 * Serializable world record named from AchievementTiers.worldNames by its 1-based ID, and of its
 * four vehicle slots only the first starts unlocked.
 */
using UnityEngine;
using System;

[Serializable]
public class WorldClass
{
    public string worldName;
    public int worldID;
    public bool[] lockedVehicles;
    public bool worldCleared;

    public WorldClass(int newWorldID)
    {
        worldID = newWorldID;
        worldName = AchievementTiers.worldNames[newWorldID - 1];
        lockedVehicles = new bool[4] { false, true, true, true };
        worldCleared = false;
    }
}
