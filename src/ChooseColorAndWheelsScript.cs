using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Customisation screen where the player picks a colour and a wheel for the selected vehicle;
/// choices are saved straight away.
/// </summary>
public class ChooseColorAndWheelsScript : MonoBehaviour
{
    public static ChooseColorAndWheelsScript instance;

    [Header("Wheel Panel")]
    public GameObject backWheel, frontWheel, vehicleOnWheelSelect;
    public GameObject scroller;

    [Header("Color Panel")]
    public GameObject backWheelColorPanel, frontWheelColorPanel, vehicleOnColorPanel;
    public GameObject[] colorButtons;
    public Sprite[] unlockedColor;
    public Sprite[] lockedColor;

    [Header("Prefabs")]
    public GameObject canvasWheelPrefab;

    // temp values
    int vehicleSelected, worldSelected, colorSelected;
    GameObject customizePrefab;

    // list to add buttons into
    List<GameObject> buttons = new List<GameObject>();

    void Start()
    {
        instance = this;
    }

    // Call to change wheels and save
    public void SelectWheel(int wheel)
    {
        if (DataStorage.current.listOfWheels[wheel - 1].isLocked == false)
        {
            Sprite temp = Resources.Load<Sprite>("Wheels/wheel_" + wheel);
            backWheel.GetComponent<Image>().sprite = temp;
            frontWheel.GetComponent<Image>().sprite = temp;
            backWheelColorPanel.GetComponent<Image>().sprite = temp;
            frontWheelColorPanel.GetComponent<Image>().sprite = temp;
            DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected).wheelsSelected = wheel;
            SaveLoadScript.Save();
        }
        else
        {
            MainMenuScript.instance.SetUnlockItem(false, false, true);
            MainMenuScript.instance.OnLockedWheelButtonClicked(wheel);
        }
    }

    // Call to check off wheel position based on vehicle selected
    public void InstantiatePrefab()
    {
        Vector2 anchorMinBack = new Vector2();
        Vector2 anchorMaxBack = new Vector2();
        Vector2 anchorMinFront = new Vector2();
        Vector2 anchorMaxFront = new Vector2();

        anchorMinBack.x = customizePrefab.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchorMin.x;
        anchorMinBack.y = customizePrefab.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchorMin.y;

        anchorMaxBack.x = customizePrefab.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchorMax.x;
        anchorMaxBack.y = customizePrefab.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchorMax.y;

        anchorMinFront.x = customizePrefab.transform.GetChild(1).gameObject.GetComponent<RectTransform>().anchorMin.x;
        anchorMinFront.y = customizePrefab.transform.GetChild(1).gameObject.GetComponent<RectTransform>().anchorMin.y;

        anchorMaxFront.x = customizePrefab.transform.GetChild(1).gameObject.GetComponent<RectTransform>().anchorMax.x;
        anchorMaxFront.y = customizePrefab.transform.GetChild(1).gameObject.GetComponent<RectTransform>().anchorMax.y;

        // Vehicle Select Panel
        backWheel.GetComponent<RectTransform>().anchorMin = anchorMinBack;
        backWheel.GetComponent<RectTransform>().anchorMax = anchorMaxBack;
        backWheelColorPanel.GetComponent<RectTransform>().anchorMin = anchorMinBack;
        backWheelColorPanel.GetComponent<RectTransform>().anchorMax = anchorMaxBack;

        frontWheel.GetComponent<RectTransform>().anchorMin = anchorMinFront;
        frontWheel.GetComponent<RectTransform>().anchorMax = anchorMaxFront;
        frontWheelColorPanel.GetComponent<RectTransform>().anchorMin = anchorMinFront;
        frontWheelColorPanel.GetComponent<RectTransform>().anchorMax = anchorMaxFront;

        SelectWheel(DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected).wheelsSelected);
    }

    // Update the vehicle, vehicle color and wheelsSelected choice once vehicle is selected
    public void UpdateWheels()
    {
        vehicleSelected = DataStorage.current.vehicleSelected;
        colorSelected = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == vehicleSelected).vehicleColor;

        // SET UP GAMEOBJECT TO INSTANTIATE
        customizePrefab = Resources.Load("Customization/Vehicle" + vehicleSelected + "Customize") as GameObject;

        // SET UP VEHICLE ON ARROW AND SET PROPER POSITION FOR INDICATORS
        vehicleOnWheelSelect.GetComponent<Image>().sprite = Resources.Load<Sprite>("Vehicles/vehicle_" + vehicleSelected + "_" + colorSelected);
        InstantiatePrefab();

        // SET UP CANVAS WHEELS ON THE SCROLLER
        SetWheelsPerVehicle();
    }

    // Instantiate all the buttons with wheels for the vehicle 
    public void SetWheelsPerVehicle()
    {
        // local variables		
        int wheelsAvailable = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected).wheelsNumber;
        worldSelected = DataStorage.current.worldSelected;

        // clear list and destroy previous children
        buttons.Clear();

        // Destroy is deferred, so iterating by index removes every old button.
        for (int i = 0; i < scroller.transform.childCount; ++i)
        {
            Destroy(scroller.transform.GetChild(i).gameObject);
        }

        // create buttons
        for (int i = 0; i < wheelsAvailable; ++i)
        {
            GameObject temp = Instantiate(canvasWheelPrefab, scroller.transform);
            // Each world owns a block of 40 wheel numbers, for example i = 0 in world 2 gives
            // wheel 41.
            int wheelNo = i + 1 + (worldSelected - 1) * 40;
            buttons.Add(temp); // add buttons to the list

            // wheelNo is declared inside the loop, so each listener keeps its own number.
            temp.GetComponent<Button>().onClick.AddListener(() => SelectWheel(wheelNo));
        }

        // load wheel image and assign it to the button
        for (int i = 0; i < buttons.Count; ++i)
        {
            Sprite temp = Resources.Load<Sprite>("Wheels/wheel_" + (1 + i + (worldSelected - 1) * 40));
            buttons[i].gameObject.GetComponent<Image>().sprite = temp;

            int wheelNo = 1 + i + (worldSelected - 1) * 40;
            if (DataStorage.current.listOfWheels[wheelNo - 1].isLocked == false)
            {
                // Child 0 of a wheel button is the lock overlay.
                buttons[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                buttons[i].gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    // Set the vehicle color once color is clicked
    public void SetColor(int color)
    {
        if (DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected).lockedColors[color - 1] == false)
        {
            Sprite temp = Resources.Load<Sprite>("Vehicles/vehicle_" + DataStorage.current.vehicleSelected + "_" + color); // load new picture based on vehicle and color
            vehicleOnColorPanel.GetComponent<Image>().sprite = temp; // assign the sprite to vehicle
            vehicleOnWheelSelect.GetComponent<Image>().sprite = temp;
            DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected).vehicleColor = color; // set the new vehicle color for selected vehicle
            SaveLoadScript.Save();
        }
        else
        {
            MainMenuScript.instance.SetUnlockItem(false, true, false);
            MainMenuScript.instance.OnLockedColorButtonClicked(color);
        }
    }

    /// <summary>
    /// Order matters: UpdateWheels sets the previews first, and SetColor then overwrites the
    /// vehicle image with the saved colour.
    /// </summary>
    public void UpdateColor()
    {
        UpdateWheels();
        UpdateLockedColorsPerVehicle(DataStorage.current.vehicleSelected); // Update lock states of color buttons based on selected vehicle		
        SetColor(DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected).vehicleColor); // Apply vehicle selected's previous selected color
    }

    // Update the lock color if purchase is confirmed
    void UpdateLockedColorsPerVehicle(int vehicle) // set the color in the color panel to lock/unlocked mode	
    {
        // set up the color buttons
        for (int i = 2; i <= 6; ++i)
        {
            if (DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == vehicle).lockedColors[i - 1] == true)
            {
                colorButtons[i - 2].GetComponent<Image>().sprite = lockedColor[i - 2];
            }
            else
            {
                colorButtons[i - 2].GetComponent<Image>().sprite = unlockedColor[i - 2];
            }
        }
    }
}
