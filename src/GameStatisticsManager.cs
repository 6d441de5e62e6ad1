/*
 * Keeps the player's shooting statistics, cash and medal rewards, storing them in PlayerPrefs
 * under "Stats"-prefixed keys and loading them back into public fields. During a level, gameplay
 * code bumps the CurrentLevel counters and calls GiveKillPoints, which shows a kill-point popup
 * and adds the points to the running totals over thirty fixed steps. At level end,
 * UpdateCurrentLevelStatsToTotalStats adds the level counters to either the Heroic totals or the
 * Legendary set, and SaveStats writes everything. RewardUpdate and CalculateRewardedStarts grade
 * the level, while TournamentSaveStats keeps separate per-tournament sums and pushes them to
 * TournamentServices. The static Instance exposes the last object that ran Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using System.IO.Compression;
using UnityEngine.UI;
#pragma warning disable 0219
/*=============================================================
This script is only responsible for keeping stats of all the 
enemies killed , head hit etc in the current level and saving 
them to disk once level is over
===============================================================*/
public class GameStatisticsManager : MonoBehaviour
{
	/// <summary>
	/// Lifetime totals for Heroic mode. UpdateCurrentLevelStatsToTotalStats adds level counters
	/// here only when the current game mode string equals Heroic.
	/// </summary>
	public int totalKills;//stats for game
	public int totalheadKills;
	public int totalShotsFired;
	public int totalShotsHitEnemy;
	/// <summary>
	/// Whole-number percentage that LoadStats works out from hits over shots; SaveStats never
	/// writes it.
	/// </summary>
	public int accuracy;
	public float totalKillPoints;
	public int longestShotDistance;
	public float totalTimePlayed;
	/// <summary>
	/// Lifetime totals for every mode other than Heroic, saved under the same keys with a Legendary
	/// suffix.
	/// </summary>
	public int totalKillsLegendary;//stats for game
	public int totalheadKillsLegendary;
	public int totalShotsFiredLegendary;
	public int totalShotsHitEnemyLegendary;
	public int accuracyLegendary;
	public float totalKillPointsLegendary;
	public int longestShotDistanceLegendary;
	public float totalTimePlayedLegendary;
	/// <summary>
	/// This starting value lasts only until Start: EnablePlayerPrefs sets it on first run and
	/// LoadStats replaces it from StatstotalCash.
	/// </summary>
	public int totalCash = 1000;
	
	public int totalMedals;

	/// <summary>
	/// Per-level counters that gameplay code fills. ResetCurrentLevelPoints clears them, and the
	/// level-end totals, stars and tournament pushes read them.
	/// </summary>
	public int killsCurrentLevel;
	public int headKillsCurrentLevel;
	public int shotsFiredCurrentLevel;
	public int shotsHitEnemyCurrentLevel;
	public int accuracyCurrentLevel;
	public int killPointsCurrentLevel;
	public float longestShotDistanceCurrentLevel;
	public float totalTimePlayedCurrentLevel;
	
	/// <summary>
	/// Set in Awake, so the component that ran Awake last is the one Instance returns.
	/// </summary>
	private static GameStatisticsManager instance = null;
	
	public static GameStatisticsManager Instance{
		get{
			return instance;
		}
	}

	public int KillPointsToMedals;

	/// <summary>
	/// Popup texts and their containers for body-shot and headshot points. While a container is
	/// active, later GiveKillPoints calls of the same kind wait.
	/// </summary>
	public Text killpointsText;
	public Text killpointsHeadText;
	public GameObject killPointsObj;
	public GameObject killPointsHeadObj;
	public AudioClip headShotAudio;
	/*=================================

		Rewards

	 */

	public int[] missionCashOnSuccess;
	public int[] missionCashOnFail;
	/// <summary>
	/// Reward tiers copied from the GameState rewards table; RewardUpdate updates them and writes
	/// them back.
	/// </summary>
	public int sitara_e_Basalat;
	public int tamgha_e_Basalat;
	public int imtiaziSanad;
	public int commendationCard;
	public int goldenStripe;
	public int redStripe;
	public int lived;

	void Awake()
	{
		// Assigned before EnablePlayerPrefs runs, because that method writes through Instance.
		instance = this;

		EnablePlayerPrefs();

		PlayerPrefs.Save();
		// OnDisable removes these same two subscriptions, so the static events stop calling a
		// disabled component.
		TournamentServices.pushScoresComplete +=OnPushScoresFailed;
		TournamentServices.pushScoresFailed +=OnPushScoresFailed;
		Debug.Log ("FireBase");
	}

	void OnDisable()
	{
		TournamentServices.pushScoresComplete -=OnPushScoresFailed;
		TournamentServices.pushScoresFailed -=OnPushScoresFailed;
	}

	// Use this for initialization
	void Start () 
	{
		// Keeps the object alive across scene loads, then loads the fields from PlayerPrefs,
		// overwriting any Inspector values.
		DontDestroyOnLoad(this);
		LoadStats ();
	}

	void EnablePlayerPrefs() //First time loading
	{
		// GetInt returns 0 when the flag key is absent, so this block runs only until it sets the
		// flag to 1. Starting medals and cash go both to the fields and to the Stats keys, so the
		// later LoadStats call in Start reads them back.
		if(PlayerPrefs.GetInt("firstTimeLoaded") == 0)
		{
			PlayerPrefs.SetInt("Grenades",3);
			PlayerPrefs.SetInt("HasArmor",1);
			Instance.totalMedals = 7;
			Instance.totalCash = 350;


			PlayerPrefs.SetInt("StatstotalMedals", instance.totalMedals);
			PlayerPrefs.SetInt("StatstotalCash", instance.totalCash);
			PlayerPrefs.SetInt("firstTimeLoaded", 1);
			PlayerPrefs.SetInt ("autofire", 1);
			
		}
	}
	
	public void LoadStats()
	{
	
		totalKills= PlayerPrefs.GetInt("StatstotalKills",0);
		totalheadKills= PlayerPrefs.GetInt("StatstotalheadKills",0);
		totalShotsFired= PlayerPrefs.GetInt("StatstotalShotsFired",0);
		totalShotsHitEnemy= PlayerPrefs.GetInt("StatstotalShotsHitEnemy",0);
		totalKillPoints= PlayerPrefs.GetFloat("StatstotalKillPoints",0);
		longestShotDistance= PlayerPrefs.GetInt("StatslongestShotDistance",0);
		totalTimePlayed= PlayerPrefs.GetFloat("StatstotalTimePlayed",0);
		// The guard avoids dividing by zero. Otherwise the ratio is truncated: 2 hits from 3 shots
		// gives 66.
		if(totalShotsFired==0)
		{
			accuracy=0;
		}
		else
		{
			accuracy= (int)(((float)(totalShotsHitEnemy)/(float)(totalShotsFired))*100.0f);
		}
		//Legendary
		totalKillsLegendary= PlayerPrefs.GetInt("StatstotalKillsLegendary",0);
		totalheadKillsLegendary= PlayerPrefs.GetInt("StatstotalheadKillsLegendary",0);
		totalShotsFiredLegendary= PlayerPrefs.GetInt("StatstotalShotsFiredLegendary",0);
		totalShotsHitEnemyLegendary= PlayerPrefs.GetInt("StatstotalShotsHitEnemyLegendary",0);
		totalKillPointsLegendary= PlayerPrefs.GetFloat("StatstotalKillPointsLegendary",0);
		longestShotDistanceLegendary= PlayerPrefs.GetInt("StatslongestShotDistanceLegendary",0);
		totalTimePlayedLegendary= PlayerPrefs.GetFloat("StatstotalTimePlayedLegendary",0);
		if(totalShotsFiredLegendary==0)
		{
			accuracyLegendary=0;
		}
		else
		{
			accuracyLegendary= (int)(((float)(totalShotsHitEnemyLegendary)/(float)(totalShotsFiredLegendary))*100.0f);
		}
		//#################
		
		
		totalMedals = PlayerPrefs.GetInt("StatstotalMedals", 0);
		totalCash = PlayerPrefs.GetInt("StatstotalCash", 0);
		
		
		// The unboxing casts need all six reward keys present and boxed as int; a missing key or
		// another type throws.
		Hashtable rewards = GameState.GetInstance.GetRewards ();
		redStripe = (int)rewards ["RedStripe"];
		goldenStripe = (int)rewards ["GoldenStripe"];
		sitara_e_Basalat = (int)rewards ["Sitara_e_Basalat"];
		tamgha_e_Basalat = (int)rewards ["Tamgha_e_Basalat"];
		commendationCard = (int)rewards ["CommendationCard"];
		imtiaziSanad = (int)rewards ["ImtiaziSanad"];

		lived = PlayerPrefs.GetInt ("Lived", 0);
	}

	/// <summary>
	/// Copies server values into PlayerPrefs key by key, skipping keys the table lacks, then saves
	/// and reloads so the fields match storage. Each value goes through ToString and int.Parse, so
	/// a non-integer value throws and the keys after it are not written. totalGold is stored as
	/// StatstotalCash, and the float stats are stored as whole numbers.
	/// </summary>
	public void SaveStatsFromWebService(Hashtable hash)
	{

		if (hash.ContainsKey ("totalShotsFired"))
		{
			int totalShotsFired = int.Parse(hash["totalShotsFired"].ToString());
			PlayerPrefs.SetInt("StatstotalShotsFired", totalShotsFired);
		}

		if (hash.ContainsKey ("totalShotsHitEnemy"))
		{
			int totalShotsHitEnemy = int.Parse(hash["totalShotsHitEnemy"].ToString());
			PlayerPrefs.SetInt("StatstotalShotsHitEnemy", totalShotsHitEnemy);
		}

		if (hash.ContainsKey ("totalKillPoints"))
		{
			int totalKillPoints = int.Parse(hash["totalKillPoints"].ToString());
			PlayerPrefs.SetFloat("StatstotalKillPoints", totalKillPoints);
		}

		if (hash.ContainsKey ("longestShotDistance"))
		{
			int longestShotDistance = int.Parse(hash["longestShotDistance"].ToString());
			PlayerPrefs.SetInt("StatslongestShotDistance", longestShotDistance);
		}

		if (hash.ContainsKey ("totalTimePlayed"))
		{
			int totalTimePlayed = int.Parse(hash["totalTimePlayed"].ToString());
			PlayerPrefs.SetFloat("StatstotalTimePlayed",totalTimePlayed);
		}

		if (hash.ContainsKey ("totalKills"))
		{
			int totalKills = int.Parse(hash["totalKills"].ToString());
			PlayerPrefs.SetInt("StatstotalKills",totalKills);
		}

		if (hash.ContainsKey ("totalHeadKills"))
		{
			int totalHeadKills = int.Parse(hash["totalHeadKills"].ToString());
			PlayerPrefs.SetInt("StatstotalheadKills",totalHeadKills);
		}

		if(hash.ContainsKey("totalMedals"))
		{
			int totalMedals = int.Parse(hash["totalMedals"].ToString());
			PlayerPrefs.SetInt("StatstotalMedals", totalMedals);
		}

		if (hash.ContainsKey ("totalGold")) 
		{
			int totalGold = int.Parse(hash["totalGold"].ToString());
			PlayerPrefs.SetInt("StatstotalCash",totalGold);
		}

		// No field holds MissionsCompleted, so LoadStats does not read it back.
		if (hash.ContainsKey ("missionsCompleted")) 
		{
			int mission = int.Parse(hash["missionsCompleted"].ToString());
			PlayerPrefs.SetInt("MissionsCompleted",mission);

		}

		PlayerPrefs.Save();
		LoadStats();
	}
	
	/// <summary>
	/// Writes lifetime totals, medals and cash. Per-level counters and reward tiers are not written
	/// here.
	/// </summary>
	public void SaveStats()
	{
		PlayerPrefs.SetInt("StatstotalKills", totalKills);
		PlayerPrefs.SetInt("StatstotalheadKills", totalheadKills);
		PlayerPrefs.SetInt("StatstotalShotsFired", totalShotsFired);
		PlayerPrefs.SetInt("StatstotalShotsHitEnemy", totalShotsHitEnemy);
		PlayerPrefs.SetFloat("StatstotalKillPoints", totalKillPoints);
		PlayerPrefs.SetInt("StatslongestShotDistance", longestShotDistance);
		PlayerPrefs.SetFloat("StatstotalTimePlayed", totalTimePlayed);
		//legendary
		PlayerPrefs.SetInt("StatstotalKillsLegendary", totalKillsLegendary);
		PlayerPrefs.SetInt("StatstotalheadKillsLegendary", totalheadKillsLegendary);
		PlayerPrefs.SetInt("StatstotalShotsFiredLegendary", totalShotsFiredLegendary);
		PlayerPrefs.SetInt("StatstotalShotsHitEnemyLegendary", totalShotsHitEnemyLegendary);
		PlayerPrefs.SetFloat("StatstotalKillPointsLegendary", totalKillPointsLegendary);
		PlayerPrefs.SetInt("StatslongestShotDistanceLegendary", longestShotDistanceLegendary);
		PlayerPrefs.SetFloat("StatstotalTimePlayedLegendary", totalTimePlayedLegendary);
		//#############
		//save medals and cash
		PlayerPrefs.SetInt("StatstotalMedals", totalMedals);
		PlayerPrefs.SetInt("StatstotalCash", totalCash);
		//###################
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Adds this level's counters to tournament-specific keys and pushes the new sums. It runs only
	/// when a tournament ID is stored and the game is endless. The ID itself is the key prefix, so
	/// each tournament keeps its own sums.
	/// </summary>
	public void TournamentSaveStats()
	{
		int killsCurrentLevel = this.killsCurrentLevel;
		int headKillsCurrentLevel = this.headKillsCurrentLevel;
		int shotsFiredCurrentLevel = this.shotsFiredCurrentLevel;
		int shotsHitEnemyCurrentLevel = this.shotsHitEnemyCurrentLevel;
		// Distance and time are truncated to int because the tournament keys hold ints; e.g. 42.9
		// m becomes 42.
		int longestShotDistanceCurrentLevel = (int)this.longestShotDistanceCurrentLevel;
		int totalTimePlayedCurrentLevel = (int)this.totalTimePlayedCurrentLevel;

		string tournamentID = PlayerPrefs.GetString(TournamentManager.tournamentID , string.Empty);
		if(tournamentID == string.Empty || !GameController.Instance.isEndless) {return;}

		string key = GetTournamentKey();

		int totalKills = PlayerPrefs.GetInt(key+"StatstotalKills",0);
		int totalheadKills = PlayerPrefs.GetInt(key+"StatstotalheadKills",0);
		int totalShotsFired = PlayerPrefs.GetInt(key+"StatstotalShotsFired",0);
		int totalShotsHitEnemy = PlayerPrefs.GetInt(key+"StatstotalShotsHitEnemy",0);
		int longestShotDistance = PlayerPrefs.GetInt(key+"StatslongestShotDistance",0);
		int totalTimePlayed = PlayerPrefs.GetInt(key+"StatstotalTimePlayed",0);

		PlayerPrefs.SetInt(key+"StatstotalKills", totalKills + killsCurrentLevel );
		PlayerPrefs.SetInt(key+"StatstotalheadKills", totalheadKills + headKillsCurrentLevel);
		PlayerPrefs.SetInt(key+"StatstotalShotsFired", totalShotsFired + shotsFiredCurrentLevel);
		PlayerPrefs.SetInt(key+"StatstotalShotsHitEnemy", totalShotsHitEnemy + shotsHitEnemyCurrentLevel);
		// The longest shot is a maximum, not a sum, so it is written only when beaten. With
		// distance 0 and no stored value, the key stays unwritten.
		if(longestShotDistanceCurrentLevel > longestShotDistance)
			PlayerPrefs.SetInt(key+"StatslongestShotDistance",longestShotDistanceCurrentLevel);
		PlayerPrefs.SetInt(key+"StatstotalTimePlayed", totalTimePlayed + totalTimePlayedCurrentLevel);
		
		PlayerPrefs.Save();

		// The level number is sent only when the level succeeded; any other game state reports
		// "0".
		string levelName= "0";
		if (GUIManagerInGame.Instance.stateGame == GUIManagerInGame.GamePlayState.SUCCESS)
			levelName =  PlayerPrefs.GetInt("currentLevel").ToString();
		
		// The longest-shot argument is read again from storage and falls back to this level's
		// distance if the key was never written. The other totals are the values read before the
		// update plus this level's counters.
		TournamentServices.Instance.PushScores(
			PlayerPrefs.GetString(TournamentManager.userEmail),
			PlayerPrefs.GetString(TournamentManager.userID),
			PlayerPrefs.GetString(TournamentManager.userName), 
			PlayerPrefs.GetString(TournamentManager.tournamentID),
			(totalKills + killsCurrentLevel).ToString(),
		    (totalheadKills + headKillsCurrentLevel).ToString(),
			(totalShotsFired + shotsFiredCurrentLevel).ToString(),
			(totalShotsHitEnemy + shotsHitEnemyCurrentLevel).ToString(),
			PlayerPrefs.GetInt(key+"StatslongestShotDistance", longestShotDistanceCurrentLevel).ToString(),
			(totalTimePlayed + totalTimePlayedCurrentLevel).ToString(), levelName);

	}

	/// <summary>
	/// Returns the stored tournament ID, so keys take the form of the ID followed by names such as
	/// StatstotalKills.
	/// </summary>
	private string GetTournamentKey()
	{
		return PlayerPrefs.GetString(TournamentManager.tournamentID , string.Empty);
	}

	/// <summary>
	/// Call at level end. It works out level accuracy, adds the level counters to the Heroic or
	/// Legendary totals by mode, shows the game-over summary and saves. Kill points are not added
	/// here because GiveKillPoints already adds them to the totals as they are earned.
	/// </summary>
	public void UpdateCurrentLevelStatsToTotalStats()
	{
		UpdateCurrentLevelAccuracy();
		if(GameState.GetInstance.currentGameMode == GameState.GameMode.Heroic.ToString())
		{
			totalKills +=killsCurrentLevel;
			totalheadKills +=headKillsCurrentLevel;
			totalShotsFired +=shotsFiredCurrentLevel;
			totalShotsHitEnemy +=shotsHitEnemyCurrentLevel;
			totalTimePlayed +=totalTimePlayedCurrentLevel;
			if(longestShotDistanceCurrentLevel > longestShotDistance)
				longestShotDistance =(int) longestShotDistanceCurrentLevel;
		}
		else
		{
			totalKillsLegendary +=killsCurrentLevel;
			totalheadKillsLegendary +=headKillsCurrentLevel;
			totalShotsFiredLegendary +=shotsFiredCurrentLevel;
			totalShotsHitEnemyLegendary +=shotsHitEnemyCurrentLevel;
			totalTimePlayedLegendary +=totalTimePlayedCurrentLevel;	
			if(longestShotDistanceCurrentLevel > longestShotDistanceLegendary)
				longestShotDistanceLegendary =(int) longestShotDistanceCurrentLevel;
		}
		GUIManagerInGame.Instance.GameOverStats(headKillsCurrentLevel,accuracyCurrentLevel,(int)longestShotDistanceCurrentLevel,0);

		SaveStats();
	}
	
	/*=====================================================================
	 * REWARD UPDATED CALLED WHEN LEVEL IS COMPLETED
	 ========================================================================*/
	
	public void RewardUpdate(float health ,float totalHealth){
		// Reads the current tiers from GameState, updates them from health and the Heroic lifetime
		// totals, and saves the table back.
		Hashtable rewards = GameState.GetInstance.GetRewards();
		// Example: 30 health out of 100 gives 30, which sets the red stripe; 15 sets the golden
		// stripe; above 50 neither changes. A stripe becomes 1 if the table held 0, otherwise 2.
		float healthPercentage = (health / totalHealth) * 100f;
		print( healthPercentage +" healthPercentage");
		if( healthPercentage > 20 && healthPercentage <= 50)
		{
			int RedStripeCurrentValue = (int)rewards["RedStripe"];
			if(RedStripeCurrentValue==0)
				redStripe = 1;
			else
				redStripe = 2;
		}
		if( healthPercentage <= 20)
		{
			int GoldenStripeCurrentValue = (int)rewards["GoldenStripe"];
			if(GoldenStripeCurrentValue == 0)
				goldenStripe = 1;
			else
				goldenStripe = 2;
		}
		// Each medal's checks run from the lower tier to the higher, so a higher tier that is met
		// overwrites the lower. E.g. 320 head kills and 750 kills give sitara 2, tamgha 2, imtiazi
		// 1 and commendation 1.
		if (totalheadKills >= 150 && totalKills >= 350)
		{
			sitara_e_Basalat = 1;
		}

		if (totalheadKills >= 300 && totalKills >= 700)
		{
			sitara_e_Basalat = 2;
		}

		if (totalheadKills >= 75 && totalKills >= 150)
		{
			tamgha_e_Basalat = 1;
		}

		if (totalheadKills >= 125 && totalKills >= 300)
		{
			tamgha_e_Basalat = 2;
		}
		if (totalheadKills >= 25 && totalKills >= 50)
		{
			imtiaziSanad = 1;
		}

		if (totalKills >= 25)
		{
			commendationCard = 1;
		}
		// Writes the fields into the same Hashtable that was read, so SaveRewards receives the
		// whole updated table.
		rewards["RedStripe"] = redStripe;
		rewards["GoldenStripe"] = goldenStripe;
		rewards["Sitara_e_Basalat"] = sitara_e_Basalat;
		rewards["Tamgha_e_Basalat"] = tamgha_e_Basalat;
		rewards["CommendationCard"] = commendationCard;
		rewards["ImtiaziSanad"] = imtiaziSanad;
		
	GameState.GetInstance.SaveRewards(rewards);
}
	/// <summary>
	/// Scores the level from four terms: headshot ratio (0–1), hit ratio (0–1), half the longest
	/// shot over 100 m (0–0.5), and half of ideal time over time taken (0–0.5), so the sum runs
	/// from 0 to 3. Example: 4 head kills of 10 is 0.4, 10 hits of 20 shots is 0.5, a 60 m shot is
	/// 0.3, and 600 s against a 300 s ideal is 0.25; the sum 1.45 rounds to 1.
	/// </summary>
	public int CalculateRewardedStarts(){ //total stars in a mission = 3

		float stars = 0;
		float headKill_TotalKill;
		float shotHit_ShotsFired;
		float longestShot_Rank;
		float reqTime_taken;
		const float MAX_SHOT_DIST = 100f; //meter 

		float IDEAL_MISSION_TIME = IdealMissionTime (); //seconds

		headKill_TotalKill = killsCurrentLevel == 0 ? 0f : (float)headKillsCurrentLevel / (float)killsCurrentLevel;
		shotHit_ShotsFired = shotsFiredCurrentLevel == 0 ? 0f : (float)shotsHitEnemyCurrentLevel / (float)shotsFiredCurrentLevel;
		longestShot_Rank =(0.5f *( longestShotDistanceCurrentLevel)/MAX_SHOT_DIST);
		// With zero time played, the float division gives infinity, which the clamp below turns
		// into the full 0.5.
		reqTime_taken = 0.5f * (IDEAL_MISSION_TIME/totalTimePlayedCurrentLevel);

		headKill_TotalKill = Mathf.Clamp(headKill_TotalKill, 0, 1);
		shotHit_ShotsFired = Mathf.Clamp(shotHit_ShotsFired, 0, 1);
		longestShot_Rank = Mathf.Clamp(longestShot_Rank, 0, 0.5f);
		reqTime_taken = Mathf.Clamp(reqTime_taken,0,0.5f);

		stars = headKill_TotalKill + shotHit_ShotsFired + longestShot_Rank + reqTime_taken;



		Debug.Log ("Stars Calculated: " + stars + " ---- Criterias: " + headKill_TotalKill + "," + shotHit_ShotsFired + "," + longestShot_Rank + "," + reqTime_taken);
		// Mathf.RoundToInt rounds .5 to the even number, so 2.5 becomes 2.
		return Mathf.RoundToInt (stars);
	}

	/// <summary>
	/// Flags that make each UpdateTotalKillPoints or UpdateTotalMedals coroutine wait until the
	/// previous one of its kind has finished, so awards that overlap run one after another.
	/// </summary>
	private bool updatingPrev = false;
	private bool updatingPrevMeds = false;

	/// <summary>
	/// Spreads num over 30 fixed-update steps; e.g. 90 points adds 3 per step. The game mode is
	/// checked on every step, and all stats are saved after the last step.
	/// </summary>
	private IEnumerator UpdateTotalKillPoints(int num,bool positive)
	{
				// The wait is cooperative: no lock, just this flag checked once per fixed step.
				while(updatingPrev)
				{
					yield return new WaitForFixedUpdate();
				}
				updatingPrev = true;
				float delta=(float)num/30.0f;
				for(int i = 0;i<30;i++)
				{
					if(GameState.GetInstance.currentGameMode == GameState.GameMode.Heroic.ToString())
					{
						if(positive)
							totalKillPoints+=delta;
						else
							totalKillPoints-=delta;
					}
					else
					{
						if(positive)
							totalKillPointsLegendary+=delta;
						else
							totalKillPointsLegendary-=delta;
					}
					yield return new WaitForFixedUpdate();
				}
		updatingPrev = false;
		SaveStats();

	}
	/// <summary>
	/// Changes medals by one per fixed step, num times, down when subtract is set, then saves. A
	/// num of 0 or less changes nothing but still saves.
	/// </summary>
	private IEnumerator UpdateTotalMedals(int num,bool subtract)
	{
		
		while(updatingPrevMeds)
		{
			yield return new WaitForFixedUpdate();
		}
		updatingPrevMeds = true;
		int delta=1;
		
		for(int i=0;i<num;i++)
		{
				if(subtract)
					totalMedals--;
				else
					totalMedals++;
			yield return new WaitForFixedUpdate();
		}
		updatingPrevMeds = false;
		SaveStats();
		
	}

	
	//for Medals Gained
	public void AddMedals(int meds)
	{
		// Shows the gain animation, hides it after 2.5 seconds through OffMedalAnim, and counts
		// the medals up gradually rather than all at once.
		GUIManagerInGame.Instance.medalsGainedAnim.SetActive(true);
		Invoke("OffMedalAnim",2.5f);
		StartCoroutine(UpdateTotalMedals(meds,false));
		
	}
	/// <summary>
	/// Adds at once and saves only the medal key, unlike AddMedals, which animates and then saves
	/// every stat.
	/// </summary>
	public void IncrementMedals(int medalsToAdd)
	{
		totalMedals = totalMedals+medalsToAdd;
		PlayerPrefs.SetInt ("StatstotalMedals", totalMedals);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Same immediate pattern for cash; a negative amount subtracts.
	/// </summary>
	public void IncrementCash(int cashToAdd)
	{
		totalCash = totalCash + cashToAdd;
		PlayerPrefs.SetInt ("StatstotalCash", totalCash);
		PlayerPrefs.Save ();
	}
	
	void OffMedalAnim()
	{
		// The check matters because Invoke fires 2.5 seconds later, when the GUI object may be
		// gone.
		if(GUIManagerInGame.Instance)
		{
			GUIManagerInGame.Instance.medalsGainedAnim.SetActive(false);
		}
	}
	void OffCashAnim()
	{
		if (GUIManagerInGame.Instance) 
		{
			GUIManagerInGame.Instance.cashGainedAnim.SetActive (false);
		}
	}
	/// <summary>
	/// Truncates to a whole percentage; zero shots give 0 instead of dividing by zero.
	/// </summary>
	public void UpdateCurrentLevelAccuracy()
	{
		if(shotsFiredCurrentLevel==0)
		{
			accuracyCurrentLevel=0;
		}
		else
		{
			accuracyCurrentLevel= (int)(((float)(shotsHitEnemyCurrentLevel)/(float)(shotsFiredCurrentLevel))*100.0f);
		}
	}

	/// <summary>
	/// Waits while the body-shot popup is still showing, then retries the award; GKPH does the same
	/// for headshots.
	/// </summary>
	IEnumerator GKP(int num)
	{
		while(killPointsObj.activeSelf)
			yield return new WaitForFixedUpdate();
		GiveKillPoints(num, false);
	}

	IEnumerator GKPH(int num)
	{
		while(killPointsHeadObj.activeSelf)
			yield return new WaitForFixedUpdate();
		GiveKillPoints(num, true);
	}

	/// <summary>
	/// If the matching popup is busy, the award waits and retries once the popup hides, so popups
	/// of one kind never overlap. Otherwise the points count toward the level, are added gradually
	/// to the totals and animated, and the popup appears. The headshot sound plays only when the
	/// soundfx preference is 1.
	/// </summary>
	public void GiveKillPoints(int num,bool head)
	{
		if (head && killPointsHeadObj.activeSelf) {
			StartCoroutine(GKPH(num));
		} else if(!head && killPointsObj.activeSelf) {
			StartCoroutine(GKP(num));
		} else {
			killPointsCurrentLevel +=num;
			StartCoroutine(UpdateTotalKillPoints(num,true));
			StartCoroutine(UpdateKillPointsUI(num, head));
			if(head)
			{   //FIRE 'HEADSHOT'
				killPointsHeadObj.SetActive(true);
				if(PlayerPrefs.GetInt("soundfx") == 1)
					gameObject.GetComponent<AudioSource>().PlayOneShot(headShotAudio);
			}
			else
				killPointsObj.SetActive(true);
		}
	}


	/// <summary>
	/// Adds points to the level and the totals without a popup or sound, and ignores the popup
	/// wait.
	/// </summary>
	public void GiveBonusPts(int num)
	{
		killPointsCurrentLevel +=num;
		StartCoroutine(UpdateTotalKillPoints(num,true));
	}
	
	/// <summary>
	/// Counts the shown number from 0 up to num, advancing i by Time.deltaTime each fixed step. It
	/// then shows the exact value, holds 0.25 s and hides the popup, which releases any waiting GKP
	/// or GKPH.
	/// </summary>
	IEnumerator UpdateKillPointsUI(int num, bool head)
	{
		if(!head)
		{
		for (float i = 0; i <= 1; i+=Time.deltaTime)
		{	
			killpointsText.text = "+"+((int)(num * i)).ToString();
			yield return new WaitForFixedUpdate();
		}
		killpointsText.text = "+"+num;
		yield return new WaitForSeconds(0.25f);
		killPointsObj.SetActive(false);

		}

		if(head)
		{
			for (float i = 0; i <= 1; i+=Time.deltaTime)
			{	
				killpointsHeadText.text = "+"+((int)(num * i)).ToString();
				yield return new WaitForFixedUpdate();
			}
			killpointsHeadText.text = "+"+num;
			yield return new WaitForSeconds(0.25f);
			killPointsHeadObj.SetActive(false);
		}
	}
	 
	/// <summary>
	/// Clears the per-level counters before a new level; lifetime totals stay as they are.
	/// </summary>
	public void ResetCurrentLevelPoints()
	{
		killsCurrentLevel=0;
		headKillsCurrentLevel=0;
		shotsFiredCurrentLevel=0;		
		shotsHitEnemyCurrentLevel=0;
		accuracyCurrentLevel=0;
		killPointsCurrentLevel=0; 
		longestShotDistanceCurrentLevel=0;
	}


	/*=======================================================================================
	 * IDEAL MISSION TIME FOR EACH MISSION
	 *  For calculating stars 
	 * ===============================================================================================*/
	private float IdealMissionTime()
	{
		// Ideal time in seconds for the star score's time term. A larger value makes the 0.5 cap
		// easier to reach, and missions not listed fall back to 60.
		switch (GameState.GetInstance.currentMission)
		{
		case GameState.AllMissions.k_Peochar_M1:return 300;
		case GameState.AllMissions.k_Peochar_M2:return 400;
		case GameState.AllMissions.k_Peochar_M3:return 400;
		case GameState.AllMissions.k_Peochar_M4:return 400;
		case GameState.AllMissions.k_Sherdil_M1:return 300;
		case GameState.AllMissions.k_Sherdil_M2:return 300;
		case GameState.AllMissions.k_Sherdil_M3:return 300;
		case GameState.AllMissions.k_Sherdil_M4:return 300;
		case GameState.AllMissions.k_Ladha_M1:return 300;
		
		//FIRST HALF
		case GameState.AllMissions.k_JungleNight_First:return 127;
		case GameState.AllMissions.k_JungleNight_Sniper:return 108;
		case GameState.AllMissions.k_JungleNight_Getaway:return 127;
		case GameState.AllMissions.k_JungleDay_Easy:return 93;
		case GameState.AllMissions.k_JungleDay_Hostages:return 174;
		case GameState.AllMissions.k_TunnelBombs:return 151;
		case GameState.AllMissions.k_TunnelDark:return 118;
		case GameState.AllMissions.k_PathwayToTunnel_Part1:return 87;
		case GameState.AllMissions.k_PathwayToTunnel_Part2:return 71;
		case GameState.AllMissions.k_CompoundNight_Boss:return 116;
		case GameState.AllMissions.k_CompoundDay_Gunners:return 164;
		
		//SECOND HALF
		case GameState.AllMissions.k_CompoundDay_Bombers:return 94;
		case GameState.AllMissions.k_PathwayBackwards_Part1:return 72;
		case GameState.AllMissions.k_PathwayBackwards_Part2:return 122;
		case GameState.AllMissions.k_TunnelHostages_Legendary :return 180;
		case GameState.AllMissions.k_JungleDaySniper_Legendary:return 180;
		case GameState.AllMissions.k_JungleNightStealth_Legendary:return 180;
		case GameState.AllMissions.k_CompoundNight_StealthHostage:return 180;
		case GameState.AllMissions.k_CompoundNight_Documents:return 180;
		case GameState.AllMissions.k_TunnelCollection:return 180;
		case GameState.AllMissions.k_TunnelDestruction:return 180;
		case GameState.AllMissions.k_PathwayRescue_Hostage :return 390;
		case GameState.AllMissions.k_PathwayDocuments:return 330;
		case GameState.AllMissions.k_PathwayBlockage:return 210;
		case GameState.AllMissions.k_SeaPortFirst:return 300;
		case GameState.AllMissions.k_SeaPortSecond:return 210;
		case GameState.AllMissions.k_SeaPortCollection:return 240;
		case GameState.AllMissions.k_SeaPortSniper:return 240;
		case GameState.AllMissions.k_SeaPortEnemySnipers:return 180;
		case GameState.AllMissions.k_SeaPortSniper2:return 210;
		case GameState.AllMissions.k_SeaPortEnemyBazookas:return 240;
		case GameState.AllMissions.k_SeaPortNight_CarGunners:return 240;
		case GameState.AllMissions.k_SeaPortNight_CarProtect:return 300;
		case GameState.AllMissions.k_SeaPortNight_Flares:return 300;
		case GameState.AllMissions.k_SeaPortNight_Thunder:return 300;
		case GameState.AllMissions.k_SeaPortNight_Escape:return 300;

		// Endless missions use 9999, so the time term stays at its 0.5 cap unless play lasts
		// longer than 9999 seconds.
		case GameState.AllMissions.k_JungleDay_Endless:
		case GameState.AllMissions.k_JungleNight_Endless:
		case GameState.AllMissions.k_SeaPort_Endless:
		case GameState.AllMissions.k_SeaPortNight_Endless:
			return 9999;


		default: return 60;
		}

	}

	/// <summary>
	/// Handlers for TournamentServices results; both bodies are empty, so push outcomes cause no
	/// action.
	/// </summary>
	private void OnPushScoresComplete(string responce)
	{

	}

	private void OnPushScoresFailed(string error)
	{

	}

}
