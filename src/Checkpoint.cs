using UnityEngine;

/// <summary>
/// A point the player has to reach. Once enabled, reaching it lets the level finish; an optional
/// timer counts down on the HUD (GUIManagerInGame.timerValueFromCP) and fails the mission at zero.
/// </summary>
public class Checkpoint : MonoBehaviour
{
	bool isEnabled;
	bool reached;
	float timerValue;
	bool timerEnabled;

	public void Enable()
	{
		isEnabled = true;
	}

	public void EnableTimer(int sec)
	{
		timerValue = sec;
		timerEnabled = true;
	}

	/// <summary>
	/// Shows what stands under the checkpoint (markers, items to reach).
	/// </summary>
	public void EnableChildren()
	{
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(true);
		}
	}

	void Update()
	{
		if(!timerEnabled)
			return;

		timerValue -= Time.deltaTime;
		if(timerValue < GUIManagerInGame.Instance.lowTimeCutoff)
			GUIManagerInGame.Instance.TriggerLowTime();
		if(timerValue <= 0)
		{
			timerValue = 0;
			timerEnabled = false;
			GUIManagerInGame.Instance.UnTriggerLowTime();
			GUIManagerInGame.Instance.FailMissionWithWait(0);
		}
		GUIManagerInGame.Instance.timerValueFromCP = timerValue;
	}

	void OnTriggerEnter(Collider col)
	{
		if(isEnabled && !reached && col.tag == "Player")
		{
			reached = true;
			if(timerEnabled)
			{
				timerEnabled = false;
				GUIManagerInGame.Instance.UnTriggerLowTime();
			}
			GameState.GetInstance.shouldFinishLevel = true;
			GPSIndicator.Instance.DisableGPSIndicator();
		}
	}
}
