/*
 * Serializable per-vehicle record of bonus part IDs, kept as four integer lists for engine,
 * suspension, tires and fourWD.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class BonusPartsClass
{
    public int vehicleID;
    public List<int> engineParts;
    public List<int> suspensionParts;
    public List<int> tiresParts;
    public List<int> fourWDParts;

    /// <summary>
    /// Every list starts empty rather than null, so callers can add to it at once.
    /// </summary>
    public BonusPartsClass(int vehID)
    {
        vehicleID = vehID;
        engineParts = new List<int>();
        suspensionParts = new List<int>();
        tiresParts = new List<int>();
        fourWDParts = new List<int>();
    }
}
