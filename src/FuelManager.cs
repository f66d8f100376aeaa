/*
 * Tracks a fuel count kept in DataStorage.current.availableFuels and draws it as a row of cans.
 * Counts 0 to 9 use each can's child 0 (green fill), and counts 10 to 19 use child 1 (star) of can
 * index minus 10. Start, which OnApplicationFocus also reruns, first hides every can, then works
 * out how much fuel the persisted nextFuelTimer has earned since it was saved, then shows the cans
 * for the current count. Update counts countDown down in seconds and shows it as mm:ss. countDown
 * and nextFuelTimer are shared between the timer, spending and refill paths.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class FuelManager : MonoBehaviour
{
    private DateTime currentTime;
    private DateTime nextFuelTimer;
    /// <summary>
    /// UpdateFuelTimers overwrites this with the time still left until the next fuel.
    /// </summary>
    private TimeSpan tenMinMark = new TimeSpan(0, 10, 0);
    private TimeSpan totalTimePassed;

    private int minutes;
    private int seconds;
    private int fuelsEarned;
    private int timeState;
    private float countDown;
    private string timer;
    public static FuelManager instance;

    [Header("Fuel Elements")]
    public TextMeshProUGUI fuelTimer;
    public GameObject[] fuelCans;
    public Transform[] startPositions;
    public Transform[] endPositions;

    private void Start()
    {
        // Set on every Start, including the calls made again when focus returns.
        instance = this;
        ResetAll();
        UpdateFuelTimers();
        DisableText();
    }

    private void Update()
    {
        if (countDown > 0)
        {
            countDown -= Time.deltaTime;
            // For example, a countDown of 125.4 gives minutes 2, seconds 5 and the text "02:05".
            minutes = Mathf.FloorToInt(countDown / 60F);
            seconds = Mathf.FloorToInt(countDown - minutes * 60);
            timer = string.Format("{0:00}:{1:00}", minutes, seconds);
            fuelTimer.text = timer;
        }  
        else
        {
            // This runs on every frame while countDown is at or below zero, until IncreaseFuels
            // sets it back to 600.
            IncreaseFuels();
        }
    }

    public void DecreaseFuels()
    {
        if (DataStorage.current.availableFuels > 0)
        {
            DataStorage.current.availableFuels--;

            // After the decrement, the new count is also the index of the can that just emptied,
            // so 10 fuels going to 9 empties can 9.
            if (DataStorage.current.availableFuels < 10)
            {
                // Only the drop from 10 to 9 starts a new ten minute timer. A lower count keeps
                // the timer that is already running.
                if (DataStorage.current.availableFuels == 9)
                {
                    //! First fuel. 
                    nextFuelTimer = DateTime.Now;
                    nextFuelTimer = nextFuelTimer.AddMinutes(10);
                    DataStorage.current.nextFuelTimer = nextFuelTimer;
                    countDown = 10 * 60;
                }
                EmptyFuelCan(DataStorage.current.availableFuels);
            }
            else
            {
                // A count of 10 to 19 hides a star instead, so 16 going to 15 hides the star on
                // can 5.
                ChangeColor(false, DataStorage.current.availableFuels - 10);
            }
            DisableText();
        }
    }

    public void IncreaseFuels()
    {
        // Fuel is added only when TimeManagement.instance.Cheating() returns true.
        if (TimeManagement.instance.Cheating())
        {
            if (DataStorage.current.availableFuels < 10)
            {
                //! Fast forwarding the timer for the next fuel.
                nextFuelTimer = DateTime.Now.AddMinutes(10);
                DataStorage.current.nextFuelTimer = nextFuelTimer;
                countDown = 10 * 60;

                // The can is filled at the count before the increment, so 7 fuels fills can 7 and
                // the count becomes 8.
                FillFuelCan(DataStorage.current.availableFuels);
                DataStorage.current.availableFuels++;
            }
            DisableText();
        }
    }


    private void DisableText()
    {
        // At 10 or more fuels nothing regenerates, so the countdown text is hidden.
        if (DataStorage.current.availableFuels >= 10)
        {
            fuelTimer.gameObject.SetActive(false);
        }
        else
        {
            fuelTimer.gameObject.SetActive(true);
        }
    }

    private void EnableAvailableFuels()
    {
        // This only shows cans and never hides them, so it relies on ResetAll or EmptyFuelCan
        // having hidden the rest.
        for (int i = 0; i < DataStorage.current.availableFuels; i++)
        {
            if (i < 10)
            {
                FillFuelCan(i);
            }
            else
            {
                ChangeColor(true, i - 10);
            }    
        }
    }

    private void UpdateFuelTimers()
    {
        currentTime = DateTime.Now;
        nextFuelTimer = DataStorage.current.nextFuelTimer;

        if (DataStorage.current.availableFuels < 10)
        {
            // A result of zero or less means the saved refill time has not passed yet.
            timeState = currentTime.CompareTo(nextFuelTimer);

            if (timeState <= 0)
            {
                // Only the Minutes and Seconds parts of the remaining span go into countDown.
                totalTimePassed = nextFuelTimer.Subtract(currentTime);
                //Timer is working
                countDown = totalTimePassed.Minutes * 60 + totalTimePassed.Seconds;
            }

            //Timer has ran out
            else
            {
                totalTimePassed = currentTime.Subtract(nextFuelTimer);
                // Truncated to whole minutes, so 25 minutes 40 seconds late gives 25.
                int minutesPassed = (int)totalTimePassed.TotalMinutes;
                
                // The fuel due at that time and one per whole ten minute step past it, e.g. 25
                // minutes late gives 3 fuels and leaves 5 minutes.
                fuelsEarned = Mathf.FloorToInt(minutesPassed / 10) + 1;

                //subtract the full 10 min paces to work with clean numbers
                TimeSpan tempTimePassed = new TimeSpan(0, 10 * (fuelsEarned - 1), 0);
                // In that example 20 minutes are removed, which leaves 5 minutes 40 seconds toward
                // the next fuel.
                totalTimePassed = totalTimePassed.Subtract(tempTimePassed);
                DataStorage.current.availableFuels += fuelsEarned;

                //? Not neccessary to calculate state if fuel capacity is full
                if (DataStorage.current.availableFuels >= 10)
                {
                    DataStorage.current.availableFuels = 10;
                } 
                else
                {
                    // The remaining wait is 10 minutes minus the leftover, for example 4 minutes
                    // 20 seconds, which makes countDown 260.
                    tenMinMark = new TimeSpan(0, 10, 0).Subtract(totalTimePassed);
                    countDown = tenMinMark.Minutes * 60 + tenMinMark.Seconds;

                    // The new due time is saved, so the next launch or focus can resume from it.
                    nextFuelTimer = DateTime.Now.Add(tenMinMark);
                    DataStorage.current.nextFuelTimer = nextFuelTimer;
                }
            }
        }
        EnableAvailableFuels();
    }

    public void BuyFuelWithGold()
    {
        // The count is capped at 20, so 15 fuels goes to 25 and is then clamped to 20.
        DataStorage.current.availableFuels += 10;
        DataStorage.current.totalGold -= 20;

        if (DataStorage.current.availableFuels > 20)
        {
            DataStorage.current.availableFuels = 20;
        }
        EnableAvailableFuels();
        DisableText();
    }

    public void FuelAsAdReward()
    {
        if (DataStorage.current.availableFuels < 20)
        {
            DataStorage.current.availableFuels += 1;
        }

        EnableAvailableFuels();
        DisableText();
    }


    /// <summary>
    /// Fades the green fill in and raises it to its end position over 0.2 seconds.
    /// </summary>
    public void FillFuelCan(int fuel)
    {
        //* Green fuel
        //Animating alpha
        fuelCans[fuel].transform.GetChild(0).gameObject.GetComponent<Image>().CrossFadeAlpha(1, 0.2f, true);
        //Moving can upwards
        iTween.MoveTo(fuelCans[fuel].transform.GetChild(0).gameObject, endPositions[fuel].position, 0.2f);
    }

    /// <summary>
    /// This is the reverse of FillFuelCan: the fill slides back to its start position and fades
    /// out.
    /// </summary>
    public void EmptyFuelCan(int fuel)
    {
        //* Green fuel
        iTween.MoveTo(fuelCans[fuel].transform.GetChild(0).gameObject, startPositions[fuel].position, 0.1f);
        fuelCans[fuel].transform.GetChild(0).gameObject.GetComponent<Image>().CrossFadeAlpha(0, 0.2f, true);
    }


    /// <summary>
    /// Passing true shows the star on can fuel and passing false hides it. Callers pass the fuel
    /// count minus 10.
    /// </summary>
    public void ChangeColor(bool state, int fuel)
    {
        //* Stars
        if (state)
        {
            //Moving can upwards
            iTween.MoveTo(fuelCans[fuel].transform.GetChild(1).gameObject, endPositions[fuel].position, 0.2f);
            fuelCans[fuel].transform.GetChild(1).gameObject.GetComponent<Image>().CrossFadeAlpha(1, 0.2f, true);
        } 
        else
        {
            iTween.MoveTo(fuelCans[fuel].transform.GetChild(1).gameObject, startPositions[fuel].position, 0.1f);
            fuelCans[fuel].transform.GetChild(1).gameObject.GetComponent<Image>().CrossFadeAlpha(0, 0.2f, true);
        }
    }

    /// <summary>
    /// Hides both children of every can so that EnableAvailableFuels can then show only the current
    /// count.
    /// </summary>
    private void ResetAll()
    {
        for (int i = 0; i < fuelCans.Length; i++)
        {
            //* Green fuel
            fuelCans[i].transform.GetChild(0).gameObject.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);
            //* Stars
            fuelCans[i].transform.GetChild(1).gameObject.GetComponent<Image>().CrossFadeAlpha(0, 0.1f, true);

            iTween.MoveTo(fuelCans[i].transform.GetChild(0).gameObject, startPositions[i].position, 0.1f);
            iTween.MoveTo(fuelCans[i].transform.GetChild(1).gameObject, startPositions[i].position, 0.1f);
        }
    }

    /// <summary>
    /// Regaining focus reruns the whole Start sequence, so time spent away is counted toward fuel.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Start();
        }
    }
}
