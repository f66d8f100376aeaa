/*
 * Counts a level's time down each frame while running and warns once at 10 seconds left. At zero
 * it reports that time is up and stops itself, and StopTimer reports the seconds driven to
 * achievements.
 */
using UnityEngine;

/// <summary>
/// Level countdown. It starts stopped and runs from StartTimer, which Tap to play calls. The start
/// value comes from the level object tagged "Level".
/// </summary>
public class TimerScript : MonoBehaviour
{
    [Header("Timer")]
    public float timerValue;
    public TMPro.TextMeshProUGUI txtTimer;
    /// <summary>
    /// Left unchanged after Start so StopTimer can work out how much time has passed.
    /// </summary>
    private float startTime;
    private float elapsedTime;
    private bool notificationSent;
    private bool isStopped = true;

    // Use this for initialization
    void Start()
    {
        timerValue = GameObject.FindGameObjectWithTag("Level").GetComponent<LevelVariables>().timerValue;
        startTime = timerValue;
        txtTimer.text = timerValue.ToString("n2");
    }

    // Update is called once per frame
    void Update()
    {
        if (!isStopped)
        {
            timerValue -= Time.deltaTime;
            txtTimer.text = timerValue.ToString("n2");
            // notificationSent limits the warning to one per level, since timerValue stays at or
            // below 10 on every later frame.
            if (timerValue <= 10 && !notificationSent)
            {
                notificationSent = true;
                SoundManager.instance.PlaySound(SoundManager.instance.HurryUpSound);
                if (DataStorage.current.gameMode == "Classic")
                {
                    GameManager.instance.UpdateText("Hurry up!");
                }
                else
                {
                    BonusGameManager.instance.UpdateText("Hurry up!");
                }


            }
            if (timerValue <= 0)
            {
                SoundManager.instance.PlaySound(SoundManager.instance.TimesUpSound);
                if (DataStorage.current.gameMode == "Classic")
                {
                    GameManager.instance.UpdateText("Time is up!");
                }
                else
                {
                    BonusGameManager.instance.UpdateText("Time is up!");
                }
                txtTimer.text = "0:00";
                // This sets isStopped directly, so a later StopTimer call does nothing and reports
                // no driving time.
                isStopped = true;
            }
        }

        
    }

    public void StartTimer()
    {
        isStopped = false;
    }

    public void StopTimer()
    {
        if (!isStopped)
        {
            isStopped = true;
            // Seconds driven are rounded up: started at 60 and stopped at 42.3 gives 17.7,
            // reported as 18.
            elapsedTime = startTime - timerValue;

            AchievementControll.instance.UpdateTimeSpentDrivingAchievement(Mathf.CeilToInt(elapsedTime));
        }
        
    }


}
