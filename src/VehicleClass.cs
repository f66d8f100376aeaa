/*
 * Builds the saved record for one vehicle from its 1-based ID: name, wheel count, color locks,
 * four upgrade tracks and base stats. Costs and stats come from UpgradeCheckScript.instance and
 * the name from AchievementTiers, each indexed by ID - 1. The constructor also adds ten levels to
 * DataStorage.current, so both of these must exist first.
 */
using UnityEngine;
using System;

[Serializable]
public class VehicleClass
{
    public string vehicleName;
    public int vehicleID;
    public int wheelsNumber;
    public int wheelsSelected;
    public int vehicleColor;
    public bool[] lockedColors;

    public bool allLevelsCleared;

    public int engineUpgrade;
    public int engineCost;

    public int suspensionUpgrade;
    public int suspensionCost;

    public int tiresUpgrade;
    public int tiresCost;

    public int fourWDUpgrade;
    public int fourWDcost;

    public float maxSpeed;
    public float damping;
    public float grip;
    public float control;

    public VehicleClass(int newID)
    {
        vehicleID = newID;
        vehicleName = AchievementTiers.vehicleNames[vehicleID - 1];
        vehicleColor = 1;
        wheelsSelected = 0;

        // The count cycles 10, 20, 30, 40 by ID: 1 gives 10, 4 gives 40 because 4 % 4 is 0, and 6
        // gives 20.
        wheelsNumber = vehicleID < 4 ? vehicleID * 10 : vehicleID % 4 == 0 ? 40 : vehicleID % 4 * 10;

        lockedColors = new bool[6] { false, true, true, true, true, true };

        allLevelsCleared = false;

        engineUpgrade = 0;
        engineCost = UpgradeCheckScript.instance.initialPartsPrice[vehicleID - 1];

        suspensionUpgrade = 0;
        suspensionCost = UpgradeCheckScript.instance.initialPartsPrice[vehicleID - 1];

        tiresUpgrade = 0;
        tiresCost = UpgradeCheckScript.instance.initialPartsPrice[vehicleID - 1];

        fourWDUpgrade = 0;
        fourWDcost = UpgradeCheckScript.instance.initialPartsPrice[vehicleID - 1];

        maxSpeed = UpgradeCheckScript.instance.initialVehiclesStats[vehicleID - 1].x;
        damping = UpgradeCheckScript.instance.initialVehiclesStats[vehicleID - 1].y;
        grip = UpgradeCheckScript.instance.initialVehiclesStats[vehicleID - 1].z;
        control = UpgradeCheckScript.instance.initialVehiclesStats[vehicleID - 1].w;

        for (int i = 0; i < 10; i++)
        {
            // Vehicle 2 gets levels 11 to 20, and LevelClass unlocks only 11. Building the same ID
            // twice appends those levels again.
            int levelID = (vehicleID - 1) * 10 + 1 + i;
            DataStorage.current.listOfLevels.Add(new LevelClass(levelID));
        }
    }
}
