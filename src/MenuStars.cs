/*
 * Sets up one level button in a level-select menu from the saved level data. EnableUnlockedLevels
 * looks up the entry in DataStorage.current.listOfLevels whose levelID equals levelNumber. It
 * lights as many star children as that level's starsCount. It then either locks the button or
 * unlocks it and shows the stars.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class for visualizing gathered stars score for the current level - if locked show information- if unlocked show score.
/// </summary>
public class MenuStars : MonoBehaviour
{
    [Header("Level Variables")]
    public int levelNumber;
    public Sprite Unlocked;
    public Sprite Locked;
    public GameObject littleLock;
    GameObject Star1;
    GameObject Star2;
    GameObject Star3;


    public void EnableUnlockedLevels()
    {
        // The first three children of this object must be the star slots, in order.
        Star1 = gameObject.transform.GetChild(0).gameObject;
        Star2 = gameObject.transform.GetChild(1).gameObject;
        Star3 = gameObject.transform.GetChild(2).gameObject;

        // All stars are switched off first, so a button reused for another level never keeps
        // lights from its previous state.
        EnableStar(Star1, 0);
        EnableStar(Star2, 0);
        EnableStar(Star3, 0);

        LevelClass theLevel = DataStorage.current.listOfLevels.Find(lvl => lvl.levelID == levelNumber);

        // Stars fill from the left: a count of 2 lights Star1 and Star2 and leaves Star3 dark.
        switch (theLevel.starsCount)
        {
            case 0:
                EnableStar(Star1, 0);
                EnableStar(Star2, 0);
                EnableStar(Star3, 0);
                break;
            case 1:
                EnableStar(Star1, 1);
                break;
            case 2:
                EnableStar(Star1, 2);
                EnableStar(Star2, 2);
                break;
            case 3:
                EnableStar(Star1, 3);
                EnableStar(Star2, 3);
                EnableStar(Star3, 3);
                break;
        }

        // A locked level hides every star and turns off the Button component, so the level can't
        // be chosen.
        if (theLevel.locked)
        {
            gameObject.GetComponent<Image>().sprite = Locked;
            gameObject.GetComponent<Button>().enabled = false;
            littleLock.SetActive(true);

            Star1.gameObject.SetActive(false);
            Star2.gameObject.SetActive(false);
            Star3.gameObject.SetActive(false);
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = Unlocked;

            littleLock.SetActive(false);
            Star1.gameObject.SetActive(true);
            Star2.gameObject.SetActive(true);
            Star3.gameObject.SetActive(true);

            gameObject.GetComponent<Button>().enabled = true;
        }

    }

    /// <summary>
    /// Each star slot's first child is its lit image; any positive starsNo shows it and zero hides
    /// it.
    /// </summary>
    void EnableStar(GameObject par, int starsNo)
    {
        if (starsNo > 0)
        {
            par.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            par.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
