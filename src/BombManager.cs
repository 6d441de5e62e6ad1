using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Bomb-defusal waves. Each child of this object holds the bombs (BombScript) of one wave;
/// activating a wave starts their countdown, shown in currentTimerText.
/// </summary>
public class BombManager : MonoBehaviour
{
	private static BombManager instance;

	public static BombManager Instance
	{
		get{ return instance;}
	}

	public bool activeInScene;
	public Text currentTimerText;
	/// <summary>
	/// Seconds each bomb of a wave gives the player from its activation.
	/// </summary>
	public float bombTime = 120f;

	List<BombScript[]> bombs = new List<BombScript[]>();
	int currentWave;

	void Awake()
	{
		instance = this;
		foreach(Transform wave in transform)
		{
			bombs.Add(wave.GetComponentsInChildren<BombScript>(true));
			wave.gameObject.SetActive(false);
		}
	}

	public void ActivateBombs(int wave)
	{
		activeInScene = true;
		currentWave = wave;
		transform.GetChild(wave).gameObject.SetActive(true);
		foreach(BombScript b in bombs[wave])
		{
			b.gameObject.SetActive(true);
			b.timerValue = bombTime;
			b.activated = true;
		}
	}

	public bool AllBombsDiffusedForWave(int wave)
	{
		foreach(BombScript b in bombs[wave])
		{
			if(!b.diffused)
				return false;
		}
		return true;
	}

	public bool AllBombsDiffused()
	{
		for(int i=0;i<bombs.Count;i++)
		{
			if(!AllBombsDiffusedForWave(i))
				return false;
		}
		return true;
	}

	void Update()
	{
		if(!activeInScene)
			return;

		// The HUD shows the time of the bomb nearest to going off in the current wave.
		float timeLeft = 0;
		bool ticking = false;
		foreach(BombScript b in bombs[currentWave])
		{
			if(b.activated && !b.diffused && (!ticking || b.timerValue < timeLeft))
			{
				timeLeft = Mathf.Max(b.timerValue, 0);
				ticking = true;
			}
		}
		currentTimerText.text = GUIManagerInGame.Instance.GetTimeString((int)timeLeft);
		if(ticking && timeLeft < GUIManagerInGame.Instance.lowTimeCutoff)
			GUIManagerInGame.Instance.TriggerLowTime();
		else
			GUIManagerInGame.Instance.UnTriggerLowTime();
	}
}
