/*
 * Serializable progress for one level: star count, lock state and a first-visit flag.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;

[Serializable]
public class LevelClass
{
    public int levelID;
    public int starsCount;
    public bool locked;

    [OptionalField(VersionAdded = 2)]
    public bool firstVisit;

    public LevelClass(int lvlID)
    {
        levelID = lvlID;
        starsCount = 0;

        // Only IDs ending in 1 start unlocked, so 1 and 11 do, while 10 and 12 don't.
        locked = lvlID % 10 == 1 ? false : true;
    }

    [OnDeserializing]
    private void SetValuesOnDeserializing(StreamingContext context)
    {
        firstVisit = true;
    }
}
