/*
 * Fills an achievements panel from the achievement objects reached through achievementControll and
 * counts how many can be claimed right now. For each entry, an Update method asks the achievement
 * for an AchievementElements bundle, copies its description, tier and progress into labels, then
 * picks one of three display states: completed, ready to claim, or still in progress. Ready
 * entries get a claim button wired to that achievement's ClaimAchievementPrize and add one to
 * readyAchievements, which decides whether the indicator object is shown. Start runs all nine
 * refreshes once and, if anything is claimable, schedules a sound and animator pulse;
 * CheckForNewAchies and CheckForUpgradeAchies adjust the indicator later.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AchievementPanelScript : MonoBehaviour {

    /// <summary>
    /// Set in Start, so it is null until this component's Start has run; other code reaching the
    /// panel through it before then gets nothing.
    /// </summary>
    public static AchievementPanelScript instance;

    /// <summary>
    /// Supplies every achievement object read here; each Update method dereferences a specific
    /// field or array on it, so it must be assigned in the Inspector.
    /// </summary>
    public AchievementControll achievementControll;

    /// <summary>
    /// Single-achievement groups use plain fields; each prize object must have at least two
    /// children, with a TextMeshProUGUI on child index 1, because the prize amount is written
    /// there.
    /// </summary>
    [Header("Total Distance Achievement")]
    public TextMeshProUGUI totalDistanceDescription;
    public TextMeshProUGUI totalDistanceTier;
    public TextMeshProUGUI totalDistanceProgress;
    public GameObject totalDistanceMoneyPrize;
    public GameObject totalDistanceGoldPrize;
    public GameObject totalDistanceClaimButton;

    /// <summary>
    /// Array groups are parallel to the matching array on achievementControll: slot i of every UI
    /// array shows entry i, so each UI array must be at least as long as that source array.
    /// </summary>
    [Header("Vehicle Distance Achievements")]
    public TextMeshProUGUI[] vehicleDistanceDescription;
    public TextMeshProUGUI[] vehicleDistanceTier;
    public TextMeshProUGUI[] vehicleDistanceProgress;
    public GameObject[] vehicleDistanceMoneyPrize;
    public GameObject[] vehicleDistanceGoldPrize;
    public GameObject[] vehicleDistanceClaimButton;

    [Header("Stars Collected Achievements")]
    public TextMeshProUGUI[] starsCollectedDescription;
    public TextMeshProUGUI[] starsCollectedTier;
    public TextMeshProUGUI[] starsCollectedProgress;
    public GameObject[] starsCollectedMoneyPrize;
    public GameObject[] starsCollectedGoldPrize;
    public GameObject[] starsCollectedClaimButton;

    [Header("Levels Completed Achievement")]
    public TextMeshProUGUI levelsCompletedDescription;
    public TextMeshProUGUI levelsCompletedTier;
    public TextMeshProUGUI levelsCompletedProgress;
    public GameObject levelsCompletedMoneyPrize;
    public GameObject levelsCompletedGoldPrize;
    public GameObject levelsCompletedClaimButton;

    [Header("Money Achievements")]
    public TextMeshProUGUI[] moneyAchieDescription;
    public TextMeshProUGUI[] moneyAchieTier;
    public TextMeshProUGUI[] moneyAchieProgress;
    public GameObject[] moneyAchieMoneyPrize;
    public GameObject[] moneyAchieGoldPrize;
    public GameObject[] moneyAchieClaimButton;

    [Header("Unlock Achievements")]
    public TextMeshProUGUI[] unlocksDescription;
    public TextMeshProUGUI[] unlocksTier;
    public TextMeshProUGUI[] unlocksProgress;
    public GameObject[] unlocksMoneyPrize;
    public GameObject[] unlocksGoldPrize;
    public GameObject[] unlocksClaimButton;

    [Header("Upgrades Achievements")]
    public TextMeshProUGUI[] upgradesDescription;
    public TextMeshProUGUI[] upgradesTier;
    public TextMeshProUGUI[] upgradesProgress;
    public GameObject[] upgradesMoneyPrize;
    public GameObject[] upgradesGoldPrize;
    public GameObject[] upgradesClaimButton;

    [Header("In Game Performances Achievements")]
    public TextMeshProUGUI[] performancesDescription;
    public TextMeshProUGUI[] performancesTier;
    public TextMeshProUGUI[] performancesProgress;
    public GameObject[] performancesMoneyPrize;
    public GameObject[] performancesGoldPrize;
    public GameObject[] performancesClaimButton;

    [Header("Time Spent Driving Achievement")]
    public TextMeshProUGUI timeSpentDesciption;
    public TextMeshProUGUI timeSpentTier;
    public TextMeshProUGUI timeSpentProgress;
    public GameObject timeSpentMoneyPrize;
    public GameObject timeSpentGoldPrize;
    public GameObject timeSpentClaimButton;

    [Header("Animation Elements")]
    public Animator achievementAnimator;
    /// <summary>
    /// Shown while readyAchievements is above zero, hidden otherwise.
    /// </summary>
    public GameObject achieIndicator;
    /// <summary>
    /// Running count of entries currently in the ready-to-claim state; only the Update methods
    /// raise it and only CheckForNewAchies lowers it.
    /// </summary>
    private int readyAchievements;




    public void Start(){

        // Assigned first so the static reference exists before any refresh or claim callback could
        // use it.
        instance = this;

        // Each call adds one to readyAchievements per claimable achievement, so the indicator
        // decision below must come after all nine calls.
        UpdateTotalDistanceAchievement();
        UpdateStarsCollectedAchievements();
        UpdateLevelsCompletedAchievement();
        UpdateMoneyAchievements();
        UpdateUnlockItemsAchievements();
        UpdateUpgradesAchievements();
        UpdateInGamePerformancesAchievements();
        UpdateTimeSpentDrivingAchievement();
        UpdateVehicleBasedAchievements();

        // With, for example, two claimable entries the count is 2, so the pulse is scheduled and
        // the indicator shown; with none, only the indicator is hidden.
        if (readyAchievements > 0){
            
            // Invoke looks the method up by name, so renaming StartAnimation silently stops the
            // pulse; the 2 second delay lets the panel settle first.
            Invoke("StartAnimation", 2f);
            EnableIndicator(true);
        }
        else{

            EnableIndicator(false);
        }

    }

    /// <summary>
    /// Lowers the ready count by one and updates the indicator without re-reading any achievement,
    /// so it must be called exactly once per successful claim to stay in step.
    /// </summary>
    public void CheckForNewAchies(){

        // Example: with 2 ready entries, one claim leaves 1 and the indicator stays on; a second
        // claim leaves 0 and it is hidden. Any value at or below zero hides it.
        readyAchievements -= 1;

        if (readyAchievements > 0){

            EnableIndicator(true);
        }
        else{

            EnableIndicator(false);
        }
    }

    /// <summary>
    /// Refreshes only the money and upgrade groups, whose states can change from spending and
    /// upgrading, then sets the indicator from the resulting running count.
    /// </summary>
    public void CheckForUpgradeAchies(){
        
        UpdateMoneyAchievements();
        UpdateUpgradesAchievements();

        // The indicator reflects readyAchievements as it stands after both refreshes have added
        // their ready entries.
        if (readyAchievements > 0){

            EnableIndicator(true);
        }
        else{

            EnableIndicator(false);
        }

    }
 

    #region Milestone Achievements
    /// <summary>
    /// Refreshes the single total-distance entry; all single-entry Update methods follow this same
    /// three-branch pattern.
    /// </summary>
    public void UpdateTotalDistanceAchievement(){

        // Each refresh asks the achievement for a fresh bundle rather than caching it, so labels
        // always show the achievement's current state.
        AchievementElements tempElements = achievementControll.distanceAchievementTotal.UpdateCanvasElements();

        // Labels are written in every state, including completed, so the final tier and progress
        // stay visible after the prizes are hidden.
        totalDistanceDescription.text = tempElements.achievementDescription;
        totalDistanceTier.text = tempElements.achievementTier;
        totalDistanceProgress.text = tempElements.achievementProgress;

        // Completed wins over ready: a completed entry hides both prizes and the claim button
        // whatever its ready flag says, and its prize labels are left untouched.
        if (tempElements.achievementIsCompleted){

            totalDistanceMoneyPrize.SetActive(false);
            totalDistanceGoldPrize.SetActive(false);
            totalDistanceClaimButton.SetActive(false);
        }
        else if (!tempElements.achievementIsCompleted && tempElements.achievementIsReady){

            // Ready and not completed: prizes and claim button are shown, and this entry counts
            // toward readyAchievements.
            totalDistanceMoneyPrize.SetActive(true);
            totalDistanceGoldPrize.SetActive(true);
            totalDistanceClaimButton.SetActive(true);

            // Child index 1 of the prize object holds the amount label; a prize prefab with fewer
            // than two children, or no TextMeshProUGUI there, throws here.
            totalDistanceMoneyPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
            totalDistanceGoldPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;

            // Clearing runtime listeners first matters because this method can run more than once;
            // without it each refresh would stack another delegate and one click would claim
            // several times.
            totalDistanceClaimButton.GetComponent<Button>().onClick.RemoveAllListeners();
            totalDistanceClaimButton.GetComponent<Button>().onClick.AddListener(delegate {

                achievementControll.distanceAchievementTotal.ClaimAchievementPrize(); 
            });

            // Raised once per ready entry per refresh, which is how Start decides whether to show
            // the indicator and play the pulse.
            readyAchievements += 1;

        }
        else if (!tempElements.achievementIsCompleted && !tempElements.achievementIsReady){

            // In progress: prizes stay visible so the player sees what the next tier pays, but the
            // claim button is hidden and nothing is counted.
            totalDistanceMoneyPrize.SetActive(true);
            totalDistanceGoldPrize.SetActive(true);
            totalDistanceClaimButton.SetActive(false);

            totalDistanceMoneyPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
            totalDistanceGoldPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;
        }
    }

    /// <summary>
    /// Same three-state logic as the single entries, repeated for each per-vehicle distance
    /// achievement.
    /// </summary>
    public void UpdateVehicleBasedAchievements(){

        // The loop is bounded by the source array, not the UI arrays, so a shorter UI array throws
        // IndexOutOfRangeException instead of skipping entries.
        for (int i = 0; i < achievementControll.distanceAchievementsVehicleBased.Length; i++){

            AchievementElements tempElements = achievementControll.distanceAchievementsVehicleBased[i].UpdateCanvasElements();

            vehicleDistanceDescription[i].text = tempElements.achievementDescription;
            vehicleDistanceTier[i].text = tempElements.achievementTier;
            vehicleDistanceProgress[i].text = tempElements.achievementProgress;

            if (tempElements.achievementIsCompleted){

                vehicleDistanceMoneyPrize[i].SetActive(false);
                vehicleDistanceGoldPrize[i].SetActive(false);
                vehicleDistanceClaimButton[i].SetActive(false);
            }
            else if (!tempElements.achievementIsCompleted && tempElements.achievementIsReady){

                vehicleDistanceMoneyPrize[i].SetActive(true);
                vehicleDistanceGoldPrize[i].SetActive(true);
                vehicleDistanceClaimButton[i].SetActive(true);

                // The delegate must capture this per-iteration copy; a for loop's i is one shared
                // variable, so with three entries every button would read index 3 after the loop
                // and go out of range.
                int tempID = i;

                vehicleDistanceMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                vehicleDistanceGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;

                vehicleDistanceClaimButton[i].GetComponent<Button>().onClick.RemoveAllListeners();
                // The button calls the achievement's own ClaimAchievementPrize; refreshing the
                // panel and readyAchievements afterwards is left to the caller, for example
                // through CheckForNewAchies.
                vehicleDistanceClaimButton[i].GetComponent<Button>().onClick.AddListener(delegate {

                    achievementControll.distanceAchievementsVehicleBased[tempID].ClaimAchievementPrize(); 
                });

                // Per-entry increment: three ready vehicle entries add 3 to the running count.
                readyAchievements += 1;
            }
            else if (!tempElements.achievementIsCompleted && !tempElements.achievementIsReady){

                vehicleDistanceMoneyPrize[i].SetActive(true);
                vehicleDistanceGoldPrize[i].SetActive(true);
                vehicleDistanceClaimButton[i].SetActive(false);

                vehicleDistanceMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                vehicleDistanceGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;
            }

           
        }

    }

    /// <summary>
    /// Per-entry refresh for the stars-collected array, following the vehicle pattern including the
    /// tempID copy for the claim delegate.
    /// </summary>
    public void UpdateStarsCollectedAchievements(){

        // Indexes starsCollected UI arrays in step with
        // achievementControll.starsCollectedAchievements.
        for (int i = 0; i < achievementControll.starsCollectedAchievements.Length; i++){

            AchievementElements tempElements = achievementControll.starsCollectedAchievements[i].UpdateCanvasElements();

            starsCollectedDescription[i].text = tempElements.achievementDescription;
            starsCollectedTier[i].text = tempElements.achievementTier;
            starsCollectedProgress[i].text = tempElements.achievementProgress;

            if (tempElements.achievementIsCompleted){

                starsCollectedMoneyPrize[i].SetActive(false);
                starsCollectedGoldPrize[i].SetActive(false);
                starsCollectedClaimButton[i].SetActive(false);
            }
            else if (!tempElements.achievementIsCompleted && tempElements.achievementIsReady){

                starsCollectedMoneyPrize[i].SetActive(true);
                starsCollectedGoldPrize[i].SetActive(true);
                starsCollectedClaimButton[i].SetActive(true);

                // Copy taken so the claim delegate keeps this entry's index rather than the loop's
                // final value.
                int tempID = i;

                starsCollectedMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                starsCollectedGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;

                starsCollectedClaimButton[i].GetComponent<Button>().onClick.RemoveAllListeners();
                starsCollectedClaimButton[i].GetComponent<Button>().onClick.AddListener(delegate {

                    achievementControll.starsCollectedAchievements[tempID].ClaimAchievementPrize(); 
                });

                readyAchievements += 1;
            }
            else if (!tempElements.achievementIsCompleted && !tempElements.achievementIsReady){

                starsCollectedMoneyPrize[i].SetActive(true);
                starsCollectedGoldPrize[i].SetActive(true);
                starsCollectedClaimButton[i].SetActive(false);

                starsCollectedMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                starsCollectedGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;
            }

        }

    }

    /// <summary>
    /// Single-entry refresh for the levels-completed achievement, same three states as the
    /// total-distance entry.
    /// </summary>
    public void UpdateLevelsCompletedAchievement(){

        AchievementElements tempElements = achievementControll.levelsCompletedAchievement.UpdateCanvasElements();

        levelsCompletedDescription.text = tempElements.achievementDescription;
        levelsCompletedTier.text = tempElements.achievementTier;
        levelsCompletedProgress.text = tempElements.achievementProgress;

        if (tempElements.achievementIsCompleted){

            levelsCompletedMoneyPrize.SetActive(false);
            levelsCompletedGoldPrize.SetActive(false);
            levelsCompletedClaimButton.SetActive(false);
        }
        else if (!tempElements.achievementIsCompleted && tempElements.achievementIsReady){

            levelsCompletedMoneyPrize.SetActive(true);
            levelsCompletedGoldPrize.SetActive(true);
            levelsCompletedClaimButton.SetActive(true);

            levelsCompletedMoneyPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
            levelsCompletedGoldPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;

            levelsCompletedClaimButton.GetComponent<Button>().onClick.RemoveAllListeners();
            levelsCompletedClaimButton.GetComponent<Button>().onClick.AddListener(delegate {

                achievementControll.levelsCompletedAchievement.ClaimAchievementPrize(); 
            });

            // Counts this entry as claimable for the indicator decision in Start or
            // CheckForUpgradeAchies.
            readyAchievements += 1;
        }
        else if (!tempElements.achievementIsCompleted && !tempElements.achievementIsReady){

            levelsCompletedMoneyPrize.SetActive(true);
            levelsCompletedGoldPrize.SetActive(true);
            levelsCompletedClaimButton.SetActive(false);

            levelsCompletedMoneyPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
            levelsCompletedGoldPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;
        }
    }
    #endregion

    #region SLeptop Achievements
    /// <summary>
    /// Per-entry refresh for the money achievements; also rerun by CheckForUpgradeAchies, so the
    /// RemoveAllListeners step below keeps buttons to one claim delegate.
    /// </summary>
    public void UpdateMoneyAchievements(){

        for (int i = 0; i < achievementControll.moneyAchievements.Length; i++){

            AchievementElements tempElements = achievementControll.moneyAchievements[i].UpdateCanvasElements();

            moneyAchieDescription[i].text = tempElements.achievementDescription;
            moneyAchieTier[i].text = tempElements.achievementTier;
            moneyAchieProgress[i].text = tempElements.achievementProgress;

            if (tempElements.achievementIsCompleted){

                moneyAchieMoneyPrize[i].SetActive(false);
                moneyAchieGoldPrize[i].SetActive(false);
                moneyAchieClaimButton[i].SetActive(false);
            }
            else if (!tempElements.achievementIsCompleted && tempElements.achievementIsReady){

                moneyAchieMoneyPrize[i].SetActive(true);
                moneyAchieGoldPrize[i].SetActive(true);
                moneyAchieClaimButton[i].SetActive(true);

                // Per-iteration copy captured by the claim delegate so each button claims its own
                // entry.
                int tempID = i;

                moneyAchieMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                moneyAchieGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;

                moneyAchieClaimButton[i].GetComponent<Button>().onClick.RemoveAllListeners();
                moneyAchieClaimButton[i].GetComponent<Button>().onClick.AddListener(delegate {

                    achievementControll.moneyAchievements[tempID].ClaimAchievementPrize();
                });

                readyAchievements += 1;
            }
            else if (!tempElements.achievementIsCompleted && !tempElements.achievementIsReady){

                moneyAchieMoneyPrize[i].SetActive(true);
                moneyAchieGoldPrize[i].SetActive(true);
                moneyAchieClaimButton[i].SetActive(false);

                moneyAchieMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                moneyAchieGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;
            }
        }

    }

    /// <summary>
    /// Per-entry refresh for the unlock achievements, indexed in parallel with
    /// achievementControll.unlocksAchievements.
    /// </summary>
    public void UpdateUnlockItemsAchievements(){

        for (int i = 0; i < achievementControll.unlocksAchievements.Length; i++){

            AchievementElements tempElements = achievementControll.unlocksAchievements[i].UpdateCanvasElements();

            unlocksDescription[i].text = tempElements.achievementDescription;
            unlocksTier[i].text = tempElements.achievementTier;
            unlocksProgress[i].text = tempElements.achievementProgress;

            if (tempElements.achievementIsCompleted){

                unlocksMoneyPrize[i].SetActive(false);
                unlocksGoldPrize[i].SetActive(false);
                unlocksClaimButton[i].SetActive(false);
            }
            else if (!tempElements.achievementIsCompleted && tempElements.achievementIsReady){

                unlocksMoneyPrize[i].SetActive(true);
                unlocksGoldPrize[i].SetActive(true);
                unlocksClaimButton[i].SetActive(true);

                // Captured by the delegate in place of i so each unlock button claims its own
                // entry.
                int tempID = i;

                unlocksMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                unlocksGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;

                unlocksClaimButton[i].GetComponent<Button>().onClick.RemoveAllListeners();
                unlocksClaimButton[i].GetComponent<Button>().onClick.AddListener(delegate {

                    achievementControll.unlocksAchievements[tempID].ClaimAchievementPrize(); 
                });

                readyAchievements += 1;
            }
            else if (!tempElements.achievementIsCompleted && !tempElements.achievementIsReady){

                unlocksMoneyPrize[i].SetActive(true);
                unlocksGoldPrize[i].SetActive(true);
                unlocksClaimButton[i].SetActive(false);

                unlocksMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                unlocksGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;
            }
        }

    }

    /// <summary>
    /// Per-entry refresh for the upgrade achievements; rerun with the money group by
    /// CheckForUpgradeAchies.
    /// </summary>
    public void UpdateUpgradesAchievements(){

        for  (int i = 0; i < achievementControll.upgradesAchievements.Length; i++){

            AchievementElements tempElements = achievementControll.upgradesAchievements[i].UpdateCanvasElements();

            upgradesDescription[i].text = tempElements.achievementDescription;
            upgradesTier[i].text = tempElements.achievementTier;
            upgradesProgress[i].text = tempElements.achievementProgress;

            if (tempElements.achievementIsCompleted){

                upgradesMoneyPrize[i].SetActive(false);
                upgradesGoldPrize[i].SetActive(false);
                upgradesClaimButton[i].SetActive(false);
            }
            else if (!tempElements.achievementIsCompleted && tempElements.achievementIsReady){

                upgradesMoneyPrize[i].SetActive(true);
                upgradesGoldPrize[i].SetActive(true);
                upgradesClaimButton[i].SetActive(true);

                // Captured in place of i so each upgrade button keeps its own index after the loop
                // ends.
                int tempID = i;

                upgradesMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                upgradesGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;

                upgradesClaimButton[i].GetComponent<Button>().onClick.RemoveAllListeners();
                upgradesClaimButton[i].GetComponent<Button>().onClick.AddListener(delegate {

                    achievementControll.upgradesAchievements[tempID].ClaimAchievementPrize(); 
                });

                // Adds to whatever readyAchievements already holds, so the indicator check in the
                // caller sees the combined count.
                readyAchievements += 1;

            }
            else if (!tempElements.achievementIsCompleted && !tempElements.achievementIsReady){

                upgradesMoneyPrize[i].SetActive(true);
                upgradesGoldPrize[i].SetActive(true);
                upgradesClaimButton[i].SetActive(false);

                upgradesMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                upgradesGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;
            }


        }
    }

    /// <summary>
    /// Per-entry refresh for the in-game performance achievements, same three states and
    /// parallel-array rule as the other loops.
    /// </summary>
    public void UpdateInGamePerformancesAchievements(){

        for (int i = 0; i < achievementControll.performancesAchievements.Length; i++){

            AchievementElements tempElements = achievementControll.performancesAchievements[i].UpdateCanvasElements();

            performancesDescription[i].text = tempElements.achievementDescription;
            performancesTier[i].text = tempElements.achievementTier;
            performancesProgress[i].text = tempElements.achievementProgress;

            if (tempElements.achievementIsCompleted){

                performancesMoneyPrize[i].SetActive(false);
                performancesGoldPrize[i].SetActive(false);
                performancesClaimButton[i].SetActive(false);
            }
            else if (!tempElements.achievementIsCompleted && tempElements.achievementIsReady){

                performancesMoneyPrize[i].SetActive(true);
                performancesGoldPrize[i].SetActive(true);
                performancesClaimButton[i].SetActive(true);

                // Captured in place of i so each performance button claims its own entry.
                int tempID = i;

                performancesMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                performancesGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;

                performancesClaimButton[i].GetComponent<Button>().onClick.RemoveAllListeners();
                performancesClaimButton[i].GetComponent<Button>().onClick.AddListener(delegate {

                    achievementControll.performancesAchievements[tempID].ClaimAchievementPrize(); 
                });

                readyAchievements += 1;
            }
            else if (!tempElements.achievementIsCompleted && !tempElements.achievementIsReady){

                performancesMoneyPrize[i].SetActive(true);
                performancesGoldPrize[i].SetActive(true);
                performancesClaimButton[i].SetActive(false);

                performancesMoneyPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
                performancesGoldPrize[i].transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;
            }
        }   
    }

    /// <summary>
    /// Single-entry refresh for the time-spent-driving achievement; its description label field is
    /// named timeSpentDesciption.
    /// </summary>
    public void UpdateTimeSpentDrivingAchievement(){

        AchievementElements tempElements = achievementControll.timeSpentAchievement.UpdateCanvasElements();

        timeSpentDesciption.text = tempElements.achievementDescription;
        timeSpentTier.text = tempElements.achievementTier;
        timeSpentProgress.text = tempElements.achievementProgress;

        if (tempElements.achievementIsCompleted){

            timeSpentMoneyPrize.SetActive(false);
            timeSpentGoldPrize.SetActive(false);
            timeSpentClaimButton.SetActive(false);
        }
        else if (!tempElements.achievementIsCompleted && tempElements.achievementIsReady){

            timeSpentMoneyPrize.SetActive(true);
            timeSpentGoldPrize.SetActive(true);
            timeSpentClaimButton.SetActive(true);

            timeSpentMoneyPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
            timeSpentGoldPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;

            timeSpentClaimButton.GetComponent<Button>().onClick.RemoveAllListeners();
            timeSpentClaimButton.GetComponent<Button>().onClick.AddListener(delegate {

                achievementControll.timeSpentAchievement.ClaimAchievementPrize(); 
            });

            // Counts this entry as claimable for the indicator decision.
            readyAchievements += 1;
        }
        else if (!tempElements.achievementIsCompleted && !tempElements.achievementIsReady){

            timeSpentMoneyPrize.SetActive(true);
            timeSpentGoldPrize.SetActive(true);
            timeSpentClaimButton.SetActive(false);

            timeSpentMoneyPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementMoneyPrize;
            timeSpentGoldPrize.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().text = tempElements.achievementGoldPrize;
        }
            
    }
    #endregion

    /// <summary>
    /// Plays the achievement sound through the SoundManager singleton, so that singleton must
    /// already be set when this runs two seconds after Start.
    /// </summary>
    public void StartAnimation(){

        SoundManager.instance.PlaySound(SoundManager.instance.AchievementSound);

        // The Animator needs a bool parameter named exactly "isReady"; it stays true for the 3
        // seconds until StopAnimation runs.
        achievementAnimator.SetBool("isReady", true);
        // Scheduled by method name, like StartAnimation, so the name string must match the method.
        Invoke("StopAnimation", 3f);

    }

    /// <summary>
    /// Ends the pulse started by StartAnimation by clearing the same "isReady" bool.
    /// </summary>
    public void StopAnimation(){

        achievementAnimator.SetBool("isReady", false);
    }

    /// <summary>
    /// Single place that toggles the indicator object, used by Start and both check methods.
    /// </summary>
    public void EnableIndicator(bool ind){
    
        achieIndicator.SetActive(ind); 
    }



}
