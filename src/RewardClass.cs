/*
 * Serializable reward record pairing a RewardType with an integer value and a claimed flag.
 */
using System;
using UnityEngine;

[Serializable]
public class RewardClass
{
    public RewardType rewardType;
    public int rewardValue;
    public bool isClaimed;

    public RewardClass(RewardType type, int value, bool claimed)
    {
        rewardType = type;
        rewardValue = value;
        isClaimed = claimed;
    }
}
