using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu panel for a bonus world: lists its remaining levels, shows the colour and wheel the current
/// level requires and the prize it gives, and enables Play only when both are unlocked.
/// </summary>
public class BonusLevels : MonoBehaviour
{
    public static BonusLevels instance;

    [Header("Canvas Elements")]
    public GameObject buttonPlay;
    public GameObject bonusPrefab; // bonus level prefab
    public GameObject bonusScrollView; // to be set as parent of Bonus level prefab
    public Image colorSprite, wheelSprite; // color and wheel sprites that needs to be matched	
    public GameObject checkMarkColor, checkMarkWheel; // check marks
    public GameObject buttonUnlockColor, buttonUnlockWheel; // button to either unlock
    public Image prizeIcon; // reward icon
    public TextMeshProUGUI reward; // reward type
    public TextMeshProUGUI rewardValue; // reward value amount or tier

    [Space]
    public Sprite[] bonusIcon; // Array of bonus icon
    int[] bonusRewardsCombination;
    int[] moneyRewards;
    int[] goldRewards;
    int[] partRewards;
    int[] vehicleColorsCombination;
    int[] wheels;

    // var
    int vehicleRequired, colorRequired;
    int partVehicle, partCategory, partLevel;
    int moneyPrizesWon, goldPrizesWon, partPrizesWon;
    bool wheelUnlocked, colorUnlocked;
    GameObject bonusGameObject;

    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Returns TimeManagement.Cheating() as is; callers proceed only when it is true.
    /// </summary>
    public bool IfNotCheating
    { get { return TimeManagement.instance.Cheating(); } }

    // Call when either world button is clicked
    public void OnBonusButtonClicked(int bonusID)
    {
        if (IfNotCheating == true)
        {
            DataStorage.current.bonusWorldSelected = bonusID; // set the id of the world selected
            WorldMapNavigation.instance.MoveToBonusWorld(bonusID);

            // Destroy all children of Bonus Scroll View 
            if (bonusScrollView.transform.childCount > 0)
            {
                // Destroy is deferred to the end of the frame, so childCount stays fixed during
                // this loop and every child gets removed.
                for (int i = 0; i < bonusScrollView.transform.childCount; i++)
                {
                    Destroy(bonusScrollView.transform.GetChild(i).gameObject);
                }
            }
            // The old rows still exist until the frame ends, so the new rows are added after them
            // in the hierarchy.
            UpdateBonusLevels();
            UpdateRequirements();
        }
        else
        {
            MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Oops! Something went wrong. Check your Internet connection!");
        }
    }

    // Update the bonus levels for current world 
    public void UpdateBonusLevels()
    {
        bonusRewardsCombination = AchievementTiers.ReturnBonusCombination(DataStorage.current.bonusWorldSelected); // select the corresponding bonus world from AchievementTiers.cs
        BonusLevelClass levelFound = DataStorage.current.listOfBonusLevels.Find(bon => bon.bonusWorldID == DataStorage.current.bonusWorldSelected); // find the correct bonus world in the DataStorage.current.listOfBonusLevels

        // Levels are 1-based and run up to 20, so the combination arrays need at least 20 entries.
        // A currentLevel above 20 creates no rows.
        for (int i = levelFound.currentLevel; i <= 20; ++i) // from the levelFound.currentLevel until the current world's level 20	
        {
            bonusGameObject = Instantiate(bonusPrefab, bonusScrollView.transform); // instantiate a bonus level prefab object			
            // Reward codes are 1-based (1 money, 2 gold, anything else a part), so the code minus
            // one picks the icon.
            bonusGameObject.transform.GetChild(0).GetComponent<Image>().sprite = bonusIcon[bonusRewardsCombination[i - 1] - 1]; // set the sprite for the object depending on the reward
            bonusGameObject.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = "LEVEL" + i; // set the text to "LEVEL_ _"
        }
    }

    // Update the Bonus color and wheels to be unlocked for current level
    public void UpdateRequirements()
    {
        BonusLevelClass levelFound = DataStorage.current.listOfBonusLevels.Find(bon => bon.bonusWorldID == DataStorage.current.bonusWorldSelected); // find the correct bonus world in the DataStorage.current.listOfBonusLevels

        // Reset variables
        moneyRewards = AchievementTiers.ReturnMoneyRewards(DataStorage.current.bonusWorldSelected); // get money rewards from AchievementTiers script
        goldRewards = AchievementTiers.ReturnGoldRewards(DataStorage.current.bonusWorldSelected); // get gold rewards from AchievementTiers script
        partRewards = AchievementTiers.ReturnPartRewards(DataStorage.current.bonusWorldSelected); // get part rewards from AchievementTiers script
        vehicleColorsCombination = AchievementTiers.ReturnColorsCombo(DataStorage.current.bonusWorldSelected); // get colors combination from AchievementTiers script
        wheels = AchievementTiers.ReturnWheelsCombo(DataStorage.current.bonusWorldSelected); // get wheels combination from AchievementTiers script

        moneyPrizesWon = 0;
        goldPrizesWon = 0;
        partPrizesWon = 0;
        // Each entry packs vehicle*100 + colour, for example 304 gives vehicle 3 and colour 4.
        vehicleRequired = vehicleColorsCombination[levelFound.currentLevel - 1] / 100; // store required vehicle based on vehicle color combination array
        colorRequired = vehicleColorsCombination[levelFound.currentLevel - 1] - (vehicleRequired * 100); // store required color based on vehicle color combination array
        // The required vehicle becomes the selection, so the bonus scene loads it.
        DataStorage.current.vehicleSelected = vehicleRequired; // set current selcted vehicle to the required vehicle
        if (!DataStorage.current.listOfVehicles.Exists((VehicleClass veh) => veh.vehicleID == vehicleRequired))
        {
            DataStorage.current.listOfVehicles.Add(new VehicleClass(vehicleRequired));
        }
        VehicleClass vehicle = DataStorage.current.listOfVehicles.Find(delegate (VehicleClass Veh) { return Veh.vehicleID == vehicleRequired; });

        colorSprite.sprite = Resources.Load<Sprite>("Vehicles/vehicle_" + vehicleRequired + "_" + colorRequired); // Find the sprite of the vehicle's required color from the folder
        wheelSprite.sprite = Resources.Load<Sprite>("Wheels/wheel_" + wheels[levelFound.currentLevel - 1]); // Find the sprite of the vehilce's required wheel from the folder		

        // Manage Wheels
        if (DataStorage.current.listOfWheels[wheels[levelFound.currentLevel - 1] - 1].isLocked == true)
        {
            // Copied into a local so the listener keeps this level's wheel and not whatever the
            // array holds later.
            int wheelNo = wheels[levelFound.currentLevel - 1];
            buttonUnlockWheel.SetActive(true);
            // Clearing first keeps repeated refreshes from stacking up several unlock handlers.
            buttonUnlockWheel.GetComponent<Button>().onClick.RemoveAllListeners();
            buttonUnlockWheel.GetComponent<Button>().onClick.AddListener(() =>
            {
                MainMenuScript.instance.OnUnlockWheelBonusStage(wheelNo); // Call the OnUnlockWheelBonusStage function in MainMenuScript script once unlock wheel button is clicked
            });
            checkMarkWheel.transform.GetChild(0).gameObject.SetActive(false);
            checkMarkWheel.transform.GetChild(1).gameObject.SetActive(true);
            wheelUnlocked = false;
        }
        else
        {
            // When the wheel is already owned it is equipped on the required vehicle straight
            // away, so the bonus run uses it.
            vehicle.wheelsSelected = wheels[levelFound.currentLevel - 1];
            buttonUnlockWheel.SetActive(false);
            checkMarkWheel.transform.GetChild(0).gameObject.SetActive(true);
            checkMarkWheel.transform.GetChild(1).gameObject.SetActive(false);
            wheelUnlocked = true;
        }

        // Manage Colors
        if (vehicle.lockedColors[colorRequired - 1] == true)
        {
            int colorNo = colorRequired;
            buttonUnlockColor.SetActive(true);
            buttonUnlockColor.GetComponent<Button>().onClick.RemoveAllListeners();
            buttonUnlockColor.GetComponent<Button>().onClick.AddListener(() =>
            {
                MainMenuScript.instance.OnUnlockColorBonusStage(colorNo); // Call the OnUnlockColorBonusStage function in MainMenuScript script once unlock color button is clicked
            });
            checkMarkColor.transform.GetChild(0).gameObject.SetActive(false);
            checkMarkColor.transform.GetChild(1).gameObject.SetActive(true);
            colorUnlocked = false;
        }
        else
        {
            // When the colour is owned it is applied to the required vehicle straight away.
            vehicle.vehicleColor = colorRequired;
            buttonUnlockColor.SetActive(false);
            checkMarkColor.transform.GetChild(0).gameObject.SetActive(true);
            checkMarkColor.transform.GetChild(1).gameObject.SetActive(false);
            colorUnlocked = true;
        }

        // Manage Play Button
        if (wheelUnlocked == true && colorUnlocked == true)
        {
            buttonPlay.GetComponent<Button>().interactable = true;
        }
        else
        {
            buttonPlay.GetComponent<Button>().interactable = false;
        }


        // Counts the prizes of each type up to and including the current level. That count, minus
        // one, is the index into the matching reward array. For example, rewards [1,2,1] at level
        // 3 give money count 2, so moneyRewards[1] is shown.
        for (int i = 0; i < levelFound.currentLevel; i++)
        {
            if (bonusRewardsCombination[i] == 1)
            {
                moneyPrizesWon++;
            }
            else if (bonusRewardsCombination[i] == 2)
            {
                goldPrizesWon++;
            }
            else
            {
                partPrizesWon++;
            }
        }

        // Update Reward Box
        if (bonusRewardsCombination[levelFound.currentLevel - 1] == 1)
        {
            reward.text = "MONEY";
            rewardValue.text = moneyRewards[moneyPrizesWon - 1].ToString();
            prizeIcon.sprite = bonusIcon[0];
        }
        else if (bonusRewardsCombination[levelFound.currentLevel - 1] == 2)
        {
            reward.text = "GOLD";
            rewardValue.text = goldRewards[goldPrizesWon - 1].ToString();
            prizeIcon.sprite = bonusIcon[1];
        }
        else
        {
            // Part rewards pack vehicle*100 + category*10 + tier, for example 213 gives vehicle 2,
            // category 1 (engine) and tier 3.
            partVehicle = partRewards[partPrizesWon - 1] / 100;
            partCategory = (partRewards[partPrizesWon - 1] - (partVehicle * 100)) / 10;
            partLevel = partRewards[partPrizesWon - 1] % 10;
            if (partCategory == 1)
            {
                reward.text = "ENGINE";
            }
            else if (partCategory == 2)
            {
                reward.text = "SUSPENSION";
            }
            else if (partCategory == 3)
            {
                reward.text = "TIRES";
            }
            else
            {
                reward.text = "4WD";
            }
            rewardValue.text = "TIER" + partLevel;
            prizeIcon.sprite = bonusIcon[2];
        }
    }

    public void PlayBonusStage()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        // A bonus run costs two fuel, so at least two must be available.
        if (DataStorage.current.availableFuels > 1)
        {
            DataStorage.current.gameMode = "Bonus";
            FuelManager.instance.DecreaseFuels();
            FuelManager.instance.DecreaseFuels();
            DataStorage.current.sceneToLoad = ReferencesScript.BONUS_SCENE; // Set Play Scene name to BonusGame
            SceneManager.LoadScene(ReferencesScript.LOADING_SCENE); // Load Loading Scene
        }
        else
        {
            MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Out of energy. Please refuel!");
        }
    }
}
