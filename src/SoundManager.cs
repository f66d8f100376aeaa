/*
 * Keeps one persistent audio controller across scenes. Background music plays on this object's
 * AudioSource, and one-shot effects play on the AudioSource of the object tagged "Manager". The
 * sound and music on/off states live in DataStorage.current: UpdateAudio applies them to the two
 * sources and UpdateButtons applies them to the tagged toggle buttons. Each toggle handler flips a
 * source, stores the new state, then calls both. UpdateAudio must run before PlaySound or either
 * toggle, since it is what assigns soundEnabler and musicEnabler. When the app loses focus it
 * saves and schedules local notifications for pending timers, and on regaining focus it cancels
 * them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first instance; later copies destroy themselves in Start.
    /// </summary>
    public static SoundManager instance;
    
    [Header("One Shot")]
    public AudioClip ClickSound;
    public AudioClip LevelWin;
    public AudioClip CoinLoop;
    public AudioClip CoinPickUp;
    public AudioClip RewardVehicle;
    public AudioClip RewardChest;
    public AudioClip SwooshSound;
    public AudioClip SplashSound;

    [Header("Animation Sounds")]
    public AudioClip TreeFallSound;
    public AudioClip WhaleSound;
    public AudioClip BoatSound;
    public AudioClip CraneSound;
    public AudioClip TentSound;
    public AudioClip BoxSound;
    public AudioClip LifterSound;
    public AudioClip TrainSound;
    public AudioClip PlaneSound;
    public AudioClip AchievementSound;
    public AudioClip HurryUpSound;
    public AudioClip TimesUpSound;
    public AudioClip NotificationSound;

    [Header("Background")]
    public AudioClip HomeBg;
    public AudioClip[] GameBg;

    [Header("Button Sprites")]
    public Sprite soundOn;
    public Sprite soundOff;
    public Sprite musicOn;
    public Sprite musicOff;

    GameObject soundButton;
    GameObject musicButton;
    AudioSource soundEnabler;
    AudioSource musicEnabler;

    void Start()
    {
        if (SoundManager.instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // DestroyImmediate does not end Start, so the load below also runs for the discarded
            // copy.
            DestroyImmediate(gameObject);
        }

        SaveLoadScript.Load();
    }

    public void UpdateAudio()
    {
        musicEnabler = GetComponent<AudioSource>();
        // Looked up again on every call, so after a scene load the new scene's Manager object is
        // used.
        soundEnabler = GameObject.FindGameObjectWithTag("Manager").gameObject.GetComponent<AudioSource>();
        if (DataStorage.current.isMusicOn)
        {
            musicEnabler.enabled = true;
        }
        else
        {
            musicEnabler.enabled = false;
        }

        if (DataStorage.current.isSoundOn)
        {
            soundEnabler.enabled = true;
        }
        else
        {
            soundEnabler.enabled = false;
        }
    }

    public void UpdateButtons()
    {
        soundButton = GameObject.FindGameObjectWithTag("Sound").gameObject;
        musicButton = GameObject.FindGameObjectWithTag("Music").gameObject;
        if (DataStorage.current.isMusicOn)
        {
            musicButton.GetComponent<Image>().sprite = musicOn;
        }
        else
        {
            musicButton.GetComponent<Image>().sprite = musicOff;
        }

        if (DataStorage.current.isSoundOn)
        {
            soundButton.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            soundButton.GetComponent<Image>().sprite = soundOff;
        }
    }

    public void OnSoundButtonClicked()
    {
        soundEnabler.enabled = !soundEnabler.enabled;
        // Player.instance is not used in the scene with build index 1.
        if(SceneManager.GetActiveScene().buildIndex != 1)
        {
            Player.instance.EnableEngineSound(soundEnabler.enabled);
        }

        if (soundEnabler.enabled)
        {
            DataStorage.current.isSoundOn = true;
        }
        else
        {
            DataStorage.current.isSoundOn = false;
        }

        // UpdateAudio reads the stored flag back and sets the source again, so the state written
        // just above is what takes effect.
        UpdateAudio();
        UpdateButtons();
    }

    public void OnMusicButtonClicked()
    {
        musicEnabler.enabled = !musicEnabler.enabled;
        if (musicEnabler.enabled)
        {
            DataStorage.current.isMusicOn = true;
        }
        else
        {
            DataStorage.current.isMusicOn = false;
        }

        UpdateAudio();
        UpdateButtons();
    }

    public void PlaySound(AudioClip newClip)
    {
        if (soundEnabler.enabled)
        {
            soundEnabler.PlayOneShot(newClip);
        }
    }

    public void PlayMusic(AudioClip newClip)
    {
        if (musicEnabler.enabled)
        {
            // The clip is swapped only when it differs, but Play runs either way, even for the
            // clip already set.
            if (newClip != musicEnabler.clip)
            {
                musicEnabler.clip = newClip;
            }
            
            musicEnabler.Play();
        }
    }

    public void PauseMusic()
    {
        // Pauses even when music is off; PlayMusic does nothing while the source is disabled.
        musicEnabler.Pause();
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            // All four cancels share one try, so an exception in one skips the ones after it and
            // is only logged.
            try
            {
                LocalNotification.instance.CancelNotifications(DataStorage.current.vehicleNotificationID);
                LocalNotification.instance.CancelNotifications(DataStorage.current.dailyNotificationID);
                LocalNotification.instance.CancelNotifications(DataStorage.current.timedNotificationID);
                LocalNotification.instance.CancelNotifications(DataStorage.current.refuelNotificationID);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }
        else
        {
            // Saving comes before scheduling, and scheduling errors are caught and logged, so they
            // do not affect the save.
            SaveLoadScript.Save();
            // Only a timer still in the future gets a notification; the CompareTo result below
            // decides that.
            if (DataStorage.current.nextVehicleTimer != DateTime.Now)
            {
                DateTime time1 = DataStorage.current.nextVehicleTimer;
                DateTime time2 = DateTime.Now;
                int result = time1.CompareTo(time2);
                if (result > 0)
                {
                    TimeSpan diff = time1.Subtract(time2);
                    // The delay is given in minutes, rounded up by one, so a 25 h 10 min wait
                    // gives 25*60+10+1 = 1511.
                    int delayInMinutes = (int)diff.TotalHours * 60 + diff.Minutes + 1;
                    try
                    {
                        LocalNotification.instance.SetNotification(DataStorage.current.vehicleNotificationID, Application.productName, "New Vehicle Available!", delayInMinutes);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex.Message);
                    }
                }
            }

            if (DataStorage.current.nextDailyRewardTimer != DateTime.Now)
            {
                DateTime time1 = DataStorage.current.nextDailyRewardTimer;
                DateTime time2 = DateTime.Now;
                int result = time1.CompareTo(time2);
                if (result > 0)
                {
                    TimeSpan diff = time1.Subtract(time2);
                    int delayInMinutes = (int)diff.TotalHours * 60 + diff.Minutes + 1;
                    try
                    {
                        LocalNotification.instance.SetNotification(DataStorage.current.dailyNotificationID, Application.productName, "Daily reward ready to pick up!", delayInMinutes);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex.Message);
                    }
                }
            }

            if (DataStorage.current.nextTimeRewardTimer != DateTime.Now)
            {
                DateTime time1 = DataStorage.current.nextTimeRewardTimer;
                DateTime time2 = DateTime.Now;
                int result = time1.CompareTo(time2);
                if (result > 0)
                {
                    TimeSpan diff = time1.Subtract(time2);
                    int delayInMinutes = (int)diff.TotalHours * 60 + diff.Minutes + 1;
                    try
                    {
                        LocalNotification.instance.SetNotification(DataStorage.current.timedNotificationID, Application.productName, "There is a reward ready to be picked up!", delayInMinutes);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex.Message);
                    }
                }
            }

            // The fuel notification is set only while fuel is below 10 and its timer is in the
            // future, and its delay covers all missing units, not just the next one.
            if(DataStorage.current.availableFuels< 10)
            {
                DateTime time1 = DataStorage.current.nextFuelTimer;
                DateTime time2 = DateTime.Now;
                int result = time1.CompareTo(time2);
                if (result > 0)
                {
                    TimeSpan diff = time1.Subtract(time2);
                    // The minutes left on the current unit, plus 10 minutes per further missing
                    // fuel unit. With 7 fuels and 4 minutes left, 4+1+(10-7-1)*10 = 25.
                    int delayInMinutes = diff.Minutes + 1 + ((10 - DataStorage.current.availableFuels-1)*10);
                    try
                    {
                        LocalNotification.instance.SetNotification(DataStorage.current.refuelNotificationID, Application.productName, "Your energy has been fully recharged. Come on drive!", delayInMinutes);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex.Message);
                    }
                }
            }
        }
    }
}
