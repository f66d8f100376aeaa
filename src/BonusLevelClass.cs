/*
 * Serializable progress for one bonus world: current level starting at 1, completion and a timeout
 * stamp taken at creation.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;

[Serializable]
public class BonusLevelClass
{
    public int bonusWorldID;
    public int currentLevel;
    public bool isCompleted;

    public DateTime bonusLevelTimeOut;

    [OptionalField(VersionAdded = 2)]
    public bool firstVisit;

    public BonusLevelClass(int newID)
    {
        bonusWorldID = newID;
        currentLevel = 1;
        isCompleted = false;

        bonusLevelTimeOut = DateTime.Now;
    }

    /// <summary>
    /// Deserialization skips the constructor, and this sets firstVisit to true whenever an older
    /// save lacks the field.
    /// </summary>
    [OnDeserializing]
    private void SetValuesOnDeserializing(StreamingContext context)
    {
        firstVisit = true;
    }
}
