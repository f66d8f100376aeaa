/*
 * Moves a balloon marker on the world map to world or bonus positions and stores its destination
 * in DataStorage. Start puts the balloon back at the stored position. The two move methods turn
 * the distance into a travel time and speed, ask the main menu to open the matching panel after
 * that time, and start StartMoving. StartMoving steps the balloon until it arrives and then allows
 * clicks again.
 */
using UnityEngine;
using System.Collections;

public class WorldMapNavigation : MonoBehaviour
{
	public static WorldMapNavigation instance;

	[Header("Positions")]
	public RectTransform[] worldPositions;
	public RectTransform[] bonusPositions;
	public RectTransform ballonPosition;

	private float distance;
	private float time;
	private Vector3 currPos;
	private Vector3 mapPos;
	private float xPos;
	private float yPos;

	public float speed = 300.0f;
	private bool canClick = true;

	void Start ()
	{
		instance = this;
		// With no stored position, the first world's position is used and saved.
		if(DataStorage.current.currentBalloonPosition == null)
		{
			DataStorage.current.currentBalloonPosition = new BalloonPositionClass(worldPositions[0].localPosition.x, worldPositions[0].localPosition.y);
			currPos = new Vector3(DataStorage.current.currentBalloonPosition.xPosition, DataStorage.current.currentBalloonPosition.yPosition, 0);
			ballonPosition.localPosition = currPos;
		}
		else
		{
			currPos = new Vector3(DataStorage.current.currentBalloonPosition.xPosition, DataStorage.current.currentBalloonPosition.yPosition, 0);
			ballonPosition.localPosition = currPos;
		}
	}

	/// <summary>
	/// worldID is 1-based; world 1 uses worldPositions[0].
	/// </summary>
	public void MoveToAnotherWorld(int worldID)
	{
		if (canClick)
		{
			speed = 300;
			canClick = false;
			distance = Mathf.Sqrt(Mathf.Pow(worldPositions[worldID - 1].localPosition.x - ballonPosition.localPosition.x, 2.0f) + Mathf.Pow(worldPositions[worldID - 1].localPosition.y - ballonPosition.localPosition.y, 2.0f));
			
			if(distance > 0.0f)
			{
				// Flight takes distance/300 plus half a second, at most 4 seconds, and speed is
				// reset to match. A distance of 600 gives 2.5 s at 240 units/s.
				time = Mathf.Min((distance / speed) + 0.5f, 4.0f);
				speed = distance / time;
			}
			else
			{
				// Already at the target: the panel opens after 0.1 s.
				time = 0.1f;
				speed = 300;
			}
			// A pending reward claim is cleared here, and the vehicle panel opens without waiting
			// for the flight.
			if(!DataStorage.current.claimReward)
			{
				MainMenuScript.instance.EnableVehiclePanelWithDelay(time);
			}
			else
			{
				DataStorage.current.claimReward = false;
				MainMenuScript.instance.EnableVehiclePanelWithDelay(0.0f);
			}

			StartCoroutine(StartMoving(worldPositions[worldID - 1]));
		}
	}

	/// <summary>
	/// Uses the same timing as MoveToAnotherWorld, but opens the bonus panel and passes this
	/// object's name.
	/// </summary>
	public void MoveToBonusWorld(int bonusID)
	{
		if (canClick)
		{
			speed = 300;
			canClick = false;
			distance = Mathf.Sqrt(Mathf.Pow(bonusPositions[bonusID - 1].localPosition.x - ballonPosition.localPosition.x, 2.0f) + Mathf.Pow(bonusPositions[bonusID - 1].localPosition.y - ballonPosition.localPosition.y, 2.0f));

			if (distance > 0.0f)
			{
				time = Mathf.Min((distance / speed) + 0.5f, 4.0f);
				speed = distance / time;
			}
			else
			{
				time = 0.1f;
				speed = 300;
			}
			MainMenuScript.instance.ActivateBonusPanelWithDelay(time, gameObject.name);
			
			StartCoroutine(StartMoving(bonusPositions[bonusID - 1]));
		}
	}
	
	private IEnumerator StartMoving(RectTransform endPosition)
	{
		// The destination is saved before the flight starts, so the stored position is the target
		// even if the flight is cut short.
		DataStorage.current.currentBalloonPosition.xPosition = endPosition.localPosition.x;
		DataStorage.current.currentBalloonPosition.yPosition = endPosition.localPosition.y;

		float xPos = Mathf.Abs(ballonPosition.localPosition.x - endPosition.localPosition.x);
		float yPos = Mathf.Abs(ballonPosition.localPosition.y - endPosition.localPosition.y);

		// Stops once the balloon is within 1 unit of the target on both axes, so it may end
		// slightly short of the exact point.
		while (xPos > 1.0f || yPos > 1.0f)
		{
			ballonPosition.localPosition = Vector3.MoveTowards(ballonPosition.localPosition, endPosition.localPosition, speed * Time.deltaTime);
			xPos = Mathf.Abs(ballonPosition.localPosition.x - endPosition.localPosition.x);
			yPos = Mathf.Abs(ballonPosition.localPosition.y - endPosition.localPosition.y);
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForEndOfFrame();
		canClick = true;
	}
}
