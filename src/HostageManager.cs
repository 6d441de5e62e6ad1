using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hostage waves and their rescue timer. This object ("HostageManager") is the root of the
/// hostages: each child holds the hostages (HostageScript) of one wave. When a wave's time runs
/// out before its hostages are released, they are killed.
/// </summary>
public class HostageManager : MonoBehaviour
{
	private static HostageManager instance;

	public static HostageManager Instance
	{
		get{ return instance;}
	}

	public bool activeInScene;
	public int currentWave;
	/// <summary>
	/// Seconds to free the hostages of a wave from its activation.
	/// </summary>
	public float rescueTime = 180f;
	public string currentTimerString = "00:00";

	public List<HostageScript[]> hostages = new List<HostageScript[]>();
	float timerValue;

	void Awake()
	{
		instance = this;
		foreach(Transform wave in transform)
		{
			hostages.Add(wave.GetComponentsInChildren<HostageScript>(true));
			wave.gameObject.SetActive(false);
		}
	}

	public void ActivateHostages(int wave)
	{
		activeInScene = true;
		currentWave = wave;
		timerValue = rescueTime;
		transform.GetChild(wave).gameObject.SetActive(true);
		foreach(HostageScript hs in hostages[wave])
		{
			hs.gameObject.SetActive(true);
			hs.activated = true;
		}
	}

	public bool AllHostagesSavedForWave(int wave)
	{
		foreach(HostageScript hs in hostages[wave])
		{
			if(hs.hostageState != HostageScript.HostageState.k_released)
				return false;
		}
		return true;
	}

	public bool AllHostagesSaved()
	{
		for(int i=0;i<hostages.Count;i++)
		{
			if(!AllHostagesSavedForWave(i))
				return false;
		}
		return true;
	}

	/// <summary>
	/// The first hostage of the current wave still held, or null.
	/// </summary>
	public GameObject GetCurrentHostage()
	{
		foreach(HostageScript hs in hostages[currentWave])
		{
			if(hs.activated && hs.hostageState == HostageScript.HostageState.k_alive)
				return hs.gameObject;
		}
		return null;
	}

	void Update()
	{
		if(!activeInScene || AllHostagesSavedForWave(currentWave))
			return;

		timerValue -= Time.deltaTime;
		if(timerValue <= 0)
		{
			timerValue = 0;
			foreach(HostageScript hs in hostages[currentWave])
			{
				if(hs.hostageState == HostageScript.HostageState.k_alive)
					hs.Die();
			}
		}
		currentTimerString = GUIManagerInGame.Instance.GetTimeString((int)timerValue);
	}
}
