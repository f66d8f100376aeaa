/*
 * Drives a 2D vehicle body from horizontal and vertical input. Horizontal input changes the x
 * velocity directly while a wheel touches ground, and vertical input applies torque to tip the
 * body. Input comes through the set methods, or from the keyboard axes when isMobile is false.
 * Update refreshes input, engine pitch and the grounded flag. FixedUpdate then applies speed and
 * rotation using that flag and tracks air time to report jumps. The base stats set in the
 * inspector are raised once in Awake from the selected vehicle's upgrade levels.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(AudioSource))]
public class SimpleControlVehicle : MonoBehaviour
{
    [Header("Vehicle characteristics")]
    public float maxSpeed;
    public bool wheelie = true;
    public float acceleration;
    public float breakForce;
    public bool reverse;
    public float reverseMaxSpeed;
    public float frontForce;
    public float backForce;

    public LayerMask whatIsGround;
    public GameObject[] wheels = new GameObject[2];
    public PhysicsMaterial2D groundMat;

    private AudioSource thisSource;
    private Rigidbody2D rigidBody;
    private float pitchModifier;
    private float minPitch;
    private float maxPitch;
    private float horizontal;
    private float vertical;
    private float airTime;
    private bool grounded;
    /// <summary>
    /// Set true in Awake, which turns off keyboard reading in Update.
    /// </summary>
    private bool isMobile;
    private bool isSpeedChangedExternal;
    private bool wasAirborne;

    // Use this for initialization
    private void Awake()
    {
        isMobile = true;
        rigidBody = gameObject.GetComponent<Rigidbody2D>();
        thisSource = GetComponent<AudioSource>();
        // Runs in Awake, so the raised stats are in place before the first physics step.
        UpdateVehicleCharacteristics();
    }

    void Start()
    {
        if (thisSource.enabled)
        {
            thisSource.Play();
        }

        minPitch = 0.0f;
        maxPitch = 3.0f;
    }

    // Update is called once per frame
    void Update ()
    {
        if (!isMobile)
        {
            horizontal = Input.GetAxis("Horizontal");
            vertical = Input.GetAxis("Vertical");
        }

        if (thisSource.enabled)
        {
            UpdateEngineSound();
        }

        IsGrounded();
    }

    private void FixedUpdate()
    {
        AccelerateVehicle();
        RotateVehicle();

        // Time in the air adds up over physics steps. On the first grounded step after any
        // airborne step, a jump longer than 0.3 s is reported to the current mode's manager once.
        // Then the flag and the air time are cleared.
        if (!grounded)
        {
            airTime += Time.deltaTime;
            wasAirborne = true;
        }
        else
        {
            if(wasAirborne && grounded)
            {
                if (airTime > 0.3f)
                {
                    if (DataStorage.current.gameMode == "Classic")
                    {
                        GameManager.instance.AirTimePerformed();
                    }
                    else
                    {
                        BonusGameManager.instance.AirTimePerformed();
                    }
                }

                wasAirborne = false;
                airTime = 0;
            }
        }
    }

    private void UpdateVehicleCharacteristics()
    {
        // The selected vehicle ID must exist in listOfVehicles: Find returns null when nothing
        // matches, and the reads below would then throw.
        VehicleClass veh = DataStorage.current.listOfVehicles.Find(v => v.vehicleID == DataStorage.current.vehicleSelected);
        int suspensionLevel = veh.suspensionUpgrade;
        int engineLevel = veh.engineUpgrade;
        int tiresLevel = veh.tiresUpgrade;
        int fourWDLevel = veh.fourWDUpgrade;
        int totalLevel = (suspensionLevel + engineLevel + tiresLevel + fourWDLevel);
        // Bonuses scale with the sum of the four upgrade levels and add to the inspector values. A
        // total of 8 adds 0.4 to both top speeds, 0.008 to acceleration and brake force, and 2 to
        // both torques.
        maxSpeed += totalLevel * 0.05f;
        reverseMaxSpeed += totalLevel * 0.05f;
        acceleration += totalLevel * 0.001f;
        breakForce += totalLevel * 0.001f;
        frontForce += totalLevel * 0.25f;
        backForce += totalLevel * 0.25f;
    }

    public void UpdateEngineSound()
    {
        pitchModifier = maxPitch - minPitch;
        if (!isSpeedChangedExternal)
        {
            // Pitch is linear in forward speed over the 0 to 3 range set in Start, so half of
            // maxSpeed gives 1.5. While an external speed change is flagged, pitch is not touched.
            GetComponent<AudioSource>().pitch = minPitch + GetComponent<Rigidbody2D>().velocity.x / maxSpeed * pitchModifier;
        }
    }

    public void IsGrounded()
    {
        // grounded becomes true as soon as any wheel's circle, scaled by that wheel's x scale,
        // overlaps a whatIsGround collider. It becomes false only after every wheel misses, and
        // with no wheels it keeps its last value.
        for (int i = 0; i < wheels.Length; i++)
        {
            if (Physics2D.OverlapCircle(wheels[i].transform.position, wheels[i].GetComponent<CircleCollider2D>().radius * wheels[i].transform.localScale.x, whatIsGround))
            {
                grounded = true;
                break;
            }
            grounded = false;
        }
    }

    public void AccelerateVehicle()
    {
        // Every branch requires grounded, so in the air the x velocity is left to physics.
        if (horizontal > 0 && grounded)
        {
            // Speed is added per physics step, not scaled by time, and clamped at maxSpeed.
            rigidBody.velocity = new Vector2(rigidBody.velocity.x + acceleration, rigidBody.velocity.y);
            if (rigidBody.velocity.x >= maxSpeed)
            {
                rigidBody.velocity = new Vector2(maxSpeed, rigidBody.velocity.y);
            }

        }
        else if (horizontal < 0 && grounded)
        {
            // Pressing back while moving forward faster than one acceleration step brakes. Below
            // that, and only if reverse is allowed, the vehicle speeds up backward to at most
            // reverseMaxSpeed.
            if (rigidBody.velocity.x > acceleration)
            {
                rigidBody.velocity = new Vector2(rigidBody.velocity.x - breakForce, rigidBody.velocity.y);
            }
            else if (reverse)
            {
                rigidBody.velocity = new Vector2(rigidBody.velocity.x - acceleration, rigidBody.velocity.y);
                if (rigidBody.velocity.x <= reverseMaxSpeed * -1)
                {
                    rigidBody.velocity = new Vector2(-reverseMaxSpeed, rigidBody.velocity.y);
                }
            }
        }
        else if(rigidBody.velocity.x > 0 && grounded)
        {
            // With no input, forward motion slows by acceleration each step and stops at 0 rather
            // than turning into reverse.
            rigidBody.velocity = new Vector2(rigidBody.velocity.x - acceleration, rigidBody.velocity.y);
            if(rigidBody.velocity.x < 0)
            {
                rigidBody.velocity = new Vector2(0, rigidBody.velocity.y);
            }
        }
    }

    public void RotateVehicle()
    {
        if (vertical > 0)
        {
            // Both tilts require forward motion: above a tenth of acceleration for the forward
            // tilt and above one full acceleration for the backward tilt. On the ground they are
            // allowed only when wheelie is set. Torque is added only while the spin in that
            // direction stays under twice the force.
            if(rigidBody.velocity.x > acceleration*0.1)
            {
                if (!grounded || wheelie)
                {
                    if (rigidBody.angularVelocity > -frontForce * 2)
                    {
                        rigidBody.AddTorque(-frontForce);
                    }
                }
            }
            
            
        }
        else if (vertical < 0)
        {
            if (rigidBody.velocity.x > acceleration *1)
            {
                if (!grounded || wheelie)
                {
                    if (rigidBody.angularVelocity < backForce * 2)
                    {
                        rigidBody.AddTorque(backForce);
                    }
                }
            }
                

        }
    }

    /// <summary>
    /// Integer setters that stand in for the keyboard axes; AccelerateVehicle and RotateVehicle
    /// only test their sign.
    /// </summary>
    public void setHorizontalAxis(int horizontal)
    {
        this.horizontal = horizontal;
    }

    public void setVerticalAxis(int vertical)
    {
        this.vertical = vertical;
    }

    /// <summary>
    /// While true, UpdateEngineSound leaves the pitch alone.
    /// </summary>
    public void ExternalSpeedChange(bool cond)
    {
        isSpeedChangedExternal = cond;
    }
}
