/*
 * Runs the garage inventory screen, where each bonus part stored for the selected vehicle can be
 * used as an upgrade or sold for cash. A category click clears and rebuilds that category's tier
 * buttons from DataStorage.current.listOfBonusParts, then slides its panel to the centre while the
 * previous panel slides out. A tier button opens the confirmation panel, and
 * ActivateConfirmationPanel calls itself with different flags to move between the choose, use and
 * sell steps, rewiring the shared buttons each time. Confirming an upgrade or sale updates the
 * vehicle, cash and bonus lists, rebuilds the category, and asks UpgradeCheckScript to refresh.
 * The CanClick flag blocks new category clicks until the slide has had 0.5 seconds to run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InventoryManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other scripts can only use it after this object's Start has run.
    /// </summary>
    public static InventoryManager instance; //THIS SCRIPT INSTANCE    

    [Header("Panels")]
    public GameObject[] movingPanels;    
    public GameObject confirmationPanel;

    [Header("Confirmation Panel Elements")]
    public GameObject buttonUse;
    public GameObject buttonSell;
    public GameObject buttonBack;
    public GameObject buttonYes;
    public GameObject buttonNo;
    public TextMeshProUGUI descriptionText;

    [Header("Animations")]
    public Transform centerPosition;
    public Transform rightPosition;
    public Transform leftPosition;

    [Header("Prefab")]
    public GameObject upgradePartPrefab;

    [Header("Upgrade Elements")]
    public GameObject engineArray;
    public GameObject suspensionArray;
    public GameObject tiresArray;
    public GameObject fourWDArray;

    [Header("Notifications")]
    public GameObject upgradePageNotification;
    public GameObject inventoryButtonNotification;
    /// <summary>
    /// One badge per vehicle slot in a world, indexed 0 to 3. CheckIfPartIsAvailableForAllVehicles
    /// needs at least four entries here.
    /// </summary>
    public GameObject[] vehicleSelectNotifications;

    /// <summary>
    /// Scratch arrays that FadeIn and FadeOut overwrite on every call. No other method reads them.
    /// </summary>
    private Image[] allImages;
    private TextMeshProUGUI[] allTexts;
    /// <summary>
    /// Index into movingPanels of the panel now in the centre. -1 means none has been shown yet, so
    /// the first MoveToTheLeft has nothing to slide out.
    /// </summary>
    private int activePanel = -1;
    /// <summary>
    /// Click gate for the category handlers. It is cleared when a click is handled and restored by
    /// SetCanClick half a second later.
    /// </summary>
    private bool canClick = true;
    /// <summary>
    /// Holds only the most recently created tier button. Each loop iteration overwrites it.
    /// </summary>
    private GameObject partObject;

    // Use this for initialization
    void Start()
    {
        // Sets the singleton in Start rather than Awake, so callers must not use instance before
        // this object has started.
        instance = this;
    }

    //ENGINE

    public void OnEngineClicked(bool externalCall)
    {
        // All four category handlers follow the same order: check the gate, play the swoosh, close
        // the gate, rebuild the buttons, then slide the panel. While the gate is closed the call
        // does nothing at all, and that includes the list refresh that happens after a confirm.
        if (CanClick)
        {
            // externalCall is true for calls from code, such as ResetAll and the engine confirm
            // and sell paths. It skips the swoosh sound only; the gate still applies.
            if (!externalCall)
            {
                SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
            }
                
            // The gate must close before MoveToTheLeft, because MoveToTheLeft schedules the
            // reopen.
            CanClick = false;
            InstantiateAvailableParts(Upgrade.Engine);
            MoveToTheLeft(0);
        }
    }

    //SUSPENSION

    public void OnSuspensionClicked()
    {
        if (CanClick)
        {
            SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
            CanClick = false;
            InstantiateAvailableParts(Upgrade.Suspension);
            MoveToTheLeft(1);
        }
    }

    //TIRES

    public void OnTiresClicked()
    {
        if (CanClick)
        {
            SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
            CanClick = false;
            InstantiateAvailableParts(Upgrade.Tires);
            MoveToTheLeft(2);
        }
    }

    //4WD

    public void On4WDClicked()
    {
        if (CanClick)
        {
            SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
            CanClick = false;
            InstantiateAvailableParts(Upgrade.FourWD);
            MoveToTheLeft(3);
        }
    }

    /// <summary>
    /// Rebuilds one category's list of tier buttons from the selected vehicle's bonus parts, one
    /// button per stored tier value. Duplicate tiers produce duplicate buttons.
    /// </summary>
    private void InstantiateAvailableParts(Upgrade part)
    {
        if(part == Upgrade.Engine)
        {
            // Runs backwards so the child indices stay valid. Unity's Destroy takes effect only at
            // the end of the frame, so the new buttons are added after old children that are still
            // present during this call.
            for (int i = engineArray.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(engineArray.transform.GetChild(i).gameObject);
            }

            // vehicleSelected is 1-based, so vehicle 3 reads index 2. This needs listOfBonusParts
            // to be ordered by vehicle ID, which the padding in
            // CheckIfPartIsAvailableForAllVehicles keeps. partsList refers to the stored list
            // itself.
            List<int> partsList = DataStorage.current.listOfBonusParts[DataStorage.current.vehicleSelected - 1].engineParts;

            if (partsList.Count > 0)
            {
                for (int i = 0; i < partsList.Count; i++)
                {
                    partObject = Instantiate(upgradePartPrefab, engineArray.transform);
                    // Assumes the prefab's first child holds a TextMeshProUGUI label. A stored
                    // value of 3 shows as "TIER 3".
                    partObject.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "TIER " + partsList[i].ToString();
                    partObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    // This per-iteration copy makes each listener keep its own tier. A lambda that
                    // captured the loop variable i would read its final value instead.
                    int engineID = partsList[i];
                    partObject.GetComponent<Button>().onClick.AddListener(() => UpgradeEngineButton(engineID));
                }
            }
        }

        else if(part == Upgrade.Suspension)
        {
            for (int i = suspensionArray.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(suspensionArray.transform.GetChild(i).gameObject);
            }

            List<int> partsList = DataStorage.current.listOfBonusParts[DataStorage.current.vehicleSelected - 1].suspensionParts;

            if (partsList.Count > 0)
            {
                for (int i = 0; i < partsList.Count; i++)
                {
                    partObject = Instantiate(upgradePartPrefab, suspensionArray.transform);
                    partObject.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "TIER " + partsList[i].ToString();
                    partObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    int suspensionID = partsList[i];
                    partObject.GetComponent<Button>().onClick.AddListener(() => UpgradeSuspensionButton(suspensionID));
                }
            }
        }

        else if(part == Upgrade.Tires)
        {
            for (int i = tiresArray.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(tiresArray.transform.GetChild(i).gameObject);
            }

            List<int> partsList = DataStorage.current.listOfBonusParts[DataStorage.current.vehicleSelected - 1].tiresParts;

            if (partsList.Count > 0)
            {
                for (int i = 0; i < partsList.Count; i++)
                {
                    partObject = Instantiate(upgradePartPrefab, tiresArray.transform);
                    partObject.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "TIER " + partsList[i];
                    partObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    int tiresID = partsList[i];
                    partObject.GetComponent<Button>().onClick.AddListener(() => UpgradeTiresButton(tiresID));
                }
            }
        }

        else
        {
            // Handles FourWD and any other Upgrade value not matched above.
            for (int i = fourWDArray.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(fourWDArray.transform.GetChild(i).gameObject);
            }


            List<int> partsList = DataStorage.current.listOfBonusParts[DataStorage.current.vehicleSelected - 1].fourWDParts;

            if (partsList.Count > 0)
            {
                for (int i = 0; i < partsList.Count; i++)
                {
                    partObject = Instantiate(upgradePartPrefab, fourWDArray.transform);
                    partObject.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>().text = "TIER " + partsList[i];
                    partObject.GetComponent<Button>().onClick.RemoveAllListeners();
                    int fourWDID = partsList[i];
                    partObject.GetComponent<Button>().onClick.AddListener(() => Upgrade4WDButton(fourWDID));
                }
            }
        }
    }

    /// <summary>
    /// Each tier button lands here, in the choose step: the default prompt with Use, Sell and Back
    /// visible. ActivateConfirmationPanel binds those three buttons to this part and tier.
    /// </summary>
    public void UpgradeEngineButton(int engineID)
    {
        ActivateConfirmationPanel(true, Upgrade.Engine, engineID, false, false, "You can either use this part or sell it");
        EnableButtons(true, true, true, false, false);        
    }

    public void UpgradeSuspensionButton(int suspensionID)
    {
        ActivateConfirmationPanel(true, Upgrade.Suspension, suspensionID, false, false, "You can either use this part or sell it");
        EnableButtons(true, true, true, false, false);        
    }

    public void UpgradeTiresButton(int tiresID)
    {
        ActivateConfirmationPanel(true, Upgrade.Tires, tiresID, false, false,"You can either use this part or sell it");
        EnableButtons(true, true, true, false, false);    
    }

    public void Upgrade4WDButton(int fourWDID)
    {
        ActivateConfirmationPanel(true, Upgrade.FourWD, fourWDID, false, false, "You can either use this part or sell it");
        EnableButtons(true, true, true, false, false);            
    }

    //FOR WORLD SELECT
    public void CheckIfPartIsAvailableForAllVehicles(int world)
    {
        // Vehicles are numbered four per world, starting at 1. For world 2, firstInBatch is 5, so
        // the loop checks vehicles 5 to 8 at list indices 4 to 7.
        int firstInBatch = ((world - 1) * 4) + 1;
        int counter = 0;     

        // Pads listOfBonusParts up to world*4 entries so the loop can index safely. The entry
        // added at index i gets vehicle ID i+1: growing from 5 entries for world 2 adds IDs 6, 7
        // and 8.
        if(DataStorage.current.listOfBonusParts.Count < world * 4)
        {
            for(int i = DataStorage.current.listOfBonusParts.Count; i < world * 4; i++)
            {
                DataStorage.current.listOfBonusParts.Add(new BonusPartsClass(i + 1));
            }
        }

        // counter runs 0 to 3 alongside i, mapping each vehicle in the world to its badge slot. It
        // shows and blinks the badge if that vehicle has a part in any of the four categories.
        for(int i = firstInBatch; i < firstInBatch + 4; i++)
        {
            if (DataStorage.current.listOfBonusParts[i - 1].engineParts.Count > 0 ||
                DataStorage.current.listOfBonusParts[i - 1].suspensionParts.Count > 0 ||
                DataStorage.current.listOfBonusParts[i - 1].tiresParts.Count > 0 ||
                DataStorage.current.listOfBonusParts[i - 1].fourWDParts.Count > 0)
            {
                vehicleSelectNotifications[counter].SetActive(true);
                vehicleSelectNotifications[counter].GetComponent<BlinkingImage>().StartAnimation();
            }

            else
            {
                vehicleSelectNotifications[counter].SetActive(false);
            }

            counter++;
        }
    }

    //FOR UPGRADE PAGE
    public void CheckIfPartIsAvailableForSpecificVehicle(int vehicle)
    {
        // Reads index vehicle-1 without padding, so the list must already hold that vehicle's
        // entry. The same any-category-non-empty test drives the upgrade page badge and the
        // inventory button badge.
        if (DataStorage.current.listOfBonusParts[vehicle - 1].engineParts.Count > 0 ||
            DataStorage.current.listOfBonusParts[vehicle - 1].suspensionParts.Count > 0 ||
            DataStorage.current.listOfBonusParts[vehicle - 1].tiresParts.Count > 0 ||
            DataStorage.current.listOfBonusParts[vehicle - 1].fourWDParts.Count > 0)
        {
            upgradePageNotification.SetActive(true);
            upgradePageNotification.GetComponent<BlinkingImage>().StartAnimation();
            inventoryButtonNotification.SetActive(true);
        }

        else
        {
            upgradePageNotification.SetActive(false);
            inventoryButtonNotification.SetActive(false);
        }
    }

    /// <summary>
    /// Waits until the 0.2 s fade-out is over, then snaps the faded panel to the right position in
    /// 0.1 s. The panel is left there, ready to come in from the right on its next MoveToTheLeft.
    /// </summary>
    IEnumerator MoveToTheRight(GameObject panel)
    {
        yield return new WaitForSeconds(0.2f);
        iTween.MoveTo(panel, rightPosition.position, 0.1f);
    }

    bool CanClick
    {
        get { return canClick; }
        set { canClick = value; }
    }

    /// <summary>
    /// Called only through Invoke by its string name, so renaming it silently stops the gate from
    /// reopening.
    /// </summary>
    void SetCanClick()
    {
        CanClick = true;
    }

    /// <summary>
    /// Brings a panel to the centre over 1 s and fades it in. If a different panel was active, it
    /// slides left, fades out, and is then parked on the right by MoveToTheRight.
    /// </summary>
    public void MoveToTheLeft(int panelIndex)
    {
        iTween.MoveTo(movingPanels[panelIndex], centerPosition.position, 1f);
        FadeIn(movingPanels[panelIndex]);

        // Clicking the category that is already active skips the outgoing animation and just
        // replays the move and fade on the same panel.
        if (activePanel >= 0 && panelIndex != activePanel)
        {
            iTween.MoveTo(movingPanels[activePanel], leftPosition.position, 1f);
            FadeOut(movingPanels[activePanel]);
            StartCoroutine(MoveToTheRight(movingPanels[activePanel]));
        }

        activePanel = panelIndex;
        // Reopens the click gate after 0.5 s, well before the 1 s slide ends.
        Invoke("SetCanClick", 0.5f);
    }

    /// <summary>
    /// CrossFadeAlpha with ignoreTimeScale set to true fades every Image and text under the panel
    /// over 0.2 s, so the fade also runs while the game is paused through timeScale. FadeOut is the
    /// same with a target alpha of 0.
    /// </summary>
    void FadeIn(GameObject panel)
    {
        allImages = panel.transform.GetComponentsInChildren<Image>();
        allTexts = panel.transform.GetComponentsInChildren<TextMeshProUGUI>();

        foreach (Image image in allImages)
        {
            image.CrossFadeAlpha(1f, 0.2f, true);
        }

        foreach (TextMeshProUGUI text in allTexts)
        {
            text.CrossFadeAlpha(1f, 0.2f, true);
        }
    }

    void FadeOut(GameObject panel)
    {
        allImages = panel.transform.GetComponentsInChildren<Image>();
        allTexts = panel.transform.GetComponentsInChildren<TextMeshProUGUI>();

        foreach (Image image in allImages)
        {
            image.CrossFadeAlpha(0f, 0.2f, true);
        }

        foreach (TextMeshProUGUI text in allTexts)
        {
            text.CrossFadeAlpha(0f, 0.2f, true);
        }
    }

    /// <summary>
    /// Fades every panel out and parks it on the right, then opens the engine category without a
    /// sound. activePanel keeps its old value, so that panel is slid out again by MoveToTheLeft
    /// unless it is panel 0.
    /// </summary>
    public void ResetAll()
    {
        for(int i = 0; i < movingPanels.Length; i++)
        {            
            FadeOut(movingPanels[i]);
            iTween.MoveTo(movingPanels[i], rightPosition.position, 0.1f);
        }
        // Goes through the CanClick gate, so it has no effect if a category click happened within
        // the last 0.5 s.
        OnEngineClicked(true);
    }

    /// <summary>
    /// One method drives every confirmation step. enable=false hides the panel. upgrade=true checks
    /// the tier and either applies the part or shows a blocking message. sell=true shows the price
    /// prompt with Yes and No. With neither flag set it shows the description and binds Use, Sell
    /// and Back to this part.
    /// </summary>
    void ActivateConfirmationPanel(bool enable, Upgrade part, int partID, bool upgrade, bool sell, string description)
    {
        if (enable)
        {
            confirmationPanel.SetActive(true);
            descriptionText.text = description;

            // descriptionText has just been set to the incoming description. Every branch below
            // either replaces it through a recursive call or hides the panel.
            if(upgrade)
            {
                if(part == Upgrade.Engine)
                {
                    // Looks up the selected vehicle by ID. If no vehicle matches, List.Find
                    // returns null and reading the tier field throws.
                    VehicleClass currVeh = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
                    int currEngUpgrade = currVeh.engineUpgrade;

                    // Parts must be applied one tier at a time. With the current tier at 2: part 1
                    // or 2 shows "greater upgrade", part 3 is applied, and part 5 shows "Upgrade
                    // Engine to tier 4 first" with only Back visible.
                    if (currEngUpgrade >= partID)
                    {
                        ActivateConfirmationPanel(true, Upgrade.Engine, partID, false, false, "You have greater upgrade already");
                        EnableButtons(false, false, true, false, false);
                    }

                    else if(currEngUpgrade + 1 == partID)
                    {
                        ConfirmEngineUpgrade(partID);
                    }

                    else
                    {
                        ActivateConfirmationPanel(true, Upgrade.Engine, partID, false, false, "Upgrade Engine to tier " + (partID - 1) + " first");
                        EnableButtons(false, false, true, false, false);
                    }
                }

                else if(part == Upgrade.Suspension)
                {
                    VehicleClass currVeh = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
                    int currSuspensionUpgrade = currVeh.suspensionUpgrade;

                    if (currSuspensionUpgrade >= partID)
                    {
                        ActivateConfirmationPanel(true, Upgrade.Suspension, partID, false, false, "You have greater upgrade already");
                        EnableButtons(false, false, true, false, false);
                    }

                    else if (currSuspensionUpgrade + 1 == partID)
                    {
                        ConfirmSuspensionUpgrade(partID);
                    }

                    else
                    {
                        ActivateConfirmationPanel(true, Upgrade.Suspension, partID, false, false, "Upgrade Suspension to tier " + (partID - 1) + " first");
                        EnableButtons(false, false, true, false, false);
                    }
                }

                else if(part == Upgrade.Tires)
                {
                    VehicleClass currVeh = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
                    int currTiresUpgrade = currVeh.tiresUpgrade;

                    if (currTiresUpgrade >= partID)
                    {
                        ActivateConfirmationPanel(true, Upgrade.Tires, partID, false, false, "You have greater upgrade already");
                        EnableButtons(false, false, true, false, false);
                    }

                    else if (currTiresUpgrade + 1 == partID)
                    {
                        ConfirmTiresUpgrade(partID);
                    }

                    else
                    {
                        ActivateConfirmationPanel(true, Upgrade.Tires, partID, false, false, "Upgrade Tires to tier " + (partID - 1) + " first");
                        EnableButtons(false, false, true, false, false);
                    }
                }

                else
                {
                    VehicleClass currVeh = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
                    int currFourWDUpgrade = currVeh.fourWDUpgrade;

                    if (currFourWDUpgrade >= partID)
                    {
                        ActivateConfirmationPanel(true, Upgrade.FourWD, partID, false, false, "You have greater upgrade already");
                        EnableButtons(false, false, true, false, false);
                    }

                    else if (currFourWDUpgrade + 1 == partID)
                    {
                        Confirm4WDUpgrade(partID);
                    }

                    else
                    {
                        ActivateConfirmationPanel(true, Upgrade.FourWD, partID, false, false, "Upgrade 4WD to tier " + (partID - 1) + " first");
                        EnableButtons(false, false, true, false, false);
                    }
                }
            }

            else if(sell)
            {
                if(part == Upgrade.Engine)
                {
                    // The sale price is half the vehicle's base part price times the tier, using
                    // integer division. For example, base 150 and tier 3 gives 450 and then 225,
                    // while base 125 and tier 1 gives 125 and then 62.
                    int engineCost = UpgradeCheckScript.instance.initialPartsPrice[DataStorage.current.vehicleSelected - 1];
                    engineCost *= partID;
                    engineCost /= 2;

                    // This recursive call runs the plain step, which sets the prompt text and
                    // rebinds Use, Sell and Back. It has to come before EnableButtons, which then
                    // hides those three and shows only Yes and No.
                    ActivateConfirmationPanel(true, Upgrade.Engine, partID, false, false, "Are you sure you want to sell Engine Tier " + partID + " for " + engineCost + "$ ?") ;
                    EnableButtons(false, false, false, true, true);

                    // Clearing the listeners first stops earlier sell prompts from stacking extra
                    // handlers on the same Yes and No buttons.
                    buttonYes.GetComponent<Button>().onClick.RemoveAllListeners();
                    buttonNo.GetComponent<Button>().onClick.RemoveAllListeners();
                    int tempPartID = partID;

                    buttonYes.GetComponent<Button>().onClick.AddListener(() => ConfirmSellEnginePart(tempPartID, engineCost));
                    // No goes back to the choose step for the same part, with its default prompt
                    // and Use, Sell and Back.
                    buttonNo.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ActivateConfirmationPanel(true, Upgrade.Engine, tempPartID, false, false, "You can either use this part or sell it");
                        EnableButtons(true, true, true, false, false);
                    });
                }

                else if (part == Upgrade.Suspension)
                {
                    int suspensionCost = UpgradeCheckScript.instance.initialPartsPrice[DataStorage.current.vehicleSelected - 1];
                    suspensionCost *= partID;
                    suspensionCost /= 2;

                    ActivateConfirmationPanel(true, Upgrade.Suspension, partID, false, false, "Are you sure you want to sell Suspension Tier " + partID + " for " + suspensionCost + "$ ?");
                    EnableButtons(false, false, false, true, true);

                    buttonYes.GetComponent<Button>().onClick.RemoveAllListeners();
                    buttonNo.GetComponent<Button>().onClick.RemoveAllListeners();
                    int tempPartID = partID;

                    buttonYes.GetComponent<Button>().onClick.AddListener(() => ConfirmSellSuspensionPart(tempPartID, suspensionCost));
                    buttonNo.GetComponent<Button>().onClick.AddListener(() => {
                        ActivateConfirmationPanel(true, Upgrade.Suspension, tempPartID, false, false, "You can either use this part or sell it");
                        EnableButtons(true, true, true, false, false);
                    } );
                }

                else if (part == Upgrade.Tires)
                {
                    int tiresCost = UpgradeCheckScript.instance.initialPartsPrice[DataStorage.current.vehicleSelected - 1];
                    tiresCost *= partID;
                    tiresCost /= 2;

                    ActivateConfirmationPanel(true, Upgrade.Tires, partID, false, false, "Are you sure you want to sell Tires Tier " + partID + " for " + tiresCost + "$ ?");
                    EnableButtons(false, false, false, true, true);

                    buttonYes.GetComponent<Button>().onClick.RemoveAllListeners();
                    buttonNo.GetComponent<Button>().onClick.RemoveAllListeners();
                    int tempPartID = partID;

                    buttonYes.GetComponent<Button>().onClick.AddListener(() => ConfirmSellTiresPart(tempPartID, tiresCost));
                    buttonNo.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ActivateConfirmationPanel(true, Upgrade.Tires, tempPartID, false, false, "You can either use this part or sell it");
                        EnableButtons(true, true, true, false, false);
                    });
                }

                else
                {
                    int fourWDCost = UpgradeCheckScript.instance.initialPartsPrice[DataStorage.current.vehicleSelected - 1];
                    fourWDCost *= partID;
                    fourWDCost /= 2;

                    ActivateConfirmationPanel(true, Upgrade.FourWD, partID, false, false, "Are you sure you want to sell 4WD Tier " + partID + " for " + fourWDCost + "$ ?");
                    EnableButtons(false, false, false, true, true);

                    buttonYes.GetComponent<Button>().onClick.RemoveAllListeners();
                    buttonNo.GetComponent<Button>().onClick.RemoveAllListeners();
                    int tempPartID = partID;

                    buttonYes.GetComponent<Button>().onClick.AddListener(() => ConfirmSell4WDPart(tempPartID, fourWDCost));
                    buttonNo.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ActivateConfirmationPanel(true, Upgrade.FourWD, tempPartID, false, false, "You can either use this part or sell it");
                        EnableButtons(true, true, true, false, false);
                    });
                }
            }

            else
            {
                // Choose step. The three navigation buttons are rebound to this call's part, tier
                // and description. Use re-enters with upgrade=true, Sell with sell=true, and Back
                // with enable=false.
                buttonUse.GetComponent<Button>().onClick.RemoveAllListeners();
                buttonSell.GetComponent<Button>().onClick.RemoveAllListeners();
                buttonBack.GetComponent<Button>().onClick.RemoveAllListeners();

                Upgrade tempPart = part;
                int tempPartID = partID;
                string tempDescription = description;

                // The lambdas capture these locals, so each button carries this call's values
                // until the next rebind.
                buttonUse.GetComponent<Button>().onClick.AddListener(() => ActivateConfirmationPanel(true, tempPart, tempPartID, true, false, tempDescription));
                buttonSell.GetComponent<Button>().onClick.AddListener(() => ActivateConfirmationPanel(true, tempPart, tempPartID, false, true, tempDescription));
                buttonBack.GetComponent<Button>().onClick.AddListener(() => ActivateConfirmationPanel(false, tempPart, tempPartID, false, false, tempDescription));
            }
        }

        else
        {
            // Hides only the panel. The button bindings stay until the next step rebinds them.
            confirmationPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Sets each button's visibility from its argument, in the fixed order use, sell, back, yes,
    /// no. Every step passes all five, so a button's visibility from an earlier step never carries
    /// over.
    /// </summary>
    void EnableButtons(bool btnUse, bool btnSell, bool btnBack, bool btnYes, bool btnNo)
    {
        buttonUse.SetActive(btnUse);
        buttonSell.SetActive(btnSell);
        buttonBack.SetActive(btnBack);
        buttonYes.SetActive(btnYes);
        buttonNo.SetActive(btnNo);
    }

    /// <summary>
    /// Applies a part that the caller has already checked is exactly one tier above the current
    /// one. It raises the tier, adds one base price to the vehicle's engine cost, and removes that
    /// part from the bonus list.
    /// </summary>
    void ConfirmEngineUpgrade(int partID)
    {
        VehicleClass currVeh = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
        // The tier goes up by one and is not set to partID. This only matches the part because the
        // caller requires partID to equal the current tier plus 1.
        currVeh.engineUpgrade++;
        currVeh.engineCost += UpgradeCheckScript.instance.initialPartsPrice[DataStorage.current.vehicleSelected - 1];

        // Finds the bonus entry by vehicleID rather than by index. List.Remove drops only the
        // first matching tier value, so one duplicate stays behind.
        DataStorage.current.listOfBonusParts.Find(part => part.vehicleID == currVeh.vehicleID).engineParts.Remove(partID);

        ActivateConfirmationPanel(false, Upgrade.Engine, 0, false, false, string.Empty);
        // The panel is hidden before the rebuild. The rebuild then passes through the CanClick
        // gate and is skipped if a category click happened in the last 0.5 s.
        OnEngineClicked(true);
        UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
    }

    void ConfirmSuspensionUpgrade(int partID)
    {
        VehicleClass currVeh = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
        currVeh.suspensionUpgrade++;
        currVeh.suspensionCost += UpgradeCheckScript.instance.initialPartsPrice[DataStorage.current.vehicleSelected - 1];

        DataStorage.current.listOfBonusParts.Find(part => part.vehicleID == currVeh.vehicleID).suspensionParts.Remove(partID);

        ActivateConfirmationPanel(false, Upgrade.Suspension, 0, false, false, string.Empty);
        // Unlike the engine path, this refresh plays the swoosh sound, because OnSuspensionClicked
        // has no externalCall flag. The tires and 4WD confirm and sell paths behave the same way.
        OnSuspensionClicked();
        UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
    }

    void ConfirmTiresUpgrade(int partID)
    {
        VehicleClass currVeh = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
        currVeh.tiresUpgrade++;
        currVeh.tiresCost += UpgradeCheckScript.instance.initialPartsPrice[DataStorage.current.vehicleSelected - 1];

        DataStorage.current.listOfBonusParts.Find(part => part.vehicleID == currVeh.vehicleID).tiresParts.Remove(partID);

        ActivateConfirmationPanel(false, Upgrade.Tires, 0, false, false, string.Empty);
        OnTiresClicked();
        UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
    }

    void Confirm4WDUpgrade(int partID)
    {
        VehicleClass currVeh = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
        currVeh.fourWDUpgrade++;
        currVeh.fourWDcost += UpgradeCheckScript.instance.initialPartsPrice[DataStorage.current.vehicleSelected - 1];

        DataStorage.current.listOfBonusParts.Find(part => part.vehicleID == currVeh.vehicleID).fourWDParts.Remove(partID);

        ActivateConfirmationPanel(false, Upgrade.FourWD, 0, false, false, string.Empty);
        On4WDClicked();
        UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
    }

    /// <summary>
    /// Adds the price set at the sell prompt to totalCash and removes one copy of the tier from the
    /// selected vehicle's engine parts. It then refreshes the coin display, closes the panel,
    /// rebuilds the list and rechecks upgrades.
    /// </summary>
    void ConfirmSellEnginePart(int partID, int cost)
    {
        DataStorage.current.totalCash += cost;
        // The bonus entry is matched by vehicleSelected directly, which uses the same ID numbering
        // as the padding in CheckIfPartIsAvailableForAllVehicles.
        DataStorage.current.listOfBonusParts.Find(part => part.vehicleID == DataStorage.current.vehicleSelected).engineParts.Remove(partID);

        // The coin display is updated right after the cash changes, before the panel closes and
        // the list is rebuilt.
        MainMenuScript.instance.UpdateCoins();

        ActivateConfirmationPanel(false, Upgrade.Engine, 0, false, false, string.Empty);
        OnEngineClicked(true);
        UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
    }

    void ConfirmSellSuspensionPart(int partID, int cost)
    {
        DataStorage.current.totalCash += cost;
        DataStorage.current.listOfBonusParts.Find(part => part.vehicleID == DataStorage.current.vehicleSelected).suspensionParts.Remove(partID);

        MainMenuScript.instance.UpdateCoins();

        ActivateConfirmationPanel(false, Upgrade.Suspension, 0, false, false, string.Empty);
        OnSuspensionClicked();
        UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
    }

    void ConfirmSellTiresPart(int partID, int cost)
    {
        DataStorage.current.totalCash += cost;
        DataStorage.current.listOfBonusParts.Find(part => part.vehicleID == DataStorage.current.vehicleSelected).tiresParts.Remove(partID);

        MainMenuScript.instance.UpdateCoins();

        ActivateConfirmationPanel(false, Upgrade.Tires, 0, false, false, string.Empty);
        OnTiresClicked();
        UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
    }

    void ConfirmSell4WDPart(int partID, int cost)
    {
        DataStorage.current.totalCash += cost;
        DataStorage.current.listOfBonusParts.Find(part => part.vehicleID == DataStorage.current.vehicleSelected).fourWDParts.Remove(partID);

        MainMenuScript.instance.UpdateCoins();

        ActivateConfirmationPanel(false, Upgrade.FourWD, 0, false, false, string.Empty);
        On4WDClicked();
        UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
    }
}
