using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Sends the game's analytics events to Unity Analytics, each with the mission, mode or item it is
/// about. Plain lazy singleton; GameState creates it with itself.
/// </summary>
public class AnalyticsManager
{
	private static AnalyticsManager instance = null;

	public static AnalyticsManager GetInstance
	{
		get
		{
			if (instance == null)
			{
				instance = new AnalyticsManager();
			}
			return instance;
		}
	}

	private AnalyticsManager()
	{
	}

	public void AppLaunchedWithBundleCode()
	{
		Analytics.CustomEvent("App Launched", new Dictionary<string, object>
		{
			{ "Bundle Code", Application.version }
		});
	}

	public void MissionStart()
	{
		Analytics.CustomEvent("Mission Start", MissionData());
	}

	/// <summary>
	/// One event per mission, so the missions reached form a funnel.
	/// </summary>
	public void FunnelMission()
	{
		Analytics.CustomEvent("Funnel Mission " + (int)GameState.GetInstance.currentMission, MissionData());
	}

	public void MissionComplete()
	{
		Analytics.CustomEvent("Mission Complete", MissionData());
	}

	public void MissionCompleteTime(int seconds)
	{
		Dictionary<string, object> data = MissionData();
		data.Add("Time", seconds);
		Analytics.CustomEvent("Mission Complete Time", data);
	}

	public void MissionFail()
	{
		Analytics.CustomEvent("Mission Fail", MissionData());
	}

	public void MissionFailedTime(int seconds)
	{
		Dictionary<string, object> data = MissionData();
		data.Add("Time", seconds);
		Analytics.CustomEvent("Mission Failed Time", data);
	}

	public void WeaponUpgrade(string item, int level)
	{
		Analytics.CustomEvent("Weapon Upgrade", new Dictionary<string, object>
		{
			{ "Item", item },
			{ "Level", level }
		});
	}

	public void WeaponBuy(string item)
	{
		Analytics.CustomEvent("Weapon Buy", new Dictionary<string, object>
		{
			{ "Item", item }
		});
	}

	/// <summary>
	/// One event per tutorial step, so the steps reached form a funnel.
	/// </summary>
	public void FunnelTutorialWithStep(int step, string tag)
	{
		Analytics.CustomEvent("Funnel Tutorial Step " + step, new Dictionary<string, object>
		{
			{ "Step", tag }
		});
	}

	private Dictionary<string, object> MissionData()
	{
		return new Dictionary<string, object>
		{
			{ "Mission", GameState.GetInstance.currentMission.ToString() },
			{ "Mode", GameState.GetInstance.currentGameMode }
		};
	}
}
