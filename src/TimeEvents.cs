/*
 * Measures first-session play time and mission counts, and sends them as three Unity Analytics
 * custom events when the app pauses or quits. Awake turns tracking on only while the
 * firstTimeLoaded pref is 0. It then sets the static instance and keeps the object across scene
 * loads. Update adds up seconds, AddMissionNum counts missions from outside calls, and
 * ReportEvents sends everything at most once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class TimeEvents : MonoBehaviour {

	public static TimeEvents instance = null;

	public float time;

	public bool shouldReportEvents;

	public int uniqueMissions;
	public int missions;

	public List<int> allMissions = new List<int>();

	void Awake () 
	{
		// When the pref is nonzero, instance stays null and nothing is counted or reported.
		if(PlayerPrefs.GetInt("firstTimeLoaded") == 0)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			shouldReportEvents = true;
		}
		else
		{
			Debug.Log("Already firstTimeLoaded");
		}
	}

	void Update () 
	{
		if(shouldReportEvents)
		time += Time.deltaTime;
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			ReportEvents();
		}
	}

	void OnApplicationQuit()
	{
		ReportEvents();
	}

	/// <summary>
	/// Truncates to whole seconds and takes the first bound that fits. For example, 45.9 becomes 45
	/// and lands in [31-60], and anything up to 30, including 0, is [10-30].
	/// </summary>
	string GetTimeWindow(float timePlayed)
	{
		int time = (int)timePlayed;
		string timeString = "1200+";
		//1200+
		if(time <= 30)
		{
			//10-30
			timeString = "[10-30]";
		}
		else if(time <= 60)
		{
			//31-60
			timeString = "[31-60]";
		}
		else if(time <= 120)
		{
			//61-120
			timeString = "[61-120]";
		}
		else if(time <= 250)
		{
			//121-250
			timeString = "[121-250]";
		}
		else if(time <= 400)
		{
			//251-400
			timeString = "[251-400]";
		}
		else if(time <= 550)
		{
			//401-550
			timeString = "[401-550]";
		}
		else if(time <= 700)
		{
			//551-700
			timeString = "[551-700]";
		}
		else if(time <= 900)
		{
			//701-900
			timeString = "[701-900]";
		}
		else if(time <= 1200)
		{
			//901-1200
			timeString = "[901-1200]";
		}
		else
		{
			//1200+
			timeString = "1200+";
		}
		return timeString;
	}

	void ReportEvents()
	{
		if(shouldReportEvents)
		{
			// Cleared before sending, so a pause followed by a quit reports only once, and Update
			// stops adding time.
			shouldReportEvents = false;

			Analytics.CustomEvent("First Session - Time Played", new Dictionary<string, object>
			{
				{ "Time Duration", GetTimeWindow(time) }
			});

			Analytics.CustomEvent("Missions Played", new Dictionary<string, object>
			                      {
				{ "Mission Count", missions }
			});

			Analytics.CustomEvent("Unique Missions Played", new Dictionary<string, object>
			                      {
				{ "Unique Missions", uniqueMissions }
			});

			Debug.Log("First Session - Time Played = " + GetTimeWindow(time) + " Missions Played = " + missions+" Unique Missions Played = "+uniqueMissions);
		}
	}

	/// <summary>
	/// Every call adds to missions, but a mission number enters allMissions only once. Calls with
	/// 3, 5, 3 give missions 3 and uniqueMissions 2.
	/// </summary>
	public void AddMissionNum(int _missionNumber)
	{
		if(allMissions.Contains(_missionNumber))
		{

		}
		else
		{
			allMissions.Add(_missionNumber);
		}

		missions++;
		uniqueMissions = allMissions.Count;
		Debug.Log("Missions Played = " + missions+" Unique Missions Played = "+uniqueMissions);
	}
}
