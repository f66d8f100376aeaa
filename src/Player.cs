/*
 * Drives the player vehicle's reactions to the level and detects flips. Each frame it checks the
 * body's z rotation against ordered angle bands and reports each finished flip or back flip to
 * GameManager in "Classic" mode, or to BonusGameManager otherwise. It also sets two parallax
 * layers' scroll speed from the horizontal velocity. Boost triggers multiply the
 * SimpleControlVehicle's maxSpeed and velocity, and a coroutine later eases them back. Water
 * halves maxSpeed until the player leaves it. Controls start disabled and frozen; EnableControls
 * and DisableControls switch between driving and frozen states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class for controlling player behaviour towards boosts and water, and for detecting flips.
/// </summary>
public class Player : MonoBehaviour {

    //singleton 
    public static Player instance;

    // Game effects
    [Header("Game Effects")]
    public ParticleSystem smokeTrail;

    // Layers
    ScrollingLayer layer1;
    /// <summary>
    /// Second parallax layer, found by the "Layer2" tag.
    /// </summary>
    ScrollingLayer layer2;

    //other
    Transform playerTransform;
    /// <summary>
    /// Back flip progress, one flag per quarter turn, each set only after the one before it.
    /// </summary>
    bool rot90, rot180, rot270, rot360;
    float rot;

     /// <summary>
     /// Front flip progress; the bands are visited in reverse angle order.
     /// </summary>
     bool rot90f, rot180f, rot270f, rot360f;
    float rotf;

    /// <summary>
    /// Whether water has already halved maxSpeed, so overlapping water triggers halve it only once.
    /// </summary>
    bool entered = false;

    Vector2 vel;
    float multiply;
    float duration;

    //Game mode
    string gameMode;

    /// <summary>
    /// The objects tagged "Layer1" and "Layer2" must be in the scene, or the GetComponent calls
    /// fail.
    /// </summary>
    private void Start()
    {
        instance = this;
        gameMode = DataStorage.current.gameMode;

        playerTransform = GetComponent<Transform>();
        // The engine sound is started and then disabled at once; EnableEngineSound(true) turns it
        // back on later.
        GetComponent<AudioSource>().Play();

        layer1 = GameObject.FindGameObjectWithTag("Layer1").GetComponent<ScrollingLayer>();
        layer2 = GameObject.FindGameObjectWithTag("Layer2").GetComponent<ScrollingLayer>();

        EnableEngineSound(false);
        DisableControls();
    }

    // Update is called once per frame
    void Update()
    {
        CheckVehicleOrientation();

        // Layer2 scrolls twice as fast as layer1: at a velocity.x of 20 they get 0.2 and 0.1.
        layer1.SetSpeed(transform.GetComponent<Rigidbody2D>().velocity.x / 200);
        layer2.SetSpeed(transform.GetComponent<Rigidbody2D>().velocity.x / 100);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Boost")
        {
            // The velocity before the boost is kept so Decelerate knows the speed to return to.
            vel = GetComponent<Rigidbody2D>().velocity;
            multiply = collision.gameObject.GetComponent<BoostVehicle>().maxSpeedMultiply;
            duration = collision.gameObject.GetComponent<BoostVehicle>().duration;
            GetComponent<SimpleControlVehicle>().maxSpeed *= multiply;
            GetComponent<SimpleControlVehicle>().ExternalSpeedChange(true);
            // Only horizontal speed is scaled: at x = 10 and multiply = 2 the car jumps to 20
            // while y stays.
            GetComponent<Rigidbody2D>().velocity = new Vector2(vel.x * multiply, vel.y);
            // Each boost starts its own coroutine, and each later divides maxSpeed by its own
            // multiply, so overlapping boosts undo one another in turn.
            StartCoroutine(Decelerate(duration, vel, multiply));

        }
        else if (collision.gameObject.tag == "water")
        {
            if (!entered)
            {
                entered = true;
                // Halved once per entry: a maxSpeed of 10 becomes 5, and leaving the water
                // restores 10.
                GetComponent<SimpleControlVehicle>().maxSpeed /= 2;
            }
        }
    }

    /// <summary>
    /// After duration seconds, x drops by 0.3 per frame until it is no longer above vel.x, and y is
    /// set to 0 each step. From 20 to 10 that takes 34 frames. The maxSpeed change is undone only
    /// after the loop.
    /// </summary>
    IEnumerator Decelerate(float duration, Vector2 vel, float multiply)
    {
        yield return new WaitForSeconds(duration);
        Vector2 currentVelocity = this.GetComponent<Rigidbody2D>().velocity;

        while (currentVelocity.x > vel.x)
        {
            currentVelocity = new Vector2(currentVelocity.x - 0.3f, 0f);
            this.GetComponent<Rigidbody2D>().velocity = currentVelocity;
            yield return new WaitForEndOfFrame();
        }

        this.GetComponent<SimpleControlVehicle>().maxSpeed /= multiply;
        this.GetComponent<SimpleControlVehicle>().ExternalSpeedChange(true);

    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        // Only leaving water gives the halved speed back.
        if (entered && collider.gameObject.tag == "water")
        {
            entered = false;
            GetComponent<SimpleControlVehicle>().maxSpeed *= 2;
        }
    }

    /// <summary>
    /// Turning off always works; turning on happens only when the sound setting is on, otherwise
    /// the AudioSource keeps its state.
    /// </summary>
    public void EnableEngineSound(bool isEnabled)
    {
        if (!isEnabled)
        {
            GetComponent<AudioSource>().enabled = false;
        }
        else if (isEnabled && DataStorage.current.isSoundOn)
        {
            GetComponent<AudioSource>().enabled = true;
        }

    }

    public void DisableControls()
    {
        // The body is frozen fully and zeroed, while children 0 and 1 can still move but can't
        // rotate.
        smokeTrail.Stop();
        GetComponent<SimpleControlVehicle>().enabled = false;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        transform.GetChild(1).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
    }
    public void DisableRotation()
    {
        // Only vertical velocity is cleared; horizontal speed is kept.
        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
    }

    /// <summary>
    /// Undoes DisableControls by releasing every constraint and restarting the smoke trail.
    /// </summary>
    public void EnableControls()
    {
        smokeTrail.Play();
        GetComponent<SimpleControlVehicle>().enabled = true;
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        transform.GetChild(1).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
    }

    void CheckVehicleOrientation()
    {
        // The back flip check runs first, so on a frame where both complete, the back flip is
        // counted first.
        CheckForBackFlipPerformed();
        CheckForFlipPerformed();
    }

    void CheckForFlipPerformed()
    {
        //check if player made a frontflip
        rotf = playerTransform.eulerAngles.z;

        // eulerAngles.z lies in 0 to 360, so a front flip is seen as the angle falling through
        // 270, 180, 90 and then 1 to 40.
        if (rotf >= 270 && rotf < 280 && !rot270f)
        {
            rot270f = true;
        }

        if (rotf >= 180 && rotf < 190 && rot270f && !rot180f)
        {
            rot180f = true;
        }

        if (rotf >= 90 && rotf < 100 && rot180f && !rot90f)
        {
            rot90f = true;
        }

        // The last band starts above 1, so exactly 0 doesn't complete the flip.
        if (rotf > 1f && rotf < 40 && rot90f && !rot360f)
        {
            rot360f = true;
        }

        // Flags are cleared after counting so the next flip starts from the first band. Partial
        // progress is kept until a full sequence finishes, and a finished flip also clears the
        // back flip's partial progress.
        if (rot360f)
        {
            rot90f = false;
            rot180f = false;
            rot270f = false;
            rot360f = false;
            rot90 = false;
            rot180 = false;
            rot270 = false;

            if (gameMode == "Classic") // if game is in Classic mode
            {
                GameManager.instance.FlipsPerformed();
            }
            else
            {
                BonusGameManager.instance.FlipsPerformed();
            }
        }
    }

    void CheckForBackFlipPerformed()
    {
        //check if player made a backflip
        rot = playerTransform.eulerAngles.z;

        // A back flip is the angle rising through 90, 180, 270 and then 320 to 359.
        if (rot >= 90 && rot < 100 && !rot90)
        {
            rot90 = true;
        }

        if (rot >= 180 && rot < 190 && rot90 && !rot180)
        {
            rot180 = true;
        }

        if (rot >= 270 && rot < 280 && rot180 && !rot270)
        {
            rot270 = true;
        }

        if (rot > 320 && rot < 359 && rot270 && !rot360)
        {
            rot360 = true;
        }

        // A finished back flip also clears the flip's partial progress.
        if (rot360)
        {
            rot90 = false;
            rot180 = false;
            rot270 = false;
            rot360 = false;
            rot90f = false;
            rot180f = false;
            rot270f = false;

            if (gameMode == "Classic") // if game is in Classic mode
            {
                GameManager.instance.BackFlipsPerformed();
            }
            else
            {
                BonusGameManager.instance.BackFlipsPerformed();
            }
        }
    }
}
