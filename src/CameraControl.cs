using UnityEngine;

/// <summary>
/// Camera for the play scene: builds the level, the two background layers and the player car from
/// Resources, wires up the touch controls and follows the car.
/// </summary>
public class CameraControl : MonoBehaviour
{
    // layers to move
    [Header("Background")]
    public GameObject movingLayer; // for parallax effect
    public GameObject movingElements; // birds etc.

    // player's car
    [Header("Player")]
    public Vector3 initialPlayerPosition;
    public Transform target;
    GameObject player, level, layer1, layer2;
    Vector2 winTimers;
    float timerValue;

    // variables	
    [Header("Camera Variables")]
    public float dampTime = 0.3f;
    public Vector3 offset;
    private Vector3 velocity = Vector3.zero;

    /// <summary>
    /// Runs in Awake so the player and timers exist before any Start, including this class's own
    /// Start, which passes the timers on.
    /// </summary>
    void Awake()
    {
        // Any mode other than "Classic" is treated as bonus, and the bonus path loads by
        // bonusWorldSelected.
        if (DataStorage.current.gameMode == "Classic")
        {
            // SET UP LEVEL		
            level = Resources.Load("Levels/Level" + DataStorage.current.levelSelected) as GameObject;
            level = Instantiate(level, level.transform.position, Quaternion.identity);
            winTimers = level.GetComponent<LevelVariables>().winTimers;
            timerValue = level.GetComponent<LevelVariables>().timerValue;

            // SET UP BACKGROUND		
            layer1 = Resources.Load("Backgrounds/Background" + DataStorage.current.worldSelected + "_1") as GameObject;
            layer1 = Instantiate(layer1, layer1.transform.position, layer1.transform.rotation);
            // worldPositionStays false keeps the prefab's local placement under the parallax
            // parent.
            layer1.transform.SetParent(movingLayer.transform, false);

            layer2 = Resources.Load("Backgrounds/Background" + DataStorage.current.worldSelected + "_2") as GameObject;
            layer2 = Instantiate(layer2, layer2.transform.position, layer2.transform.rotation);
            layer2.transform.SetParent(movingLayer.transform, false);

            // SET UP MOVING ELEMENTS		
            movingElements.transform.GetChild(DataStorage.current.worldSelected - 1).gameObject.SetActive(true);
        }
        else
        {
            level = Resources.Load("Bonus/" + "Bonus" + DataStorage.current.bonusWorldSelected) as GameObject;
            level = Instantiate(level, level.transform.position, Quaternion.identity);
            winTimers = level.GetComponent<LevelVariables>().winTimers;

            // SET UP BACKGROUND		
            layer1 = Resources.Load("Backgrounds/Background" + DataStorage.current.bonusWorldSelected + "_1") as GameObject;
            layer1 = Instantiate(layer1, layer1.transform.position, layer1.transform.rotation);
            layer1.transform.SetParent(movingLayer.transform, false);

            layer2 = Resources.Load("Backgrounds/Background" + DataStorage.current.bonusWorldSelected + "_2") as GameObject;
            layer2 = Instantiate(layer2, layer2.transform.position, layer2.transform.rotation);
            layer2.transform.SetParent(movingLayer.transform, false);

            movingElements.transform.GetChild(DataStorage.current.bonusWorldSelected - 1).gameObject.SetActive(true);
        }
        // SET UP PLAYER		
        player = Resources.Load("Prefabs/Vehicle" + DataStorage.current.vehicleSelected) as GameObject;
        player = Instantiate(player, initialPlayerPosition, Quaternion.identity);
        target = player.gameObject.GetComponent<Transform>();

        // CONTROLS
        player.GetComponent<MobileControl>().forwardsBtn = (this.transform.GetChild(0).gameObject.GetComponent<BoxCollider2D>());
        player.GetComponent<MobileControl>().backwardsBtn = (this.transform.GetChild(1).gameObject.GetComponent<BoxCollider2D>());

        // TEST MOTOR TILT	
        player.GetComponent<MobileControl>().tiltForwardsBtn = (this.transform.GetChild(2).gameObject.GetComponent<CircleCollider2D>());
        player.GetComponent<MobileControl>().tiltBackwardsBtn = (this.transform.GetChild(3).gameObject.GetComponent<CircleCollider2D>());

        // SET UP COLORS		
        SetColorAndWheels();
    }

    private void Start()
    {
        // SET TIMERS IF GAMEMODE IS CLASSIC
        if (DataStorage.current.gameMode == "Classic")
        {
            GameManager.instance.SetLocalVariables(winTimers, timerValue);

        }
        else
        {
            BonusGameManager.instance.SetLocalVariables(winTimers);
        }

    }

    /// <summary>
    /// The delta is the offset between the target and the world point at the viewport centre, at
    /// the target's depth; adding it to the position centres the car, and the offset then shifts
    /// the camera from there.
    /// </summary>
    void FixedUpdate() // call at a fixed interval
    {
        if (target) // if target has been set
        {
            // The viewport coordinates for the camera are (0.5, 0.5, distance). This means that the player will always appear in the center of the screen
            Vector3 point = GetComponent<Camera>().WorldToViewportPoint(target.position); // convert to viewport points for the camera

            // set delta to the vector that we want between the y position of the camera and the y position of the gameObject script is attached to
            Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));

            // get the desired position of the camera
            Vector3 destination = transform.position + delta - offset;

            // damp time means the camera lags behind a little	
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime); // set position of camera
        }
    }

    void SetColorAndWheels()
    {
        // Looks the vehicle up by ID, not by index, and throws if no vehicle matches
        // vehicleSelected.
        int tempColor = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected).vehicleColor;
        int tempWheel = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected).wheelsSelected;

        // FIND WHEEL
        Sprite trackWheel = Resources.Load<Sprite>("Wheels/wheel_" + tempWheel);

        // SET UP COLOR FOR CHASSIS
        player.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Vehicles/vehicle_" + DataStorage.current.vehicleSelected + "_" + tempColor);


        // SET UP WHEELS FOR FRONT AND BACK
        player.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = trackWheel;
        // Children 0 and 1 of the vehicle prefab are the two wheels and share one sprite.
        player.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().sprite = trackWheel;
    }
}
