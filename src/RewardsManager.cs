/*
 * Builds the reward shown on a reward panel and stores it in the saved data, in either the daily
 * slot or the timed slot of DataStorage.current.listOfRewards. Each Generate method first checks
 * the slot's isClaimed flag. If the previous reward was claimed, it rolls a new one, writes its
 * type and value into the slot and clears the flag. Otherwise it only shows again what the slot
 * already holds, so reopening the panel never rerolls. Money and gold grow with how many rewards
 * of that kind were collected before, and part rewards pack vehicle, part and tier into one
 * integer.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class RewardsManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start by each instance that starts, so the last one to start is the one other
    /// code reaches.
    /// </summary>
    public static RewardsManager instance;

    [Header("Canvas Elements")]
    public Image rewardIcon;
    public Image carIcon;
    public Image partIcon;
    public TextMeshProUGUI valueText;
    public TextMeshProUGUI partText;

    [Header("Sprites")]
    public Sprite goldIcon;
    public Sprite moneyIcon;

    public static int[] dailyRewardsCombination = { 1, 2, 1, 3, 1, 2, 1, 3, 2, 1, 2, 1, 3, 1, 1};
    public static int[] timeRewardsCombination= { 1, 1, 2, 3, 1, 2, 1, 1, 2, 1, 3, 1};

    /// <summary>
    /// Scratch values that every Generate call overwrites; only the slot in listOfRewards keeps a
    /// reward between calls.
    /// </summary>
    private int moneyValue;
    private int moneyRewardsNo;
    private int goldValue;
    private int goldRewardsNo;

    private int worldUnlocked;

    private int vehicleID;
    private int partID;
    private int partTier;

    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// In all three Generate methods, index 0 of listOfRewards is the daily slot and index 1 is the
    /// timed slot.
    /// </summary>
    public void GenerateMoneyReward(bool daily)
    {
        rewardIcon.sprite = moneyIcon;
        valueText.gameObject.SetActive(true);
        partText.gameObject.SetActive(false);
        if (daily)
        {
            RewardClass r = DataStorage.current.listOfRewards[0];

            if (r.isClaimed)
            {
                moneyRewardsNo = DataStorage.current.totalMoneyRewardsCollectedDaily;
                // Daily money starts at 1500 and rises by 20 percent of that for each earlier
                // daily money reward: after 3 collected, 1500 + 0.2*3*1500 = 2400.
                moneyValue = Mathf.FloorToInt(1500*1 + 0.2f*moneyRewardsNo*1500);
                valueText.text = moneyValue.ToString();
                r.rewardType = RewardType.MoneyD;
                r.rewardValue = moneyValue;
                // Clearing isClaimed marks the new reward as pending, so the next call shows it
                // instead of rolling again.
                r.isClaimed = false;
            }
            else
            {
                valueText.text = r.rewardValue.ToString();
            }
             
        }
        else
        {
            RewardClass r = DataStorage.current.listOfRewards[1];

            if (r.isClaimed)
            {
                moneyRewardsNo = DataStorage.current.totalMoneyRewardsCollectedTime;
                // Timed money is 500 plus 100 for each earlier timed money reward, so 4 collected
                // gives 900.
                moneyValue = Mathf.FloorToInt(500 + 0.2f * moneyRewardsNo * 500);
                valueText.text = moneyValue.ToString();
                r.rewardType = RewardType.MoneyT;
                r.rewardValue = moneyValue;
                r.isClaimed = false;
            }
            else
            {
                valueText.text = r.rewardValue.ToString();
            }  
        }

    }

    public void GenerateGoldReward(bool daily)
    {
        rewardIcon.sprite = goldIcon;
        valueText.gameObject.SetActive(true);
        partText.gameObject.SetActive(false);
        if (daily)
        {
            RewardClass r = DataStorage.current.listOfRewards[0];

            if (r.isClaimed)
            {
                goldRewardsNo = DataStorage.current.totalGoldRewardsCollectedDaily;
                // Flooring drops the fraction, so the 0.6 step per reward shows up unevenly: 2
                // collected gives 3 + 1.2 = 4.2, shown as 4.
                goldValue = Mathf.FloorToInt(3 + 0.2f*goldRewardsNo*3);
                valueText.text = goldValue.ToString();
                r.rewardType = RewardType.GoldD;
                r.rewardValue = goldValue;
                r.isClaimed = false;
            }
            else
            {
                valueText.text = r.rewardValue.ToString();
            }
               
        }
        else
        {
            RewardClass r = DataStorage.current.listOfRewards[1];

            if (r.isClaimed)
            {
                goldRewardsNo = DataStorage.current.totalGoldRewardsCollectedTime;
                // Timed gold starts at 1 and grows by 0.2 per earlier reward before flooring; with
                // 4 collected, 1 + 0.8 = 1.8 becomes 1.
                goldValue = Mathf.FloorToInt(1 + 0.2f * goldRewardsNo * 1);
                valueText.text = goldValue.ToString();
                r.rewardType = RewardType.GoldT;
                r.rewardValue = goldValue;
                r.isClaimed = false;
            }
            else
            {
                valueText.text = r.rewardValue.ToString();
            }
               
        }
    }

    /// <summary>
    /// Part rewards hide the number text and show partText plus the car and part icons; rewardIcon
    /// is left as it was.
    /// </summary>
    public void GeneratePartReward(bool daily)
    {
        valueText.gameObject.SetActive(false);
        partText.gameObject.SetActive(true);
        if (daily)
        {
            RewardClass r = DataStorage.current.listOfRewards[0];

            if (r.isClaimed)
            {
                worldUnlocked = DataStorage.current.worldsUnlocked;
                // Integer Random.Range excludes its upper bound, so w unlocked worlds give one of
                // four vehicle IDs, (w-1)*4+1 to w*4; with 2 worlds that is 5 to 8. partID below
                // falls in 1 to 4 and partTier in 1 to 9.
                vehicleID = UnityEngine.Random.Range((worldUnlocked - 1) * 4 + 1, worldUnlocked * 4 + 1);
                partID = UnityEngine.Random.Range(1, 5);
                partTier = UnityEngine.Random.Range(1, 10);
                // Vehicle and part IDs start at 1, so the icon arrays are indexed at ID-1.
                carIcon.sprite = ReferencesScript.instance.progressBarIcon[vehicleID - 1];
                partIcon.sprite = ReferencesScript.instance.partsIcon[partID - 1];
                r.rewardType = RewardType.PartD;
                // Packs the reward into decimal digits: vehicle 6, part 3, tier 7 becomes 637.
                // This relies on partID and partTier staying single digits, which the ranges above
                // ensure.
                r.rewardValue = vehicleID * 100 + partID * 10 + partTier;
                r.isClaimed = false;
                // partID is always 1 to 4 here, so one of the four labels is always written.
                switch (partID)
                {
                    case 1:
                        partText.text = "ENGINE\nTIER " + partTier;
                        break;
                    case 2:
                        partText.text = "SUSPENSION\nTIER " + partTier;
                        break;
                    case 3:
                        partText.text = "TIRES\nTIER " + partTier;
                        break;
                    case 4:
                        partText.text = "4WD\nTIER " + partTier;
                        break;
                }
            }
            else
            {
                // Unpacks the stored value the same way in reverse: 637/100 = 6, (637-600)/10 = 3,
                // 637%10 = 7.
                vehicleID = r.rewardValue / 100;
                partID = (r.rewardValue - vehicleID * 100) / 10;
                partTier = r.rewardValue % 10;
                carIcon.sprite = ReferencesScript.instance.progressBarIcon[vehicleID - 1];
                partIcon.sprite = ReferencesScript.instance.partsIcon[partID - 1];
                switch (partID)
                {
                    case 1:
                        partText.text = "ENGINE\nTIER " + partTier;
                        break;
                    case 2:
                        partText.text = "SUSPENSION\nTIER " + partTier;
                        break;
                    case 3:
                        partText.text = "TIRES\nTIER " + partTier;
                        break;
                    case 4:
                        partText.text = "4WD\nTIER " + partTier;
                        break;
                }
            }
                
        }
        else
        {
            RewardClass r = DataStorage.current.listOfRewards[1];

            if (r.isClaimed)
            {
                worldUnlocked = DataStorage.current.worldsUnlocked;
                vehicleID = UnityEngine.Random.Range((worldUnlocked - 1) * 4 + 1, worldUnlocked * 4 + 1);
                partID = UnityEngine.Random.Range(1, 5);
                partTier = UnityEngine.Random.Range(1, 10);
                carIcon.sprite = ReferencesScript.instance.progressBarIcon[vehicleID - 1];
                partIcon.sprite = ReferencesScript.instance.partsIcon[partID - 1];
                // Same as the daily branch apart from the slot and the PartT type.
                r.rewardType = RewardType.PartT;
                r.rewardValue = vehicleID * 100 + partID * 10 + partTier;
                r.isClaimed = false;
                switch (partID)
                {
                    case 1:
                        partText.text = "ENGINE\nTIER " + partTier;
                        break;
                    case 2:
                        partText.text = "SUSPENSION\nTIER " + partTier;
                        break;
                    case 3:
                        partText.text = "TIRES\nTIER " + partTier;
                        break;
                    case 4:
                        partText.text = "4WD\nTIER " + partTier;
                        break;
                }
            }
            else
            {
                vehicleID = r.rewardValue / 100;
                partID = (r.rewardValue - vehicleID * 100) / 10;
                partTier = r.rewardValue % 10;
                carIcon.sprite = ReferencesScript.instance.progressBarIcon[vehicleID - 1];
                partIcon.sprite = ReferencesScript.instance.partsIcon[partID - 1];
                switch (partID)
                {
                    case 1:
                        partText.text = "ENGINE\nTIER " + partTier;
                        break;
                    case 2:
                        partText.text = "SUSPENSION\nTIER " + partTier;
                        break;
                    case 3:
                        partText.text = "TIRES\nTIER " + partTier;
                        break;
                    case 4:
                        partText.text = "4WD\nTIER " + partTier;
                        break;
                }
            }
                
        }
    }

}
