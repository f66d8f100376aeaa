/*
 * Serializable wheel record keyed by ID, and every new wheel starts locked.
 */
using UnityEngine;
using System;

[Serializable]
public class WheelsClass
{
    public int wheelID;
    public bool isLocked;

    public WheelsClass(int newWheelID)
    {
        wheelID = newWheelID;
        isLocked = true;
    }
}
