using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Achievement progress, kept in PlayerPrefs as "Achievement" + counter: kills, kills with each
	/// gun, head kills, the longest kill shot in metres, seconds played in missions and missions
	/// completed. Every target a counter reaches is one achievement; nothing in the game claims them,
	/// so all of them stay unclaimed. Plain lazy singleton; GameState creates it with itself.
	/// </summary>
	public class AchievementsManager
	{
		private static AchievementsManager instance = null;

		public static AchievementsManager GetInstance
		{
			get
			{
				if (instance == null)
				{
					instance = new AchievementsManager();
				}
				return instance;
			}
		}

		private static readonly string[] counters = { "TotalKills", "HeadKills", "LongestShot", "TimePlayed", "Missions" };
		private static readonly float[][] targets =
		{
			new float[] { 10, 50, 100, 500, 1000 },
			new float[] { 10, 50, 100, 500 },
			new float[] { 50, 100, 150, 200 },
			new float[] { 600, 1800, 3600, 18000 },
			new float[] { 5, 10, 20, 30 }
		};
		private static readonly float[] weaponKillTargets = { 25, 100 };

		/// <summary>
		/// Mission time counted by UpdateTime each frame and saved once by UpdateTimeAchievement.
		/// </summary>
		private float unsavedTime;

		private AchievementsManager()
		{
		}

		public void UpdateTotalKills()
		{
			Add("TotalKills", 1);
		}

		public void UpdateWeaponKills()
		{
			Add("WeaponKills" + GameState.GetInstance.currentWeapon, 1);
		}

		public void UpdateHeadKills()
		{
			Add("HeadKills", 1);
		}

		public void UpdateLongestDistanceShot(float distance)
		{
			if (distance > Progress("LongestShot"))
				PlayerPrefs.SetFloat("AchievementLongestShot", distance);
		}

		public void UpdateTime(float deltaTime)
		{
			unsavedTime += deltaTime;
		}

		public void UpdateTimeAchievement()
		{
			Add("TimePlayed", unsavedTime);
			unsavedTime = 0;
			PlayerPrefs.Save();
		}

		public void UpdateMissions(int missionsCompleted)
		{
			PlayerPrefs.SetFloat("AchievementMissions", missionsCompleted);
		}

		public int GetUnclaimedAchievements()
		{
			int reached = 0;
			for (int i = 0; i < counters.Length; i++)
				reached += Reached(Progress(counters[i]), targets[i]);
			foreach (GameState.AllGuns gun in System.Enum.GetValues(typeof(GameState.AllGuns)))
				reached += Reached(Progress("WeaponKills" + gun), weaponKillTargets);
			return reached;
		}

		private int Reached(float progress, float[] counterTargets)
		{
			int reached = 0;
			foreach (float target in counterTargets)
				if (progress >= target)
					reached++;
			return reached;
		}

		private float Progress(string counter)
		{
			return PlayerPrefs.GetFloat("Achievement" + counter, 0);
		}

		private void Add(string counter, float amount)
		{
			PlayerPrefs.SetFloat("Achievement" + counter, Progress(counter) + amount);
		}
	}
}
