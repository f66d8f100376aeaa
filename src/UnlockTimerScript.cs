/*
 * Drives the menu's three timed waits: the wait that gates each world's timed vehicle slots 2 to
 * 4, a 24-hour daily reward and a 4-hour time reward. Deadlines are stored as DateTimes in
 * DataStorage.current. Start, which also runs each time focus returns, turns them into float
 * seconds that Update counts down by frame time and shows as hh:mm:ss. When a vehicle wait ends,
 * its slot shows a claim button; ClaimReward unlocks the slot and LockVehicleForSpecificTime
 * starts the next slot's wait, carrying on into the next unlocked world. The daily and time
 * rewards share one claim button, whose listener is bound again each time one of them comes due.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UnlockTimerScript : MonoBehaviour
{
#region Variables

	public static UnlockTimerScript instance;

	//New Unlock Variables

	[Header("UI Elements")]
	public GameObject[] unlockButtons;
	/// <summary>
	/// unlockButtons, claimButtons, vehicleUnlockNotifications and carTimer are indexed by slot
	/// minus 2, so indices 0 to 2 stand for slots 2 to 4.
	/// </summary>
	public GameObject[] claimButtons;
	public GameObject[] vehicleUnlockNotifications;
	public TextMeshProUGUI[] carTimer;

	[Space]
	//Daily Reward TImer
	public TextMeshProUGUI dailyTimerText;
	//Hourly Reward Timer
	public TextMeshProUGUI hourlyTimerText;

	//Claim Reward Buttons
	public GameObject claimRewardButton;
	public GameObject claimVehicleButton;

	/// <summary>
	/// Waits in hours for slots 2 to 4 of one world, read from PlayerPrefs_Manager; slot s uses
	/// timers[s - 2].
	/// </summary>
	private int[] timers = new int[3];
	/// <summary>
	/// activeTimer is the carTimer index that Update writes to; worldsUnlocked is refreshed by
	/// ReadNextVehicleToUnlock.
	/// </summary>
	private int worldsUnlocked, activeTimer = -1, notificationID;

	/// <summary>
	/// Scratch hour, minute and second parts; the daily and time countdowns reuse the same reward
	/// fields one after the other in each frame.
	/// </summary>
	private int hourCar, minCar, secCar, hourReward, minReward, secReward;

	private System.DateTime currentTime, vehicleTimer;
	private long tempTime;

	/// <summary>
	/// Remaining seconds; zero or below means no vehicle countdown is running.
	/// </summary>
	private float countDown = -1;
	private float dailyRewardTimer = -1;
	private float hourlyRewardTimer = -1;

	private string title, timer;

	//New Timits
	private int vehicleToUnlock, currentWorld;
	/// <summary>
	/// Set true only when LockVehicleForSpecificTime starts a new wait; while it is set, an ended
	/// countdown calls TimeIsUp on every frame.
	/// </summary>
	private bool hasNextVehicle;
#endregion

#region Methods
	void Start()
	{
		// instance is assigned before the setup calls. LockFirstVehicle runs before StartUpSetUp
		// so that on first load the deadline it saves is the one StartUpSetUp reads.
		instance = this;
		LockFirstVehicle();

		//Other unlock System Setups
		StartUpSetUp();

		SetDailyRewardTimer();
		SetHourlyRewardTimer();
	}

	void Update()
	{
		//Vehicle Countdown
		if (countDown > 0)
		{
			countDown -= Time.deltaTime;
			// For countDown 3725.4: hours 1, minutes (3725.4 - 3600) / 60 floored to 2, seconds
			// 3725.4 % 60 floored to 5, shown as 01:02:05.
			hourCar = Mathf.FloorToInt(countDown / 3600);
			minCar = Mathf.FloorToInt((countDown - hourCar * 3600) / 60);
			secCar = Mathf.FloorToInt(countDown % 60);

			timer = string.Format("{0:00}:{1:00}:{2:00}", hourCar, minCar, secCar);

			carTimer[activeTimer].text = timer;
		}
		else
		{
			if (hasNextVehicle)
			{
				// The saved slot id is read again so that TimeIsUp targets the slot that was
				// counting down.
				ReadNextVehicleToUnlock();
				TimeIsUp(vehicleToUnlock);
			}
		}

		//Daily Reward Countdown
		if (dailyRewardTimer > 0)
		{
			dailyRewardTimer -= Time.deltaTime;
			hourReward = Mathf.FloorToInt(dailyRewardTimer / 3600);
			minReward = Mathf.FloorToInt((dailyRewardTimer - hourReward * 3600) / 60);
			secReward = Mathf.FloorToInt(dailyRewardTimer % 60);

			dailyTimerText.text = string.Format("{0:00}:{1:00}:{2:00}", hourReward, minReward, secReward);
		}
		else
		{
			// Rebuilds the countdown from the saved deadline or, once that has passed, turns the
			// reminder on; this runs every frame while the countdown is at or below zero.
			ActivateDailyRewardTimer(false);
		}


		//Hourly Reward Countdown
		if (hourlyRewardTimer > 0)
		{
			hourlyRewardTimer -= Time.deltaTime;
			hourReward = Mathf.FloorToInt(hourlyRewardTimer / 3600);
			minReward = Mathf.FloorToInt((hourlyRewardTimer - hourReward * 3600) / 60);
			secReward = Mathf.FloorToInt(hourlyRewardTimer % 60);

			hourlyTimerText.text = string.Format("{0:00}:{1:00}:{2:00}", hourReward, minReward, secReward);
		}
		else
		{
			ActivateHourlyRewardTimer(false);
		}
	}
	public bool IfNotCheating
	{
		get
		{
			// Claims go ahead only when this returns true; the getter passes Cheating() through
			// unchanged.
			return TimeManagement.instance.Cheating();
		}
	}

	/// <summary>
	/// Locks the first vehicle.
	/// </summary>
	private void LockFirstVehicle()
	{
		// Runs once per save: firstLoad is cleared, then slot 2 of world 1 starts its wait and is
		// saved as id 2.
		if(DataStorage.current.firstLoad && IfNotCheating)
		{
			DataStorage.current.firstLoad = false;

			timers = PlayerPrefs_Manager.ReturnTimersForSpecificWorld(1);

			vehicleTimer = System.DateTime.Now;
			vehicleTimer = vehicleTimer.AddHours(timers[0]);

			// Hours become seconds: 3 hours gives 180 minutes, then 10800 seconds.
			int minutes = timers[0] * 60;

			SetTimer(minutes * 60, 2);

			DataStorage.current.nextVehicleToUnlock = 2;
			DataStorage.current.nextVehicleTimer = vehicleTimer;
		}
	}

	/// <summary>
	/// Locks the vehicle for specific time.
	/// </summary>
	public void LockVehicleForSpecificTime()
	{
		// Loads the world and slot of the saved id. The chain moves on only after that slot's
		// lockedVehicles entry has been cleared, which ClaimReward does first.
		ReadNextVehicleToUnlock();

		if (!DataStorage.current.listOfWorlds[currentWorld - 1].lockedVehicles[vehicleToUnlock - 1])
		{
			// Slot 4 is the last in a world, so the chain continues at slot 2 of the next world,
			// but only if that world exists and is already unlocked. Its record is added if the
			// map has not opened it yet.
			if (vehicleToUnlock == 4)
			{
				if (currentWorld < worldsUnlocked && currentWorld < PlayerPrefs_Manager.numberOfWorlds)
				{
					currentWorld++;
					vehicleToUnlock = 2;
					DataStorage.current.canSetTimer = true;
					if (!DataStorage.current.listOfWorlds.Exists(world => world.worldID == currentWorld))
					{
						DataStorage.current.listOfWorlds.Add(new WorldClass(currentWorld));
					}
				}
				else
				{
					DataStorage.current.canSetTimer = false;
				}
			}
			else
			{
				vehicleToUnlock++;
				DataStorage.current.canSetTimer = true;
			}

			if (DataStorage.current.canSetTimer)
			{
				timers = PlayerPrefs_Manager.ReturnTimersForSpecificWorld(currentWorld);
				// Saves the new id; world 2, slot 3 gives (2 - 1) * 4 + 3 = 7.
				DataStorage.current.nextVehicleToUnlock = (currentWorld - 1) * 4 + vehicleToUnlock;

				vehicleTimer = System.DateTime.Now;
				// timers[slot - 2] is this slot's wait in hours, used both for the saved deadline
				// and, as seconds, for the on-screen count.
				vehicleTimer = vehicleTimer.AddHours(timers[vehicleToUnlock - 2]);
				int minutes = timers[vehicleToUnlock - 2] * 60;

				SetTimer(minutes * 60, vehicleToUnlock);

				DataStorage.current.nextVehicleTimer = vehicleTimer;

				hasNextVehicle = true;
				DataStorage.current.canSetTimer = false;
			}
			else
			{
				// No further slot is left to time, so Update stops calling TimeIsUp after this.
				hasNextVehicle = false;
			}
		}
	}

	/// <summary>
	/// Start up set up.
	/// </summary>
	public void StartUpSetUp()
	{
		// Resumes after launch or refocus by comparing the clock with the saved deadline.
		currentTime = System.DateTime.Now;
		vehicleTimer = DataStorage.current.nextVehicleTimer;

		int time = currentTime.CompareTo(vehicleTimer);

		ReadNextVehicleToUnlock();

		if (time < 0)
		{
			System.TimeSpan timeunlock = vehicleTimer.Subtract(currentTime);

			// Seconds are built from the span's Hours, Minutes and Seconds parts, so a span of 1 h
			// 2 min 5.7 s gives 3725 and the fraction is dropped.
			float secondsLeft = timeunlock.Hours * 3600 + timeunlock.Minutes * 60 + timeunlock.Seconds;

			SetTimer(secondsLeft, vehicleToUnlock);
		}
		else if(time >= 0 && DataStorage.current.listOfWorlds[currentWorld - 1].lockedVehicles[vehicleToUnlock - 1])
		{

			TimeIsUp(vehicleToUnlock);

			MainMenuScript.instance.ShowRewardPanel(true, "New Vehicle Available!", true, false, false);
			MainMenuScript.instance.PlayAnimation(false, false);


			// Slot minus 2 is the array index ClaimReward expects; it is copied into a local so
			// the listener keeps this value.
			int reward = vehicleToUnlock - 2;

			// Clearing first stops repeated Start calls from stacking listeners on the button.
			claimVehicleButton.GetComponent<Button>().onClick.RemoveAllListeners();
			claimVehicleButton.GetComponent<Button>().onClick.AddListener(() => ClaimReward(reward));
		}

	}

	private void ReadNextVehicleToUnlock()
	{
		worldsUnlocked = DataStorage.current.worldsUnlocked;
		// Slot ids run four per world: world w holds ids (w-1)*4+1 to (w-1)*4+4, and only slots 2
		// to 4 are timed. For id 7, (7-1)/4 + 1 = 2, so world 2, and 7 - 4 = vehicle 3.
		currentWorld = (DataStorage.current.nextVehicleToUnlock - 1) / 4 + 1;
		vehicleToUnlock = DataStorage.current.nextVehicleToUnlock - (currentWorld - 1) * 4;
	}

	/// <summary>
	/// What happens when time to unlock is up.
	/// </summary>
	/// <param name="slot">Slot 2 to 4 of the world.</param>
	public void TimeIsUp(int slot)
	{
		// Arrays hold one entry per timed slot, so slot must be 2 to 4.
		carTimer[slot - 2].gameObject.SetActive(false);
		unlockButtons[slot - 2].SetActive(false);

		claimButtons[slot - 2].SetActive(true);
	}

	void SetTimer(float seconds, int slot)
	{
		carTimer[slot - 2].gameObject.SetActive(true);
		unlockButtons[slot - 2].SetActive(true);

		claimButtons[slot - 2].SetActive(false);

		// Only one vehicle countdown runs at a time, and this replaces any earlier one.
		countDown = seconds;

		activeTimer = slot - 2;
	}

	/// <summary>
	/// Disables the timer.
	/// </summary>
	/// <param name="slotIndex">Slot 2 to 4 of the world, less 2.</param>
	public void DisableTimer(int slotIndex)
	{
		carTimer[slotIndex].gameObject.SetActive(false);
		unlockButtons[slotIndex].SetActive(false);
		claimButtons[slotIndex].SetActive(false);
	}

	/// <summary>
	/// Enables the timer.
	/// </summary>
	/// <param name="slotIndex">Slot 2 to 4 of the world, less 2.</param>
	public void EnableTimer(int slotIndex)
	{
		// Shows the slot's countdown widgets again only while the saved deadline is still ahead;
		// countDown itself is not restarted.
		currentTime = System.DateTime.Now;
		vehicleTimer = DataStorage.current.nextVehicleTimer;

		int time = currentTime.CompareTo(vehicleTimer);

		if (time < 0)
		{
			carTimer[slotIndex].gameObject.SetActive(true);
			unlockButtons[slotIndex].SetActive(true);

			claimButtons[slotIndex].SetActive(false);
		}
	}

	/// <summary>
	/// Claims the reward.
	/// </summary>
	public void ClaimReward(int reward)
	{
		// reward is the 0-to-2 index that StartUpSetUp binds to the claim button.
		if (IfNotCheating)
		{
			DataStorage.current.claimReward = true;

			DisableTimer(reward);

			vehicleUnlockNotifications[reward].SetActive(true);

			// The saved id still names the claimed slot here, so currentWorld and vehicleToUnlock
			// point at it.
			ReadNextVehicleToUnlock();

			MainMenuScript.instance.ShowRewardPanel(false, string.Empty, false, false, false);

			//Update Achievement
			AchievementControll.instance.UpdateUnlocksAchievement(1, UnlocksAchievement.UnlocksAchievementType.unlockVehicle);

			// Clearing the lock must come before LockVehicleForSpecificTime, which does nothing
			// while the slot is still locked.
			DataStorage.current.listOfWorlds[currentWorld - 1].lockedVehicles[vehicleToUnlock - 1] = false;

			MainMenuScript.instance.ChooseTerrain(currentWorld);

			LockVehicleForSpecificTime();
		}
		else
		{
			MainMenuScript.instance.CallPopUpPanel(true, false, false, true,
				"Oops! Something went wrong. Check if your Internet connection and Auto Time setting are turned on!");
		}
	}

	public void DisableVehicleNotification(int slot)
	{
		vehicleUnlockNotifications[slot - 2].SetActive(false);
	}

	#endregion

	#region DailyReward

	/// <summary>
	/// Sets the daily reward timer.
	/// </summary>
	private void SetDailyRewardTimer()
	{
		// ClaimDailyReward sets dailyRewardCollected, so this branch runs right after a claim: it
		// starts a fresh 24-hour wait, saves it as a deadline and clears the flag.
		if (DataStorage.current.dailyRewardCollected)
		{
			System.DateTime time = System.DateTime.Now;
			time = time.AddHours(24);

			dailyRewardTimer = 24 * 3600;

			MainMenuScript.instance.SetReminder(0, false);
			DataStorage.current.nextDailyRewardTimer = time;
			DataStorage.current.dailyRewardCollected = false;
		}
		else
		{
			ActivateDailyRewardTimer(false);
		}
	}

	public void ActivateDailyRewardTimer(bool callFromHome)
	{
		System.DateTime rewardTime = DataStorage.current.nextDailyRewardTimer;

		System.DateTime currentTime = System.DateTime.Now;

		int time = currentTime.CompareTo(rewardTime);

		if (time < 0)
		{
			// Opened from the home screen during the wait, the panel shows but no reward is
			// generated.
			if(callFromHome)
			{
				MainMenuScript.instance.ShowRewardPanel(true, "Daily Reward!", false, true, false);
			}

			System.TimeSpan timeunlock = rewardTime.Subtract(currentTime);

			dailyRewardTimer = timeunlock.Hours * 3600 + timeunlock.Minutes * 60 + timeunlock.Seconds;

			claimRewardButton.SetActive(false);
			MainMenuScript.instance.SetReminder(0, false);
		}
		else if (time >= 0)
		{
			MainMenuScript.instance.SetReminder(0, true);

			if (callFromHome)
			{
				MainMenuScript.instance.ShowRewardPanel(true, "Daily Reward!", false, true, false);

				// The reward kind cycles through dailyRewardsCombination by claim count: with 3
				// entries and 4 claims, entry 4 % 3 = 1 is used. Values 1, 2 and 3 give cash, gold
				// and a part; any other value generates nothing.
				switch (RewardsManager.dailyRewardsCombination[DataStorage.current.totalDailyRewardsCollected % RewardsManager.dailyRewardsCombination.Length])
				{
					case 1:
						RewardsManager.instance.GenerateMoneyReward(true);
						MainMenuScript.instance.PlayAnimation(true, false);
						break;
					case 2:
						RewardsManager.instance.GenerateGoldReward(true);
						MainMenuScript.instance.PlayAnimation(true, false);
						break;
					case 3:
						RewardsManager.instance.GeneratePartReward(true);
						MainMenuScript.instance.PlayAnimation(false, true);
						break;
				}

				// The claim button is shared with the time reward, so its listener is replaced
				// each time.
				claimRewardButton.GetComponent<Button>().onClick.RemoveAllListeners();
				claimRewardButton.GetComponent<Button>().onClick.AddListener(() => ClaimDailyReward());
			}
		}
	}

	public void ClaimDailyReward()
	{
		if (IfNotCheating)
		{
			// Entry 0 of listOfRewards holds the daily reward and entry 1 the time reward.
			RewardClass dailyReward = DataStorage.current.listOfRewards[0];

			//$ Reward
			if (dailyReward.rewardType == RewardType.MoneyD)
			{
				DataStorage.current.totalCash += dailyReward.rewardValue;
				dailyReward.isClaimed = true;
				DataStorage.current.totalMoneyRewardsCollectedDaily += 1;
			}
			//Gold Reward
			else if (dailyReward.rewardType == RewardType.GoldD)
			{
				DataStorage.current.totalGold += dailyReward.rewardValue;
				dailyReward.isClaimed = true;
				DataStorage.current.totalGoldRewardsCollectedDaily += 1;
			}
			//Part Reward
			else
			{
				// Part rewards pack three decimal digits: 213 means vehicle 2, part 1 (engine), tier
				// 3. Part digits outside 1 to 4 add nothing but still mark the reward claimed.
				int vehicleId = dailyReward.rewardValue / 100;
				int partId = (dailyReward.rewardValue - vehicleId * 100) / 10;
				int partTier = dailyReward.rewardValue % 10;

				switch (partId)
				{
					case 1:
						DataStorage.current.listOfBonusParts[vehicleId - 1].engineParts.Add(partTier);
						break;
					case 2:
						DataStorage.current.listOfBonusParts[vehicleId - 1].suspensionParts.Add(partTier);
						break;
					case 3:
						DataStorage.current.listOfBonusParts[vehicleId - 1].tiresParts.Add(partTier);
						break;
					case 4:
						DataStorage.current.listOfBonusParts[vehicleId - 1].fourWDParts.Add(partTier);
						break;
				}

				dailyReward.isClaimed = true;
			}

			// Setting the flag before SetDailyRewardTimer makes that call start the next 24-hour
			// wait.
			DataStorage.current.dailyRewardCollected = true;

			MainMenuScript.instance.UpdateCoins();
			SetDailyRewardTimer();

			MainMenuScript.instance.PlayAnimation(false, false);
			MainMenuScript.instance.ShowRewardPanel(true, "Daily Reward!", false, true, false);
			// Counted after the claim so that the next ActivateDailyRewardTimer picks the next
			// combination entry.
			DataStorage.current.totalDailyRewardsCollected += 1;
		}
		else
		{
			MainMenuScript.instance.CallPopUpPanel(true, false, false, true,
				"Oops! Something went wrong. Check if your Internet connection and Auto Time setting are turned on!");
		}
	}
	#endregion

	#region Hourly Reward

	/// <summary>
	/// Sets the hourly reward timer.
	/// </summary>
	private void SetHourlyRewardTimer()
	{
		// Same scheme as the daily reward, with a 4-hour wait and the time reward's own flag and
		// deadline.
		if (DataStorage.current.timeRewardCollected)
		{
			System.DateTime time = System.DateTime.Now;
			time = time.AddHours(4);

			hourlyRewardTimer = 4 * 3600; //resets the timer to 4 hours from collecting.

			MainMenuScript.instance.SetReminder(1, false);
			DataStorage.current.nextTimeRewardTimer = time;
			DataStorage.current.timeRewardCollected = false;
		}
		else
		{
			ActivateHourlyRewardTimer(false);
		}
	}

	public void ActivateHourlyRewardTimer(bool callFromHome)
	{
		System.DateTime rewardTime = DataStorage.current.nextTimeRewardTimer;

		System.DateTime currentTime = System.DateTime.Now;

		int time = currentTime.CompareTo(rewardTime);

		if (time < 0)
		{
			if (callFromHome)
			{
				MainMenuScript.instance.ShowRewardPanel(true, "Time Reward!", false, false, true);
			}

			System.TimeSpan timeunlock = rewardTime.Subtract(currentTime);

			hourlyRewardTimer = timeunlock.Hours * 3600 + timeunlock.Minutes * 60 + timeunlock.Seconds;

			claimRewardButton.SetActive(false);
			MainMenuScript.instance.SetReminder(1, false);
		}
		else if (time >= 0)
		{
			MainMenuScript.instance.SetReminder(1, true);

			if (callFromHome)
			{
				MainMenuScript.instance.ShowRewardPanel(true, "Time Reward!", false, false, true);

				// Cycles through timeRewardsCombination by the count of time rewards claimed; 1, 2
				// and 3 give cash, gold and a part.
				switch (RewardsManager.timeRewardsCombination[DataStorage.current.totalTimeRewardsCollected % RewardsManager.timeRewardsCombination.Length])
				{
					case 1:
						RewardsManager.instance.GenerateMoneyReward(false);
						MainMenuScript.instance.PlayAnimation(true, false);
						break;
					case 2:
						RewardsManager.instance.GenerateGoldReward(false);
						MainMenuScript.instance.PlayAnimation(true, false);
						break;
					case 3:
						RewardsManager.instance.GeneratePartReward(false);
						MainMenuScript.instance.PlayAnimation(false, true);
						break;
				}

				claimRewardButton.GetComponent<Button>().onClick.RemoveAllListeners();
				claimRewardButton.GetComponent<Button>().onClick.AddListener(() => ClaimHourlyReward());
			}
		}
	}

	public void ClaimHourlyReward()
	{
		if (IfNotCheating)
		{
			RewardClass timeReward = DataStorage.current.listOfRewards[1];

			//$ Reward
			if (timeReward.rewardType == RewardType.MoneyT)
			{
				DataStorage.current.totalCash += timeReward.rewardValue;
				timeReward.isClaimed = true;
				DataStorage.current.totalMoneyRewardsCollectedTime += 1;
			}
			//Gold Reward
			else if (timeReward.rewardType == RewardType.GoldT)
			{
				DataStorage.current.totalGold += timeReward.rewardValue;
				timeReward.isClaimed = true;
				DataStorage.current.totalGoldRewardsCollectedTime += 1;
			}
			//Part Reward
			else
			{
				// Same three-digit part code as the daily reward: 412 is vehicle 4, part 1, tier
				// 2.
				int vehicleId = timeReward.rewardValue / 100;
				int partId = (timeReward.rewardValue - vehicleId * 100) / 10;
				int partTier = timeReward.rewardValue % 10;

				switch (partId)
				{
					case 1:
						DataStorage.current.listOfBonusParts[vehicleId - 1].engineParts.Add(partTier);
						break;
					case 2:
						DataStorage.current.listOfBonusParts[vehicleId - 1].suspensionParts.Add(partTier);
						break;
					case 3:
						DataStorage.current.listOfBonusParts[vehicleId - 1].tiresParts.Add(partTier);
						break;
					case 4:
						DataStorage.current.listOfBonusParts[vehicleId - 1].fourWDParts.Add(partTier);
						break;
				}

				timeReward.isClaimed = true;
			}

			// The flag lets SetHourlyRewardTimer restart the 4-hour wait at once.
			DataStorage.current.timeRewardCollected = true;

			SetHourlyRewardTimer();

			MainMenuScript.instance.UpdateCoins();

			MainMenuScript.instance.PlayAnimation(false, false);
			MainMenuScript.instance.ShowRewardPanel(true, "Time Reward!", false, false, true);
			DataStorage.current.totalTimeRewardsCollected += 1;
		}
		else
		{
			MainMenuScript.instance.CallPopUpPanel(true, false, false, true,
				"Oops! Something went wrong. Check if your Internet connection and Auto Time setting are turned on!");
		}
	}
#endregion

	private void OnApplicationFocus(bool focus)
	{
		if(focus)
		{
			// Regaining focus runs the whole setup again, so the countdowns line up with the clock
			// after time spent away.
			Start();
		}
	}
}
