/*
 * Keeps one object that holds sprites and text for the rest of the game to read. The sprites for
 * progress bar icons and the pressed and released states of the gas, brake, up and down buttons
 * are set in the Inspector and read through the static instance. Scene names, the loading hints
 * and the reminder lines are static, so they can be read without any instance. The first copy to
 * run Start becomes the instance and stays across scene loads; any later copy destroys its own
 * object.
 */
using UnityEngine;

/// <summary>
/// Class that holds references for images of some of the main game objects. Singleton.
/// </summary>
public class ReferencesScript : MonoBehaviour
{
    //singleton
    public static ReferencesScript instance;

    /// <summary>
    /// The order of these arrays is set in the Inspector; no code here reads them.
    /// </summary>
    [Header("Progress Bar Icons")]
    public Sprite[] progressBarIcon;
    public Sprite[] partsIcon;

    // Buttons images
    public Sprite gasReleased;
    /// <summary>
    /// Pressed and released sprites are kept in pairs so a button can change its look when touched.
    /// </summary>
    public Sprite gasPressed;
    public Sprite brakeReleased;
    public Sprite brakePressed;
    public Sprite upReleased;
    public Sprite upPressed;
    public Sprite downReleased;
    public Sprite downPressed;

    /// <summary>
    /// Scene names that must match scenes in the build settings for loading by name to work.
    /// </summary>
    public static string MAIN_SCENE = "Main_Menu";
    public static string GAME_SCENE = "Game_Scene";
    public static string BONUS_SCENE = "Bonus_Scene";


    /// <summary>
    /// Name of the scene shown while another scene loads.
    /// </summary>
    public static string LOADING_SCENE = "Loading_Scene";

    /// <summary>
    /// Fifteen loading hints, read from outside the class; any index from 0 to 14 is valid.
    /// </summary>
    public static string[] hintsList = {"Try to collect more money in the first levels. That will help you buy better and stronger equipment, speed up your vehicle, and get better score. Play on and on to win new interesting worlds!",
                                        "The more you play, the more you get!",
                                        "Earn money to upgrade suspension!",
                                        "Earn money and buy new engine!",
                                        "Upgrade vehicle to earn more money!",
                                        "Upgrade vehicle to speed it up!",
                                        "Upgrade vehicle to get 3 stars!",
                                        "Upgrade vehicle to earn more gold!",
                                        "Upgrade vehicle to finish level faster!",
                                        "Upgrade vehicle to buy new wheels!",
                                        "Upgrade vehicle to make quick progress!",
                                        "Check achievements and claim your reward!",
                                        "Collect gold to buy fuel and unlock new vehicles!",
                                        "Try out different colors!",
                                        "Try different wheels!"};

    /// <summary>
    /// Three reminder lines, read from outside the class.
    /// </summary>
    public static string[] reminderText = {
                                          "What happened? Take your favourite monster truck and start your mission!",
                                          "Don't forget to upgrade your vehicle!",
                                          "Why have you stopped? Come on! Drive!"
                                          };

    /// <summary>
    /// The instance is set in Start, not Awake, so it is null until this object's Start has run.
    /// </summary>
    private void Start()
    {

        // If there is no instance of reference script create it, else destroy this game object
        if (instance == null)
        {
            instance = this;
            // Passing the component keeps its whole GameObject alive through scene changes.
            DontDestroyOnLoad(this);
        }
        else
        {
            // A second copy, such as the one in the menu scene when it loads again, removes itself
            // so only one instance remains.
            DestroyImmediate(gameObject);
        }
    }
}
