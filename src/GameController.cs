/*
 * Runs one gameplay mission from scene load to its last enemy wave. Awake and Start set the
 * player's position and facing, the cameras, fog and music for the current GameState mission, load
 * its waves from tutorial data, level data or the endless sector nearest the player, and total the
 * enemies that must die. Once missionBegun and startEnemySpawn are both set, Update moves
 * currentWaveIndex on whenever the static waveIndexCounter equals enemiesInCurrentWave, and spawns
 * the next pack with per-mission side effects. spawnEnemies instantiates a prefab for each
 * Hashtable entry, and AssignEnemyProperties copies preset stats, targets and patrol data into its
 * AI components.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Holds the GameController whose Awake ran most recently. It is null until then, so Instance
	/// gives null if read before this object wakes.
	/// </summary>
	private static GameController instance;

	/// <summary>
	/// Read-only access to the shared controller; there is no setter, so only Awake can replace it.
	/// </summary>
	public static GameController Instance
	{
		get{ return instance;}
	}

	IEnumerator PlayVideoFromStorage(string videoName)
	{
		Handheld.PlayFullScreenMovie ("file://"+Application.persistentDataPath+"/"+videoName+".mp4", Color.black, 
		                              FullScreenMovieControlMode.Hidden);
		// WaitForSeconds counts scaled time, so the reset below waits one second measured at the
		// current Time.timeScale.
		yield return new WaitForSeconds(1f);
		Time.timeScale = 1f;
	}

    /// <summary>
    /// Awake runs before any Start in the scene, so Instance, isEndless, actionRange and the music
    /// state are already in place when Start reads them.
    /// </summary>
    void Awake()
    {

		// Set first so the later steps, and other components, can reach this controller through
		// Instance.
		instance = this;
		// Clears the shared finish flag that a previous mission may have left set; Update mirrors
		// it into DebugBool each frame.
		GameState.GetInstance.shouldFinishLevel = false;
		

		
		Application.targetFrameRate = 60;

		// Missions whose enum value is above 46 are run as endless. Start reads isEndless to load
		// sector data instead of fixed level data, and spawnEnemies and AssignEnemyProperties use
		// it to size and strengthen waves.
		if ((int)GameState.GetInstance.currentMission > 46) {
			isEndless = true;
		} 

		// Only k_Peochar_M1 fills mi17 and cobra, from the first active objects tagged Target3 and
		// Target2. FindGameObjectWithTag gives null when no active object has the tag, and for
		// other missions both fields keep their Inspector values.
		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
		{
			mi17 = GameObject.FindGameObjectWithTag("Target3");
			cobra = GameObject.FindGameObjectWithTag("Target2");
		}

		// Music plays only when the saved "music" preference is exactly 1; a missing key reads as
		// 0, so with no saved value both music objects start off.
		if(PlayerPrefs.GetInt("music")==1){
			bgmusic.SetActive(true);
			bgmusic2.SetActive(true);
			}else{
			bgmusic.SetActive(false);
			bgmusic2.SetActive(false);

		}

		// For k_JungleDaySniper_Legendary the player is placed at playerTempPos at wake time,
		// before Start and ResetValues run.
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDaySniper_Legendary) {
			player.transform.position = playerTempPos.position;
		}



		// ResetValues runs one second after wake; by then Start has run and
		// ReAdjustPlayerAndCamAccordingToLevel, invoked a quarter second after Start, has already
		// applied the camera and render settings.
		Invoke("ResetValues", 1f);


		// Tutorial runs are left out of the mission-start and funnel analytics.
		if (!GameState.GetInstance.isInTutorial) {
			AnalyticsManager.GetInstance.MissionStart ();
			AnalyticsManager.GetInstance.FunnelMission ();
		}
		// actionRange comes from the scene name GameState maps the mission number to. For example
		// a mission played in "GamePlay6" gets 10, and any scene name not listed falls to the
		// default of 20.
		switch(GameState.GetInstance.SceneName((int)GameState.GetInstance.currentMission))
		{
		case "GamePlay1":
			actionRange=20;
			break;
		case "GamePlay2":
			actionRange=15;
			break;
		case "GamePlay3":
			actionRange=15;
			break;
		case "GamePlay4":
			actionRange=20;
			break;
		case "GamePlay5":
			actionRange=15;
			break;
		case "GamePlay6":
			actionRange=10;
			break;
		case "GamePlay7":
			actionRange=20;
			break;
		default :
			actionRange=20;
			break;

		}


	}

	/// <summary>
	/// Moves playerupper onto player1's position and makes it the parent of cam11 and weapon1, so
	/// camera and weapon follow it, then shows it. For the two vehicle missions it also parents the
	/// player under the vehicle object and stops the physics that would keep the player from riding
	/// along.
	/// </summary>
	void ResetValues()
	{



		playerupper.transform.position = player1.transform.position;
		cam11.transform.parent = playerupper.transform;
		weapon1.transform.parent = playerupper.transform;	
		playerupper.SetActive (true);

		// k_JungleNight_Getaway needs an active object named JeepPrefabGetAway in the scene;
		// GameObject.Find returns null when none exists, and reading .transform from that result
		// throws.
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Getaway) {

			player1.transform.SetParent (GameObject.Find ("JeepPrefabGetAway").transform);

			// FreezeAll stops the rigidbody from moving or rotating by itself, so player1 keeps
			// its place relative to the jeep while the parent moves.
			Rigidbody rBody = player1.GetComponent<Rigidbody> ();
			rBody.constraints = RigidbodyConstraints.FreezeAll;


			playerupper.transform.SetParent (GameObject.Find ("JeepPrefabGetAway").transform);

		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Escape) {

			// k_SeaPortNight_Escape needs an active object named VehicleEscape; both player1 and
			// playerupper end up as its children.
			Transform jeep = GameObject.Find ("VehicleEscape").transform;
			Rigidbody rBody = player1.GetComponent<Rigidbody> ();

			player1.transform.SetParent ( jeep);

			// Beyond freezing, the body is made kinematic without gravity and its capsule collider
			// is switched off, so neither forces nor contacts with the vehicle push player1 away
			// from its parent.
			rBody.constraints = RigidbodyConstraints.FreezeAll;
			rBody.isKinematic = true;
			rBody.useGravity = false;

			player1.GetComponent<CapsuleCollider> ().enabled = false;


			playerupper.transform.SetParent (jeep);
			// A disabled CharacterController no longer moves or collides playerupper, so only the
			// vehicle transform carries it.
			playerupper.transform.GetComponent<CharacterController> ().enabled = false;
		}


	}

	void unlocksGuns()
	{
	}
	
	// Use this for initialization
	void Start () 
	{

		// Start runs after every Awake, so isEndless and the other values set there are final
		// here. The same bl_MiniMap root object is stored on this controller and on
		// GUIManagerInGame.
		minimap = bl_MiniMap.MapUIRoot.root.gameObject;
		GUIManagerInGame.Instance.miniMap = bl_MiniMap.MapUIRoot.root.gameObject;
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1) {

			player.transform.position = playerStartPos5Plus [0].transform.position;

			// AssignEnemyProperties reads spotterEnabledPeochar, so every gunner and cover enemy
			// spawned from now on in this mission gets its enemyMarker switched on.
			spotterEnabledPeochar = true;

		}

		// Picks the spawn transform by mission. The branches are tested in order and the first
		// list that contains the mission wins; any mission in no list uses playerStartPos.
		// playerStartPos5Plus needs at least three entries because indexes 0, 1 and 2 are used.
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDark ||

			GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Easy || 
			GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First || 
			GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Bombers || 
			GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSecond ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Flares)
		{
			player.transform.position = playerStartPosDark.position;
		}
		else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Getaway ||
				 GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary ||
			     GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part2 ||
			   GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDaySniper_Legendary||
			   GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Documents ||
			   GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortCollection||
			   GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Thunder ||
			   GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPort_Endless)
		{
			player.transform.position = playerStartPos3.position;
		} else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNightStealth_Legendary ||
				  GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper ||
				  GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_CarGunners ||
				  GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Endless)
		{
			player.transform.position = playerStartPos4.position;
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBackwards_Part1 ||
		          GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage ||
		          GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayDocuments) {
			player.transform.position = playerStartPB1.transform.position;
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBackwards_Part2) {
			player.transform.position = playerStartPB2.transform.position;
		}	else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemySnipers ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Escape ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M2 ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M1 ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M4 ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3 ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1 ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M2) {
			player.transform.position = playerStartPos5Plus [0].transform.position;
		} else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper2 ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M3||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2) {
			player.transform.position = playerStartPos5Plus [1].transform.position;
		} 	else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemyBazookas ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPort_Endless ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4) {
			player.transform.position = playerStartPos5Plus [2].transform.position;
		}else 
		{
			player.transform.position = playerStartPos.position;
		}
			
		// GetStartCamObject also deactivates the start cameras this mission does not use. Calling
		// it twice does no harm, because the chosen camera object is left active and is found
		// again. startCam stays null for missions without an intro camera, and FadeInAndBegin
		// checks for that.
		if(GetStartCamObject())
		{
			startCam = GetStartCamObject().GetComponent<Camera>();
		}
		else
		{
			startCam = null;
		}

		int currentLvl = PlayerPrefs.GetInt("currentLevel");

		// Wave data comes from one of three sources: tutorial data, the named mission's level
		// data, or, for endless missions, a list of sectors that replaces endlessData. Only the
		// first two fill levelData, and the branch below uses that to tell the cases apart.
		if(GameState.GetInstance.isInTutorial)
		{
			levelData = GameState.GetInstance.GetLevelDataTutorial();
		}
		else if(!isEndless)
		{
			levelData = GameState.GetInstance.GetLevelData(GameState.GetInstance.currentMission.ToString());
		}
		else
		{
			levelData = null;
			endlessData.Clear();
			endlessData = GameState.GetInstance.GetEndlessData(GameState.GetInstance.currentMission.ToString());
		}

		// levelData is null for endless missions and also when GameState returns nothing for a
		// fixed mission; both cases take the sector path. If endlessData is empty, enemyWaves is
		// not assigned here.
		if(levelData==null)
		{
			// Runs when there is at least one sector. It picks the sector whose cornerPosition is
			// nearest the player.
			if(endlessData.Count > 0){
				GameState.SectorData nearestSector = null;
				int nearestSectorInt = 0;
				foreach(GameState.SectorData sd  in endlessData)
				{
					// nearestSectorInt counts the sectors visited and feeds only the debug log.
					nearestSectorInt++;

					// The first sector seeds the search and a later one replaces it only when
					// strictly nearer, so on a tie the earlier sector stays. Example: corners 30,
					// 12 and 25 units away select the second sector.
					if(nearestSector ==null)
						nearestSector = sd;
					else if(Vector3.Distance(player.transform.position,nearestSector.cornerPosition) > Vector3.Distance(player.transform.position,sd.cornerPosition) )
						{nearestSector = sd;
						Debug.Log("Sector"+ nearestSectorInt);
						}
				}

				// The chosen sector's randomWaves become the wave pool. A totalWaves of 999 keeps
				// Update's test currentWaveIndex < totalWaves-1 true for up to 998 advances, so
				// endless play does not run out of waves.
				enemyWaves = nearestSector.randomWaves;
				totalWaves = 999;
				currentWaveIndex = 0;
			}
		}
		else
		{
			// Fixed missions keep their waves under "Terrorists": an ArrayList of waves, each an
			// ArrayList of enemy Hashtables, played in order from index 0.
			enemyWaves = levelData["Terrorists"] as ArrayList;
			totalWaves = enemyWaves.Count;
			currentWaveIndex = 0;
		}
		// Presets are looked up by difficulty name, such as "CoverE" or "Suicide1", and by
		// "Grenade" followed by a level number, both in AssignEnemyProperties.
		terroristsPresets = GameState.GetInstance.allGamesConfiguration["TerroristsProperties"] as Hashtable;


	
		// The static counters keep their values across scene loads, so each mission start zeroes
		// them, along with the per-instance spawn tallies, before any wave is spawned.
		enemyDeathCounter = 0;
		waveIndexCounter = 0;
		enemiesGenerated = 0;
		generatedInThisWave = 0;
		enemiesShouldDie = 0;
		GUIManagerInGame.KilledEnemies = 0;

		// A saved restart resumes at overrideCurrentWaveIndex, except in k_Peochar_M1 and
		// k_Sherdil_M2, which start at wave 0. Every earlier wave counts as both killed and
		// generated, so the spawn quota in spawnEnemies stays correct. Example: waves of 4, 5 and
		// 6 resumed at index 2 give KilledEnemies = 9 and enemiesGenerated = 9.
		if(GameState.GetInstance.missionStartStatus == GameState.MissionStartStatus.mss_SavedRestart)
		{
			if(GameState.GetInstance.currentMission != GameState.AllMissions.k_Peochar_M1 && 
				GameState.GetInstance.currentMission != GameState.AllMissions.k_Sherdil_M2)
			{
				currentWaveIndex = GameState.GetInstance.overrideCurrentWaveIndex;
				// An override index of 0 leaves the spawn position and the counters as they were
				// set above.
				if(currentWaveIndex > 0)
				{
					player.transform.position = GameState.GetInstance.overridePlayerPosition; 
					for(int i=0;i<currentWaveIndex;i++)
					{
						GUIManagerInGame.KilledEnemies += (enemyWaves[i] as ArrayList).Count;

						// In k_Peochar_M4 every second replayed wave (i = 1, 3, ...) marks
						// groupedCount repositories as destroyed and repeats the two lab
						// notifications.
						if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4 &&
						  (i+1)%2 ==0)
						{
							WeaponRepositoryManager.Instance.WeaponRepositoryDestroyed(
								WeaponRepositoryManager.Instance.groupedCount);

							ObjectivesManager.Instance.ShowNotificiationAlert ("Approach the next lab",1f);
							ObjectivesManager.Instance.ShowNotificiationAlert ("Destroy all enemy ammunition supplies",7);
						}
						else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M4 && 
							WeaponRepositoryManager.Instance.weaponObjects[i] != null){
							// In k_Sherdil_M4 each replayed wave that has a repository object
							// counts one repository as destroyed.
							WeaponRepositoryManager.Instance.WeaponRepositoryDestroyed(1);
						}
					}
					// When the resumed index is odd, the repository for that stage is shown again.
					// Index 3 shows weaponObjects[1], the same object Update shows when leaving
					// wave 2.
					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4 &&
						(currentWaveIndex+1)%2 ==0){
						WeaponRepositoryManager.Instance.weaponObjects[(currentWaveIndex)/2].gameObject.SetActive(true);
	
						ObjectivesManager.Instance.ShowNotificiationAlert ("Approach the next lab",1f);
						ObjectivesManager.Instance.ShowNotificiationAlert ("Destroy all enemy ammunition supplies",7);
					}
					enemiesGenerated = GUIManagerInGame.KilledEnemies;
				}
			}
		}

		// k_Sherdil_M4 shows the repository for the current wave. weaponObjects needs a slot at
		// currentWaveIndex, which may hold null.
		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M4 && 
			WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex] != null){
			WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex].gameObject.SetActive(true);

		}


		// enemiesShouldDie sums every wave and becomes the cap on total spawns in spawnEnemies.
		// Two tunnel missions keep some waves out of that sum until a trigger adds them.
		for(int i=0;i<enemyWaves.Count;i++)
		{
			ArrayList terroristList = enemyWaves[i] as ArrayList;

		
			enemiesShouldDie+=terroristList.Count;

			// In k_TunnelCollection the last wave is left out of the total and its size kept in
			// lastWaveCount. ForceNextWave adds it back when it forces the move from wave 1.
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelCollection)
			{
				if(i == enemyWaves.Count-1)
				{
					enemiesShouldDie-=terroristList.Count;
					lastWaveCount = terroristList.Count;
				}
			}

			// In k_TunnelDestruction only the first wave counts. Each later wave is subtracted,
			// and lastWaveCount ends as the size of the final wave. Example: waves of 5, 3 and 4
			// give enemiesShouldDie = 5 and lastWaveCount = 4, and ForceNextWaveRepeated adds 4
			// each time it spawns.
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDestruction)
			{
				if(i>0)
				{
					enemiesShouldDie-=terroristList.Count;
					lastWaveCount = terroristList.Count;
				}
			}

			// Adds each enemy to an ObjectivesManager counter by substring, and the first match
			// wins, so a difficulty containing both "Gunner" and "Sniper" counts only as a gunner.
			// Entries matching none of the four, such as cover enemies, are not counted. The
			// counters are added to here, not reset.
			for(int j=0;j<terroristList.Count;j++)
			{
				Hashtable enemies = terroristList[j] as Hashtable;
				string ter_diff = (string)enemies["difficulty"];

				if(ter_diff.Contains("Gunner"))
					ObjectivesManager.Instance.gunners++;
				else if(ter_diff.Contains("Suicide"))
					ObjectivesManager.Instance.suicdeBombers++;
				else if(ter_diff.Contains("Sniper"))
					ObjectivesManager.Instance.snipers++;
				else if(ter_diff.Contains("Bazooka"))
					ObjectivesManager.Instance.bazookas++;
			}
		}



	
		// Endless missions replace the total with 999, so the quota in spawnEnemies allows up to
		// 999 spawned enemies.
		if(isEndless)
		{
			enemiesShouldDie = 999;
		}
			

		// Most missions begin and spawn their first wave at once. The listed missions are not
		// begun here, and all of them except k_JungleNight_Sniper and k_SeaPortSniper still spawn
		// their first wave now; k_SeaPortSniper spawns inside BeginMission instead.
		if(GameState.GetInstance.currentMission != GameState.AllMissions.k_JungleNight_Sniper && 
			GameState.GetInstance.currentMission != GameState.AllMissions.k_JungleNight_First && 
			GameState.GetInstance.currentMission != GameState.AllMissions.k_CompoundDay_Gunners &&
			GameState.GetInstance.currentMission != GameState.AllMissions.k_TunnelBombs &&  
			GameState.GetInstance.currentMission != GameState.AllMissions.k_JungleDay_Hostages &&  
			GameState.GetInstance.currentMission != GameState.AllMissions.k_CompoundNight_Boss &&
			GameState.GetInstance.currentMission != GameState.AllMissions.k_SeaPortFirst &&
			GameState.GetInstance.currentMission != GameState.AllMissions.k_SeaPortSniper && 
			GameState.GetInstance.currentMission != GameState.AllMissions.k_SeaPortEnemySnipers &&
			GameState.GetInstance.currentMission != GameState.AllMissions.k_SeaPortEnemyBazookas
		)
		{
			BeginMission();
			SpawnMissionEnemies();
		}
		else
		{
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDaySniper_Legendary ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemySnipers ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemyBazookas)
			{
				// Spawning without BeginMission sets startEnemySpawn but not missionBegun, so
				// Update does not advance waves until FadeInAndBegin has run.
				SpawnMissionEnemies();
			}
				
		}

		// Brings back the bombs and hostages for the current wave, which after a saved restart may
		// be past 0.
		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs)
		{
			BombManager.Instance.ActivateBombs(currentWaveIndex);
		}

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage)
		{
			HostageManager.Instance.ActivateHostages(currentWaveIndex);
		}

		// Shared health bar width, set to 250 at each mission start.
		playerHealthBarWidth = 250;

		// Yaw in degrees for each mission. Rotate below adds it to the player's current rotation,
		// and missions not listed keep the field's default of 180. A value of -90 gives the same
		// facing as 270.
		if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_TunnelDark){	
			startRotation = 235;
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary)
		{
			startRotation = 5;
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelCollection ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDestruction )
		{
			Debug.Log("TUNNEL BOMBS!");
			startRotation = 330;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_PathwayToTunnel_Part2){
			startRotation = 45;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_PathwayBackwards_Part1 ||
			GameState.GetInstance.currentMission ==  GameState.AllMissions.k_PathwayRescue_Hostage ||
			GameState.GetInstance.currentMission ==  GameState.AllMissions.k_PathwayDocuments){
			startRotation = 240;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_PathwayBackwards_Part2){
			startRotation = 300;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_PathwayToTunnel_Part1 ||
			GameState.GetInstance.currentMission ==  GameState.AllMissions.k_PathwayBlockage){
			startRotation = 55;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_JungleNight_First){
			startRotation = 155;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_JungleNight_Sniper){
			startRotation = 50;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_JungleNight_Getaway){
			startRotation = 200;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_JungleNightStealth_Legendary ||
			GameState.GetInstance.currentMission ==  GameState.AllMissions.k_JungleNight_Endless){
			startRotation = 270;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_CompoundNight_StealthHostage){
			startRotation = 150;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_CompoundNight_Documents){
			startRotation = 270;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_CompoundNight_Boss){
			startRotation = 210;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortFirst){
			startRotation = -90;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortSecond){
			startRotation = 180;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortCollection){
			startRotation = 270;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortSniper){
			startRotation = -90;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortEnemySnipers){
			startRotation = 270;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortSniper2){
			startRotation = 0;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortEnemyBazookas ||
			GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPort_Endless){
			startRotation = 0;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortNight_CarGunners){
			startRotation = -90;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortNight_CarProtect){
			startRotation = 0;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortNight_Flares){
			startRotation = 80;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortNight_Thunder ||
			GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortNight_Endless){
			startRotation = -90;
		}
		else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_SeaPortNight_Escape){
			startRotation = 90;
		} else if(GameState.GetInstance.currentMission ==  GameState.AllMissions.k_Sherdil_M3){
			startRotation = 55;
		}

		// Both the base and the upper body turn by the same amount, so they keep the same facing.
		player.transform.Rotate(0, startRotation, 0);
		playerupper.transform.Rotate(0, startRotation, 0);
		// Runs a quarter second after Start, and so before ResetValues, to switch cameras and
		// apply per-mission fog, materials and lights.
		Invoke("ReAdjustPlayerAndCamAccordingToLevel",0.25f);
	}

	/// <summary>
	/// Begins the mission + who can play after it began
	/// </summary>
	public void BeginMission(float wait=0)
	{
		// k_Peochar_M1 starts with player movement locked through the public disablePlayerMovement
		// flag.
		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
		{
			disablePlayerMovement = true;

		}

		// k_SeaPortSniper is left out of the spawn in Start, so its first wave is spawned here,
		// after its objective is shown and movement is locked.
		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			disablePlayerMovement = true;
			SpawnMissionEnemies();
		}
	

		// FadeInAndBegin runs after wait seconds. Until then missionBegun stays false and Update
		// does not advance waves.
		Invoke("FadeInAndBegin",wait);

		// The stealth and hostage missions get a localized "Recommended Weapon" hint whose timing
		// argument is 7 plus wait; for example, wait 2 passes 9.
		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNightStealth_Legendary ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage)
		{
			string weaponRec =GameState.GetInstance.GetLocalizedString("Recommended Weapon",I2.Loc.LocalizationManager.CurrentLanguage);
			ObjectivesManager.Instance.ShowNotificiationAlert(weaponRec+" = M1911S",7f+wait);
		}
	}

	/// <summary>
	/// Hands the view from the intro camera to the main camera and sets missionBegun, which
	/// together with startEnemySpawn lets Update start advancing waves. The rest shows each
	/// mission's first objective and, depending on the mission, locks player movement or selects
	/// the primary weapon.
	/// </summary>
	void FadeInAndBegin()
	{
		// Needs an object tagged MainCamera with a Camera component. startCam may be null, hence
		// the check.
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled = true;
		if(startCam){
			startCam.enabled = false;
		}
		missionBegun = true;

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper)
		{
			// missionObjectives[0] must exist for each mission handled here. Some missions show
			// its inMapObjective.text and the sea port ones below show its objective string.
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			disablePlayerMovement = true;
		}

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDaySniper_Legendary)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			disablePlayerMovement = true;
		}

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			weapon1.GetComponent<PlayerWeapons>().SelectWeaponPrimary();
		}

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			weapon1.GetComponent<PlayerWeapons>().SelectWeaponPrimary();
		}

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages)
		{
			weapon1.GetComponent<PlayerWeapons>().SelectWeaponPrimary();
		}

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			disablePlayerMovement = true;
		}

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].objective,2f);
			weapon1.GetComponent<PlayerWeapons>().SelectWeaponPrimary();
		}

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemySnipers)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].objective,2f);
			weapon1.GetComponent<PlayerWeapons>().SelectWeaponPrimary();
		}

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemyBazookas)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].objective,2f);
			weapon1.GetComponent<PlayerWeapons>().SelectWeaponPrimary();
		}


		if(GameState.GetInstance.currentMission ==GameState.AllMissions.k_SeaPortSniper2)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			disablePlayerMovement = true;
		}

		if(GameState.GetInstance.currentMission ==GameState.AllMissions.k_SeaPortNight_CarGunners)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			disablePlayerMovement = true;
		}

		if(GameState.GetInstance.currentMission ==GameState.AllMissions.k_SeaPortNight_CarProtect)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
		}

		if(GameState.GetInstance.currentMission ==GameState.AllMissions.k_SeaPortNight_Flares)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			disablePlayerMovement = true;
			// An alarm with index -1 turns every living enemy on the player at once and plays no
			// sound.
			RaiseAlarm (-1);
		}

		if(GameState.GetInstance.currentMission ==GameState.AllMissions.k_SeaPortNight_Thunder)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
		}

		if(GameState.GetInstance.currentMission ==GameState.AllMissions.k_SeaPortNight_Escape)
		{
			ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
			disablePlayerMovement = true;
		}


	}

	/// <summary>
	/// Sets startEnemySpawn, the second gate Update checks, and spawns one pack. Fixed missions
	/// take the wave at currentWaveIndex; endless missions pick any wave of the current sector,
	/// since Random.Range(0, Count) gives 0 to Count-1. Returns the last enemy spawned, or null if
	/// the quota allowed none.
	/// </summary>
	public GameObject SpawnMissionEnemies()
	{
	
		startEnemySpawn = true;

		if(!isEndless)
			spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
		else
		{
			int rand = Random.Range(0,enemyWaves.Count);
			spawnThisEnemyPack = enemyWaves[rand] as ArrayList;
		}

		// k_CompoundDay_Bombers shows the object paired with the current wave, so
		// EnableWithWaveNumber must reach that index; k_CompoundNight_Documents always shows slot
		// 1.
		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Bombers && EnableWithWaveNumber[currentWaveIndex] !=null)
		{
			EnableWithWaveNumber[currentWaveIndex].SetActive(true);
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Documents &&
			EnableWithWaveNumber[1] !=null)
		{
			EnableWithWaveNumber[1].SetActive(true);
		}

		return spawnEnemies(spawnThisEnemyPack);

	}

	/// <summary>
	/// Applies per-mission camera and render settings. Intro-camera missions switch Camera.main off
	/// and startCam on, so startCam must be set for them; then at most one fog and lighting branch
	/// is chosen.
	/// </summary>
	void ReAdjustPlayerAndCamAccordingToLevel()
	{
		Camera cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

		if( GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper)
		{
			// For k_JungleNight_Sniper the intro camera is aimed at the first active object tagged
			// Target1.
			Camera.main.enabled = false;
			startCam.enabled = true;
			startCam.GetComponent<StartCamScript>().AssignStartCameraTarget(GameObject.FindWithTag("Target1").transform);
		}
		
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst)
		{
			Camera.main.enabled = false;
			startCam.enabled = true;
		}
		
		
		// The getaway uses fog, a solid-colour background and a far clip of 100 units, and locks
		// player movement.
		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Getaway)
		{
			RenderSettings.fog = true;
			Camera.main.clearFlags = CameraClearFlags.SolidColor;
			Camera.main.farClipPlane = 100;
			disablePlayerMovement = true;
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayDocuments ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBlockage )
		{
			// mapRenderers and replaceMaterials are parallel arrays: renderer i gets material i,
			// so replaceMaterials needs at least as many entries as mapRenderers.
			for(int i=0;i<mapRenderers.Length;i++)
			{
				mapRenderers[i].material = replaceMaterials[i];
			}
			
			RenderSettings.skybox = replaceSkyBox;
			RenderSettings.ambientSkyColor = ambientReplaceColor;
			
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBackwards_Part1 ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBackwards_Part2 ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part1 ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part2 )
		{
			RenderSettings.fog = true;
			Camera.main.clearFlags = CameraClearFlags.SolidColor;
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemySnipers || 
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper2 ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemyBazookas
		)
		{
			
			// These three missions turn fog off and draw the skybox out to 500 units, using the
			// MainCamera-tagged camera found above.
			RenderSettings.fog = false;
			cam.clearFlags = CameraClearFlags.Skybox;
			cam.farClipPlane =500;
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSecond ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortCollection ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper
	)
		{
			RenderSettings.fog = true;
			RenderSettings.fogStartDistance =20;
			RenderSettings.fogEndDistance =90;
			// Fog and background share the colour (100, 140, 135)/255, about (0.39, 0.55, 0.53),
			// with fog from 20 to 90 units and the far clip at 150.
			RenderSettings.fogColor = new Color(100/255f,140/255f,135/255f);
				
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.backgroundColor = new Color(100/255f,140/255f,135/255f);
			cam.farClipPlane =150;
			
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Flares)
		{
			
			// Dark grey ambient light with a black solid background, and the weapon light switched
			// on.
			RenderSettings.ambientSkyColor = new Color(.24f,.24f,.24f);
			cam.backgroundColor = Color.black;
			cam.clearFlags = CameraClearFlags.SolidColor;

			weaponLight.SetActive(true);
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_CarGunners ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Escape ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Thunder ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_CarProtect
		)
		{

			
			// The night sea port missions switch on weaponLight only when it is assigned.
			if(weaponLight !=null)
				weaponLight.SetActive(true);
		}
		
	}



	void Update () 
	{
		// Mirrors GameState's shouldFinishLevel into a public field every frame, so it can be
		// watched on this component.
		DebugBool = GameState.GetInstance.shouldFinishLevel;

		if(Time.frameCount % 30 == 0)
		{
			//Garbage Collection after every 30 frames
			System.GC.Collect();
		}

		// Waves advance only once missionBegun (set in FadeInAndBegin) and startEnemySpawn (set in
		// SpawnMissionEnemies) are both true. Each branch below uses the same test: the wave's
		// kill count has been reached and a later wave exists. With totalWaves 4 it advances from
		// index 0, 1 and 2 and stops at 3.
		if(missionBegun && startEnemySpawn)
		{
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
			{
				// This class only ever zeroes waveIndexCounter, so a wave ends when whatever
				// raises that public static field brings it up to enemiesInCurrentWave.
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					//Fires Helli Approach
					FindObjectOfType<CargoHelliControl>().stopHeli = false;


					// Zeroing the counter before spawning makes the test above fail on the next
					// frame, so each wave is spawned only once.
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					
					GameObject firstEnemy = spawnEnemies(spawnThisEnemyPack);
					

						// Voice-overs are queued by clip index and delay: wave 1 queues clips 4 to
						// 7 at 1, 5, 11 and 17 seconds. The branches are tested in order, so with
						// totalWaves 4, reaching wave 2 plays the wave-2 clips and not clip 15.
						if(currentWaveIndex == 1)
						{
							LevelSoundManager.Instance.PlayLevelAVoiceOver(4,1f);
							LevelSoundManager.Instance.PlayLevelAVoiceOver(5,1+4f);
							LevelSoundManager.Instance.PlayLevelAVoiceOver(6,1+10f);
							LevelSoundManager.Instance.PlayLevelAVoiceOver(7,1+16f);
						}
						else if(currentWaveIndex == 2)
						{
							LevelSoundManager.Instance.PlayLevelAVoiceOver(11,1+4f);
							LevelSoundManager.Instance.PlayLevelAVoiceOver(12,1+8f);
					
						}
						else if(currentWaveIndex == totalWaves-2)
						{
							LevelSoundManager.Instance.PlayLevelAVoiceOver(15,1+0f);
						}
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M2)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					// In k_Peochar_M2, leaving wave 2 completes objective 0.
					if(currentWaveIndex == 2)
					{
						ObjectivesManager.Instance.ObjectiveCompleted(0);
					}

					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
				}
			}


			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M3)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					// In k_Peochar_M3 the repository for the wave just cleared is shown before the
					// index moves on, so weaponObjects needs an entry for every wave but the last.
					WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex].gameObject.SetActive(true);
					waveIndexCounter=0;
					currentWaveIndex ++;

					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);

				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					// k_Peochar_M4 alternates. After an even wave the next lab's repository
					// weaponObjects[index/2] is shown (wave 0 gives slot 0, wave 2 gives slot 1);
					// after an odd wave only a clear-the-area message appears.
					if(currentWaveIndex %2 == 0){
					

						WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex/2].gameObject.SetActive(true);
						ObjectivesManager.Instance.ShowNotificiationAlert ("Approach the next lab",1f);
						ObjectivesManager.Instance.ShowNotificiationAlert ("Destroy all enemy ammunition supplies",7);

					} else{
						
							ObjectivesManager.Instance.ShowNotificiationAlert ("Eliminate surronding enemies ",1f);
					}

					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
					
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M4)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					// Random.Range(1, 100) on ints returns 1 to 99, so 49 of its 99 values pick
					// the first message.
					if(Random.Range(1,100) < 50)
						ObjectivesManager.Instance.ShowNotificiationAlert ("Another terrorists group spotted. Clear area!",2f);
					else
						ObjectivesManager.Instance.ShowNotificiationAlert ("More hostile threats in area. Eliminate all!",2f);
					
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);

					// In k_Sherdil_M4 the new wave's repository is shown when its slot is filled;
					// weaponObjects needs a slot for every wave index reached.
					if( WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex] != null){
						WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex].gameObject.SetActive(true);
						
					}
					
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					if(Random.Range(1,100) < 50)
						ObjectivesManager.Instance.ShowNotificiationAlert ("Another terrorists group spotted. Clear area!",2f);
					else
						ObjectivesManager.Instance.ShowNotificiationAlert ("More hostile threats in area. Eliminate all!",2f);
					
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
					
					// k_Sherdil_M3 checks the array length first, so waves past the end of
					// weaponObjects simply have no repository.
					if(currentWaveIndex<WeaponRepositoryManager.Instance.weaponObjects.Length &&
						WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex] != null){
						WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex].gameObject.SetActive(true);
						
					}
					
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{

					// k_TunnelBombs holds the next wave until every bomb of the current wave is
					// defused, then arms the bombs for the new wave.
					if(BombManager.Instance.AllBombsDiffusedForWave(currentWaveIndex))
					{
					if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
					{
						waveIndexCounter=0;
						currentWaveIndex ++;
						
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
						
						BombManager.Instance.ActivateBombs(currentWaveIndex);
					}					
					}
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					// The hostage missions hold the next wave until all hostages of the current
					// wave are saved, then activate the hostages for the new wave index.
					if(HostageManager.Instance.AllHostagesSavedForWave(currentWaveIndex))
					{
					if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
					{
						waveIndexCounter=0;
						currentWaveIndex ++;
						
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
						
						HostageManager.Instance.ActivateHostages(currentWaveIndex);
					}	
					}
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelHostages_Legendary)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					if(HostageManager.Instance.AllHostagesSavedForWave(currentWaveIndex))
					{
					if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
					{
						waveIndexCounter=0;
						currentWaveIndex ++;
						
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
						
						HostageManager.Instance.ActivateHostages(currentWaveIndex);
					}	
					}
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_StealthHostage)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					if(HostageManager.Instance.AllHostagesSavedForWave(currentWaveIndex))
					{
					if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
					{
						waveIndexCounter=0;
						currentWaveIndex ++;
						
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
						
						HostageManager.Instance.ActivateHostages(currentWaveIndex);
					}	
					}
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage)
			{
				// k_PathwayRescue_Hostage needs its hostages saved only on wave 0; from wave 1 on,
				// each wave advances as soon as its kill count is reached.
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex==0)
				{
					if(HostageManager.Instance.AllHostagesSavedForWave(currentWaveIndex))
					{
					if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
					{
						waveIndexCounter=0;
						currentWaveIndex ++;
						
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
					}	
					}
				}
				else if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDark ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners ||
					GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part1||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part2||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Flares||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Thunder
			)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);

					// The alert depends on the mission: k_CompoundDay_Bombers aside,
					// k_CompoundDay_Gunners warns about gunners unless the new wave is the last,
					// k_PathwayToTunnel_Part1 warns about mines on reaching wave 1, and the rest
					// pick one of two random messages, k_CompoundNight_Boss also playing clip 1.
					if(currentWaveIndex > 0)
					{

						if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners &&
							currentWaveIndex < enemyWaves.Count-1){
							ObjectivesManager.Instance.ShowNotificiationAlert ("More gunners spotted on radar. Eliminate all!",2f);
							LevelSoundManager.Instance.PlayLevelAVoiceOver(1,1);
						}else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part1 &&
							currentWaveIndex == 1){
							LevelSoundManager.Instance.PlayLevelAVoiceOver(3,2);
						ObjectivesManager.Instance.ShowNotificiationAlert ("Do not step on the land mines!!",2f);
						}
						else
						{
							if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss)
							{
								LevelSoundManager.Instance.PlayLevelAVoiceOver(1,1);
							}
						
							if(Random.Range(1,100) < 50)
								ObjectivesManager.Instance.ShowNotificiationAlert ("Another terrorists group spotted. Clear area!",2f);
							else
								ObjectivesManager.Instance.ShowNotificiationAlert ("More hostile threats in area. Eliminate all!",2f);
						}
					}
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayBlockage)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
					
					
					// When k_PathwayBlockage reaches wave 3, checkpoint EnableWithWaveNumber[0] is
					// shown and enabled with a timer value of 140, the GPS indicator points at it,
					// and objective 2 is announced.
					if(currentWaveIndex == 3)
					{
						EnableWithWaveNumber[0].SetActive(true);
						EnableWithWaveNumber[0].GetComponent<Checkpoint>().Enable();
						EnableWithWaveNumber[0].GetComponent<Checkpoint>().EnableTimer(140);
						GPSIndicator.Instance.EnableGPSIndicator(EnableWithWaveNumber[0].transform);
						ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[2].objective,2f);
					}

				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Bombers)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);

					if(currentWaveIndex == 0)
					{
						if(EnableWithWaveNumber[currentWaveIndex] !=null )
						{
							if(!EnableWithWaveNumber[currentWaveIndex].activeSelf)
							{
								EnableWithWaveNumber[currentWaveIndex].SetActive(true);
							}
						}
					}else if(currentWaveIndex == 1)
					{
						// k_CompoundDay_Bombers announces more bombers only on reaching wave 1.
						ObjectivesManager.Instance.ShowNotificiationAlert ("More Bombers Approaching. Eliminate all!",2f);
						
					}
					
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
					
					// In k_JungleNight_First, reaching the last wave shows its paired object with
					// a GPS marker, stops the level sound effect, plays clip 2 and completes
					// objective 1; reaching wave 1 hides object 0 and starts sound effect 1.
					if(currentWaveIndex == totalWaves-1)
					{
						EnableWithWaveNumber[currentWaveIndex].SetActive(true);
						GPSIndicator.Instance.EnableGPSIndicator(EnableWithWaveNumber[currentWaveIndex].transform);
						
						LevelSoundManager.Instance.StopLevelASoundEffect();
						LevelSoundManager.Instance.PlayLevelAVoiceOver(2,2+1f);

						ObjectivesManager.Instance.ObjectiveCompleted(1);
						ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[2].objective,2f);
					}else if(currentWaveIndex == 1)
					{
						EnableWithWaveNumber[0].SetActive(false);
						LevelSoundManager.Instance.PlayLevelASoundEffect(1,true, 2f);
					}
					
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Getaway)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					// k_JungleNight_Getaway pauses at index totalWaves-3 while holdLastWave is
					// true; once the flag is false it spawns the next wave and shows its paired
					// object. With totalWaves 5 the pause is at index 2 and the object shown is
					// EnableWithWaveNumber[3].
					if(currentWaveIndex == totalWaves-3)
					{

						if(!holdLastWave)
						{
							waveIndexCounter=0;
							currentWaveIndex ++;
							
							spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
							spawnEnemies(spawnThisEnemyPack);
							
							EnableWithWaveNumber[currentWaveIndex].SetActive(true);
						}
					}
					else
					{
						waveIndexCounter=0;
						currentWaveIndex ++;
						
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
					}
					
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDaySniper_Legendary)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					
					// Clearing wave 1 sets holdLastWave and, since the index is not 2, still
					// advances to wave 2. At wave 2 the held state shows object 2 once, guarded by
					// activeSelf, and frees movement. When holdLastWave is cleared, wave 3 spawns,
					// object 2 hides, movement locks again and the GPS marker goes off.
					if(currentWaveIndex == 1)
					{							
						holdLastWave = true;		
					}
					if(currentWaveIndex == 2)
					{
						if(holdLastWave)
						{
							if(!EnableWithWaveNumber[2].activeSelf)
							{
								EnableWithWaveNumber[2].SetActive(true);
								GPSIndicator.Instance.EnableGPSIndicator(EnableWithWaveNumber[2].transform);
								disablePlayerMovement = false;
								ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[1].objective,0.25f);
							}
						}
						else
						{

							ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].inMapObjective.text,1f);
							LevelSoundManager.Instance.PlayLevelAVoiceOver(3,1f);

							waveIndexCounter=0;
							currentWaveIndex ++;
							
							spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
							spawnEnemies(spawnThisEnemyPack);


							EnableWithWaveNumber[2].SetActive(false);
							disablePlayerMovement = true;

							GPSIndicator.Instance.DisableGPSIndicator();
						}
					}
					else
					{

						waveIndexCounter=0;
						currentWaveIndex ++;
						
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
					}
					
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Documents)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					// k_CompoundNight_Documents advances from wave 0 to 1 and then holds: it
					// completes objective 0, announces objective 1 and enables the checkpoint's
					// children. ForceNextWave(2) later moves it to wave 2.
					if(!holdLastWave)
					{
						waveIndexCounter=0;
						currentWaveIndex ++;
						
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
					}

					if(!holdLastWave && currentWaveIndex==1)
					{
						ObjectivesManager.Instance.ObjectiveCompleted(0);
						ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[1].objective,1f);
						holdLastWave = true;
						EnableWithWaveNumber[1].GetComponent<Checkpoint>().EnableChildren();
						
						GPSIndicator.Instance.EnableGPSIndicator(EnableWithWaveNumber[1].transform);
					}
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayDocuments)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelCollection)
			{		
				// Both tunnel missions stop advancing here while holdLastWave is true;
				// ForceNextWave and ForceNextWaveRepeated move the wave on without checking that
				// flag.
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1 && !holdLastWave)
				{

					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDestruction)
			{		
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1 && !holdLastWave)
				{
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
						// k_SeaPortFirst shows the repository one slot ahead of the wave just
						// cleared, so clearing wave 0 shows weaponObjects[1].
						WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex+1].gameObject.SetActive(true);
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					spawnEnemies(spawnThisEnemyPack);
				
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortCollection)
			{		
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{	
					// k_SeaPortCollection holds at index totalWaves-2 until holdLastWave is
					// cleared, with one alert there guarded by callOnce. With totalWaves 4:
					// reaching wave 1 shows object 1 and sets the hold; wave 1 still advances to
					// 2; at 2 the alert shows objective 0 and waits; once released, wave 3 spawns
					// and its object, GPS marker and objective 1 appear.
					if(currentWaveIndex == totalWaves-2 && !callOnce)
					{
						callOnce = true;
						if(!holdLastWave){
							ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[1].objective,1f);
						}	
						else {
							ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[0].objective,1f);
						}
					}

					if( currentWaveIndex < totalWaves-2 ||
						(currentWaveIndex == totalWaves-2 &&  !holdLastWave))
					{
						waveIndexCounter=0;
						currentWaveIndex ++;
						
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
					}

					if(currentWaveIndex == totalWaves-1)
					{
						EnableWithWaveNumber[currentWaveIndex].SetActive(true);
						GPSIndicator.Instance.EnableGPSIndicator(EnableWithWaveNumber[currentWaveIndex].transform);
						
										
						ObjectivesManager.Instance.ShowNotificiationAlert (ObjectivesManager.Instance.missionObjectives[1].objective,2f);
					}
					else if(currentWaveIndex == 1)
					{
						EnableWithWaveNumber[currentWaveIndex].SetActive(true);

						holdLastWave = true;
					}
				}
			}
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_CarProtect ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Escape)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
						if(Random.Range(1,100) < 50)
							ObjectivesManager.Instance.ShowNotificiationAlert ("Another terrorists group spotted. Clear area!",2f);
						else
							ObjectivesManager.Instance.ShowNotificiationAlert ("More hostile threats in area. Eliminate all!",2f);
						// The night car missions restart the first active Car-tagged object by
						// clearing its CarAI.stop before the next wave spawns, so such an object
						// with CarAI must exist.
						ai = GameObject.FindWithTag("Car").GetComponent<CarAI>();
						ai.stop=false;
						print("HEREEEEE");
						waveIndexCounter=0;
						currentWaveIndex ++;
						spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
						spawnEnemies(spawnThisEnemyPack);
				}
			}else if(isEndless)
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
				
					if(Random.Range(1,100) < 50)
						ObjectivesManager.Instance.ShowNotificiationAlert ("Another terrorists group spotted. Clear area!",2f);
					else
						ObjectivesManager.Instance.ShowNotificiationAlert ("More hostile threats in area. Eliminate all!",2f);

					waveIndexCounter=0;
					currentWaveIndex ++;
					
					// Endless waves pick the nearest sector again each time, measured from player1
					// rather than player as in Start, then spawn a random wave from that sector.
					GameState.SectorData nearestSector = null;
					foreach(GameState.SectorData sd  in endlessData)
					{
						if(nearestSector ==null)
							nearestSector = sd;
						else if(Vector3.Distance(player1.transform.position,nearestSector.cornerPosition) > Vector3.Distance(player1.transform.position,sd.cornerPosition) )
							nearestSector = sd;
					}

					enemyWaves = nearestSector.randomWaves;
					int rand = Random.Range(0,enemyWaves.Count);
				
					spawnThisEnemyPack = enemyWaves[rand] as ArrayList;
			
					spawnEnemies(spawnThisEnemyPack);
				}
			}
		
			
			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					
					
					if(Random.Range(1,100) < 50)
						ObjectivesManager.Instance.ShowNotificiationAlert ("Another terrorists group spotted. Clear area!",2f);
					else
						ObjectivesManager.Instance.ShowNotificiationAlert ("More hostile threats in area. Eliminate all!",2f);
					
					waveIndexCounter=0;
					currentWaveIndex ++;
				
					// k_Sherdil_M2 moves TankTargetManager to its next waypoint group before each
					// new wave spawns.
					TankTargetManager.Instance.IncrementCoopWayPointGroup();
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					
					spawnEnemies(spawnThisEnemyPack);
					
				}
			}

			else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3)
			{	
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					WeaponRepositoryManager.Instance.weaponObjects[currentWaveIndex].gameObject.SetActive(true);
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					
					spawnEnemies(spawnThisEnemyPack);
					
				}
			}
			else
			{
				if(waveIndexCounter==enemiesInCurrentWave && currentWaveIndex<totalWaves-1)
				{
					if(Random.Range(1,100) < 50)
						ObjectivesManager.Instance.ShowNotificiationAlert ("Another terrorists group spotted. Clear area!",2f);
					else
						ObjectivesManager.Instance.ShowNotificiationAlert ("More hostile threats in area. Eliminate all!",2f);
					
					// In the default branch, k_JungleNightStealth_Legendary also plays voice-over
					// clip 1.
					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNightStealth_Legendary)
					{
						LevelSoundManager.Instance.PlayLevelAVoiceOver(1,0);
					}
					
					waveIndexCounter=0;
					currentWaveIndex ++;
					
					spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
					
					spawnEnemies(spawnThisEnemyPack);
				}


			}

			// Runs after the wave logic above, which zeroes waveIndexCounter whenever it advances,
			// so this mostly fires when a hostage mission cannot advance, such as on its last wave
			// or while waiting for hostages. It then frees every hostage still in the k_alive
			// state for HostageManager's current wave.
			if(GameState.GetInstance.IsHostageMission())
			{
				//Checking hostages status
				if(waveIndexCounter==enemiesInCurrentWave)
				{
					if(HostageManager.Instance)
					{
				if(!HostageManager.Instance.AllHostagesSavedForWave(HostageManager.Instance.currentWave))
				{
						foreach(HostageScript hs in HostageManager.Instance.hostages[HostageManager.Instance.currentWave])
						{

							if(hs.hostageState == HostageScript.HostageState.k_alive)
							{
								hs.ReleaseHostage();

							}
						}
				}

				}
				}
			}
		}
			
			
			
		// Holding Left Shift and releasing K kills every EnemySoldier not under DeadBodies and not
		// inside a CoopAI, then every gunner and sniper that still has an Animator child. Each
		// tagged object needs a parent, since the parent's name is logged.
		if(Input.GetKey(KeyCode.LeftShift) && Input.GetKeyUp(KeyCode.K))
		{
			GameObject[] allKillableObjs = GameObject.FindGameObjectsWithTag("EnemySoldier");
			foreach(GameObject go in allKillableObjs)
			{
				Debug.Log("My Name = "+go.name+" , My Parent = "+go.transform.parent.name);
				if(go.transform.parent.name != "DeadBodies")
				{
					if(go.GetComponentInParent<CoopAI>() == null)
					{
						if(go.GetComponentInParent<CharacterDamage>())
							go.GetComponentInParent<CharacterDamage>().Die();
					}
				}
			}

			allKillableObjs = GameObject.FindGameObjectsWithTag("EnemyGunner");
			foreach(GameObject go in allKillableObjs)
			{
				Debug.Log("My Name = "+go.name+" , My Parent = "+go.transform.parent.name);

				if(go.transform.GetComponentInChildren<Animator>())
				{
					go.GetComponentInParent<EnemyGunnerAI>().Die();
				}
			}

			allKillableObjs = GameObject.FindGameObjectsWithTag("EnemySniper");
			foreach(GameObject go in allKillableObjs)
			{
				Debug.Log("My Name = "+go.name+" , My Parent = "+go.transform.parent.name);
				
				if(go.transform.GetComponentInChildren<Animator>())
				{
					go.GetComponentInParent<EnemySniperAI>().Die();
				}
			}

		}

		// Pressing T opens GUIManagerInGame's laser designator view.
		if(Input.GetKeyDown(KeyCode.T))
		{
			GUIManagerInGame.Instance.EnableLaserDesignaterView();
		}
	}

	/// <summary>
	/// Acts only when the current wave is num-1, so repeated calls with the same num do nothing
	/// after the first. Example: ForceNextWave(2) at wave 1 moves to wave 2 and spawns it; at wave
	/// 0 or 2 it is ignored. It does not check holdLastWave or the kill count.
	/// </summary>
	public void ForceNextWave(int num)
	{
		if(currentWaveIndex==num-1 )
		{
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelCollection)
			{
				// k_TunnelCollection adds the held-out wave back to the quota when forced from
				// wave 1, so those enemies can spawn and must die.
				if(currentWaveIndex == 1)
				{
					enemiesShouldDie+=lastWaveCount;
				}
			}

			waveIndexCounter=0;
			currentWaveIndex ++;
			
			
			spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
			spawnEnemies(spawnThisEnemyPack);

			// k_CompoundNight_Documents reaching wave 2 shows object 2 with a GPS marker,
			// completes objective 1 and announces objective 2.
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Documents && currentWaveIndex == 2)
			{
				EnableWithWaveNumber[2].SetActive(true);
				GPSIndicator.Instance.EnableGPSIndicator(EnableWithWaveNumber[2].transform);

				ObjectivesManager.Instance.ObjectiveCompleted(1);
				ObjectivesManager.Instance.ShowNotificiationAlert(ObjectivesManager.Instance.missionObjectives[2].objective,1f);

			}

		}
	}

	/// <summary>
	/// Like ForceNextWave, but it spawns wave num again every time it is called while already at
	/// num, adding lastWaveCount to the quota each time. Example: at wave 0, calling with 1 twice
	/// spawns wave 1 twice and raises enemiesShouldDie by twice lastWaveCount.
	/// </summary>
	public void ForceNextWaveRepeated(int num)
	{
		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelDestruction)
		{
			// k_TunnelDestruction ignores the call while the entry point reports before but not
			// after.
			if(this.tunnelMapEntryPoint.isBeforePoint&&!this.tunnelMapEntryPoint.isAfterPoint)
			{
				return;
			}
		}

		if(currentWaveIndex == num-1)
		{
			currentWaveIndex++;
		}
		if(currentWaveIndex==num)
		{
			enemiesShouldDie+=lastWaveCount;
			
			waveIndexCounter=0;
			
			
			spawnThisEnemyPack = enemyWaves[currentWaveIndex] as ArrayList;
			spawnEnemies(spawnThisEnemyPack);
		}
	}


	/// <summary>
	/// Spawns at most one enemy per slot of the pack and sets enemiesInCurrentWave to the slot
	/// count, which Update compares with waveIndexCounter even when the quota lets fewer spawn.
	/// </summary>
	GameObject spawnEnemies(ArrayList enemies)
	{
		enemiesSpawnCount = 0;
		int totalEnemiesThisWave = enemies.Count;
		if(isEndless)
		{
			// Endless waves have step + 3 slots, for example 5 at wave index 5 (step 2); the pack
			// needs at least that many entries, since enemies[i] is read for every slot.
			int endlessStep = GetEndlessWaveStep();
			totalEnemiesThisWave = endlessStep+3; 
		}
		enemiesInCurrentWave = totalEnemiesThisWave;
		GameObject spawnedGO = null;
		for(int i =0;i<totalEnemiesThisWave;i++)
		{
			// enemiesSpawnCount becomes the 1-based slot number that GetEndlessDifficulty reads.
			enemiesSpawnCount++;
			Debug.Log("COUNT ="+i);
			// A slot spawns only while the mission quota enemiesShouldDie minus enemiesGenerated
			// allows it. Example: quota 10 with 8 already generated lets only the first 2 slots
			// spawn.
			if(i+1<= enemiesShouldDie-enemiesGenerated)
			{

				Hashtable enemy = enemies[i] as Hashtable;
				string ter_diff = (string)enemy["difficulty"];


				if(isEndless)
				{
					ter_diff = GetEndlessDifficulty();
				}

				// Prefab index by difficulty substring, tested in order: Gunner 5, Suicide 3, an
				// entry with "isTutorial" 0, Sniper 6, Bazooka 7, Cover a random 8 to 10 (11 in
				// the listed Peochar, Sherdil and Ladha missions), anything else a random 0, 1, 2
				// or 4. A tutorial entry naming Sniper still gets 0. terrorists needs at least 12
				// prefabs.
				int terroristPrefabIndex = 0;
				if(ter_diff.Contains("Gunner"))
				{
					terroristPrefabIndex = 5;
				}
				else if(ter_diff.Contains("Suicide"))
				{
					terroristPrefabIndex = 3;	
				}else if(enemy.ContainsKey("isTutorial"))
				{
					terroristPrefabIndex = 0;
				}else if(ter_diff.Contains("Sniper"))
				{
					terroristPrefabIndex = 6;
				}else if(ter_diff.Contains("Bazooka"))
				{
					terroristPrefabIndex = 7;
				}else if(ter_diff.Contains("Cover"))
				{
					int[] arr = {8,9,10};
					terroristPrefabIndex = arr[Random.Range(0,arr.Length)];
					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1||
						GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M2||
						GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M3||
						GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4||
						GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M1|| 
					   GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2||
					   GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M3||
					   GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M4||
					   GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1||
					   GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M2){
						terroristPrefabIndex = 11;
						
					}
				}
				else
				{
					int[] arr = {0,1,2,4};
					terroristPrefabIndex = arr[Random.Range(0,arr.Length)];
				}
				

				// An entry with "allPositions" spawns at a random one of its listed spots, each a
				// Hashtable with a "position" string and an optional "rotation"; otherwise the
				// entry's own "position" is used. GameState.ParseVector3 reads both, and the
				// rotation is applied as local Euler angles after Instantiate.
				Vector3 pos = Vector3.zero;
				ArrayList positionArray = null;
				if(enemy.ContainsKey("allPositions"))
				{
					positionArray = enemy["allPositions"] as ArrayList; 
					Hashtable tempHash = positionArray[Random.Range(0,positionArray.Count)] as Hashtable;
					
					string currentPos = (string)tempHash["position"];
					
					pos = GameState.GetInstance.ParseVector3(currentPos);
					
					spawnedGO = Instantiate(terrorists[terroristPrefabIndex], pos, Quaternion.identity);
					
					if(tempHash.ContainsKey("rotation"))
					{
						string rotation = (string)tempHash["rotation"];
						
						spawnedGO.transform.localEulerAngles = GameState.GetInstance.ParseVector3(rotation);}
					
				}
				else
				{
					string currentPos = (string)enemy["position"];
					
					pos = GameState.GetInstance.ParseVector3(currentPos);
					
					spawnedGO = Instantiate(terrorists[terroristPrefabIndex], pos, Quaternion.identity);
					
					if(enemy.ContainsKey("rotation"))
					{
						string rotation = (string)enemy["rotation"];
						
						spawnedGO.transform.localEulerAngles = GameState.GetInstance.ParseVector3(rotation);}
					
				}

				// Every enemy in k_Ladha_M1 is scaled to 1.75 on each axis.
				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1)
				{
					spawnedGO.transform.localScale = new Vector3(1.75f,1.75f,1.75f);
				}

				AssignEnemyProperties(spawnedGO,enemy);
				
				generatedInThisWave++;


			}
			
			// The wave's spawn tally is added to enemiesGenerated when the loop reaches the pack's
			// last entry.
			if(i+1 == enemies.Count)
			{

				enemiesGenerated+=generatedInThisWave;
							
				generatedInThisWave = 0;
			}
		}
		
		return spawnedGO;
	}

	/// <summary>
	/// Configures one spawned enemy from its data entry. Gunners and snipers get their stats and
	/// return early. All others get health and attack stats, then either the cover or bazooka setup
	/// on EnemyAINew, which returns, or grenade, range and target setup on EnemyAI followed by
	/// patrol data.
	/// </summary>
	void AssignEnemyProperties(GameObject gO, Hashtable enemyData)
	{
		string tempDifficulty = (string)enemyData["difficulty"];

		Hashtable diffHash = null;
		string targetTag;

		// "Custom" is matched exactly and uses the entry's own stat table, skipping the endless
		// override; any other name is looked up in the presets, replaced by the endless pick in
		// endless missions.
		if(tempDifficulty == "Custom")
		{
			diffHash = enemyData[tempDifficulty] as Hashtable;
		}
		else
		{
			if(isEndless)
			{
				tempDifficulty = GetEndlessDifficulty();
			}
		
			diffHash = terroristsPresets[tempDifficulty]as Hashtable;
		}
		

			// Every preset needs Damage, Attack and AI tables. Decimals are parsed with the
			// invariant culture, so "0.5" reads the same on any device locale; whole numbers use
			// plain int.Parse.
			Hashtable damageHash = diffHash["Damage"] as Hashtable;

			int tempHealth = int.Parse((string)damageHash["HP"]);
			
			
			Hashtable attackHash = diffHash["Attack"] as Hashtable;
			
			int tempBurstShots = int.Parse((string)attackHash["BurstShots"]);
			float tempDamage = float.Parse((string)attackHash["DMG"], CultureInfo.InvariantCulture);
			float tempDamageX = float.Parse((string)attackHash["DistanceDMGX"], CultureInfo.InvariantCulture);
			float tempFireRate = float.Parse((string)attackHash["FireRate"], CultureInfo.InvariantCulture);
			float tempAccuracy = float.Parse((string)attackHash["Accuracy"], CultureInfo.InvariantCulture);

			
			Hashtable aiHash = diffHash["AI"] as Hashtable;
			
			int tempShootRange = int.Parse((string)aiHash["ShootRange"]);
			int tempActivateRange = int.Parse((string)aiHash["ActivateRange"]);
			int tempListenRange = int.Parse((string)aiHash["ListenRange"]);
			
			NPCAttack npcAttack = gO.GetComponent<NPCAttack>();
			
			CharacterDamage cDamage = gO.GetComponent<CharacterDamage>();
			
			EnemyAI eAI = gO.GetComponent<EnemyAI>();
		
		
		// Gunners take HP, damage, damage X, fire rate, accuracy and shoot range from the preset,
		// plus the entry's "targetTag", and return before patrol setup.
		if(tempDifficulty.Contains("Gunner"))
		{
			EnemyGunnerAI currentGunner = gO.GetComponentInChildren<EnemyGunnerAI>();
			
			currentGunner.hitPoints = tempHealth;
			currentGunner.damage = tempDamage;
			currentGunner.damageX = tempDamageX;
			currentGunner.fireRate = tempFireRate;
			currentGunner.accuracy = tempAccuracy;
			currentGunner.shootRange = tempShootRange;
			
			targetTag =(string)enemyData["targetTag"];

			currentGunner.targetTag = targetTag;

			// k_Peochar_M1 and k_Sherdil_M2 roll a new gunner shoot range: 105 to 124 and 40 to
			// 59, since int Random.Range leaves out its upper bound.
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
			{
				currentGunner.shootRange =Random.Range(105,125);
			}
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2)
			{
				currentGunner.shootRange =Random.Range(40,60);
				currentGunner.gunRigidbodiesOnDie = true;
			}

			// Minimap icons follow spotterEnabled, which starts true; EnableSpotter updates
			// enemies already alive.
			if(spotterEnabled)
				currentGunner.gameObject.GetComponent<bl_MiniMapItem>().hideIcon = false;
			else
				currentGunner.gameObject.GetComponent<bl_MiniMapItem>().hideIcon = true;


			if(spotterEnabledPeochar)
			{
				currentGunner.enemyMarker.SetActive(true);
			}



			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
			{
				currentGunner.SetTarget(targetTag);
			}
			return;
		}	
		else if(tempDifficulty.Contains("Sniper"))
		{
			
			// Snipers copy the same stats onto EnemySniperAI and also return before patrol setup.
			EnemySniperAI currentSniper = gO.GetComponentInChildren<EnemySniperAI>();
			
			currentSniper.hitPoints = tempHealth;
			currentSniper.damage = tempDamage;
			currentSniper.damageX = tempDamageX;
			currentSniper.fireRate = tempFireRate;
			currentSniper.accuracy = tempAccuracy;
			currentSniper.shootRange = tempShootRange;
			return;
		}else if(tempDifficulty.Contains("Suicide"))
		{
			// Suicide bombers read ExplodeTimer from the AI table and BlastRadius from the Attack
			// table, the radius going to the GrenadeScript on the same object.
			float tempTimer = float.Parse((string)aiHash["ExplodeTimer"], CultureInfo.InvariantCulture);
			float tempRadius = float.Parse((string)attackHash["BlastRadius"], CultureInfo.InvariantCulture);
			eAI.isSuicideBomber = true;
			
			eAI.suicideTimer = tempTimer;
			
			GrenadeScript gScript = gO.GetComponent<GrenadeScript>();
			
			gScript.radius = tempRadius;
		}
		else if(tempDifficulty.Contains("Static"))
		{
			// Static and Stealth set flags on EnemyAI; Stealth presets must include "ViewAngle".
			eAI.isStaticEnemy = true;
		}
		else if(tempDifficulty.Contains("Stealth"))
		{
			eAI.isStealthMode = true;
			float tempViewAngle = float.Parse((string)aiHash["ViewAngle"], CultureInfo.InvariantCulture);
			eAI.viewAngle = tempViewAngle;
		}
		
			// These AI values are read for every remaining type, so their presets need
			// ShootDurationMin, ShootDurationMax, StopDistance, DeathAlertRadius and Speed.
			float tempShootDurationMin = float.Parse((string)aiHash["ShootDurationMin"], CultureInfo.InvariantCulture);
			float tempShootDurationMax = float.Parse((string)aiHash["ShootDurationMax"], CultureInfo.InvariantCulture);
			int tempStopDistance = int.Parse((string)aiHash["StopDistance"]);
			int tempDeathAlertRadius = int.Parse((string)aiHash["DeathAlertRadius"]);
			float tempSpeed = float.Parse((string)aiHash["Speed"], CultureInfo.InvariantCulture);

			cDamage.hitPoints = tempHealth;
			npcAttack.burstShots = tempBurstShots;
			npcAttack.damage = tempDamage;
			npcAttack.damageX = tempDamageX;
			npcAttack.fireRate = tempFireRate;
			npcAttack.accuracy = tempAccuracy;

			if(tempDifficulty.Contains("Bazooka"))
			{
				BazookaFire bFire = gO.GetComponent<BazookaFire>();
				bFire.accuracy = tempAccuracy;
	
				// The first bazooka enemy spawned on a device fires with accuracy 100; the
				// PlayerPrefs key BazookaFireFirst is then saved as 1 and stays so in later
				// sessions.
				if(PlayerPrefs.GetInt("BazookaFireFirst",0)==0)
				{
					bFire.accuracy = 100;

					PlayerPrefs.SetInt("BazookaFireFirst",1);
					PlayerPrefs.Save();
				}

				// In k_Ladha_M1 bazookas always get accuracy 100 and force 12.85.
				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1){
					bFire.accuracy = 100;
					bFire.force = 12.85f;

				}
			}
			
			if(tempDifficulty.Contains("Cover")||tempDifficulty.Contains("Bazooka"))
			{

				// Cover and bazooka presets also need burstsInCover, minBurstsInCover, stayInCover
				// and percentageCoverRange.
				int tempBurstsInCover = int.Parse((string)aiHash["burstsInCover"]);
				int tempMinBurstsInCover = int.Parse((string)aiHash["minBurstsInCover"]);
				float tempStayInCover= float.Parse((string)aiHash["stayInCover"], CultureInfo.InvariantCulture);

				float tempPercentCovRange= float.Parse((string)aiHash["percentageCoverRange"], CultureInfo.InvariantCulture);

				EnemyAINew currentCoveringTerrorist = gO.GetComponentInChildren<EnemyAINew>();
				
				currentCoveringTerrorist.shootRange = tempShootRange;
				currentCoveringTerrorist.attackRange = tempActivateRange;
				currentCoveringTerrorist.listenRange = tempListenRange;
				currentCoveringTerrorist.deathRange = tempDeathAlertRadius;
				currentCoveringTerrorist.shootDurationMin = tempShootDurationMin;
				currentCoveringTerrorist.shootDurationMax = tempShootDurationMax;
				currentCoveringTerrorist.dontComeCloserRange = tempStopDistance;
				currentCoveringTerrorist.runSpeed = tempSpeed;
				currentCoveringTerrorist.maxBurstsInCover = tempBurstsInCover;
				currentCoveringTerrorist.minBurstsInCover = tempMinBurstsInCover;
				currentCoveringTerrorist.coverTime = tempStayInCover;
				currentCoveringTerrorist.minCoverPercentage = tempPercentCovRange;
				
				//Check for static enemies

				if(enemyData.ContainsKey("isStatic"))
				{
					// "isStatic" equal to "1" makes the enemy static; any other value clears the
					// flag.
					string isStatic = (string)enemyData["isStatic"];
					currentCoveringTerrorist.isStaticEnemy = (isStatic=="1")? true:false;
				}

				// staticType must name an EnemyAINew.StaticType member exactly, since Enum.Parse
				// throws otherwise; the animator controller is then switched for that type.
				if(currentCoveringTerrorist.isStaticEnemy && enemyData.ContainsKey("staticType"))
				{
					string tempCastType = (string)enemyData["staticType"];
					currentCoveringTerrorist.staticEnemyType = (EnemyAINew.StaticType)System.Enum.Parse(typeof(EnemyAINew.StaticType),tempCastType);
					
					currentCoveringTerrorist.ChangeAnimatorController();
				}
				
				// The target defaults to "Player"; the entry's targetTag is used only while no
				// alarm has been raised.
				targetTag = "Player";
			
				if(enemyData.ContainsKey("targetTag") || alarmRaised)
				{
					if(alarmRaised){
						targetTag = "Player";
					}else
					{
						targetTag = (string)enemyData["targetTag"];
					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper)
						{
							currentCoveringTerrorist.enemyMarker.SetActive(true);
						}
					}
				}

				if(aiHash.ContainsKey("viewAngle")){
					
					currentCoveringTerrorist.viewAngle= float.Parse((string)aiHash["viewAngle"], CultureInfo.InvariantCulture);
				}

				// Ranges are rolled with int Random.Range, which leaves out the upper bound, so 75
				// to 85 yields 75 to 84.
				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
				{
					//Soften Them Even More
						currentCoveringTerrorist.attackRange =Random.Range(75,85);
						currentCoveringTerrorist.shootRange =Random.Range(100,120);
				}

				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2)
				{
					//Soften Them Even More
					currentCoveringTerrorist.attackRange =Random.Range(45,55);
					currentCoveringTerrorist.shootRange =Random.Range(65,75);
				}

				// k_Ladha_M1 cover enemies get long attack and shoot ranges, bypass the default
				// cover logic and shoot with NPC accuracy 100 over their shoot range; bazooka ones
				// are re-rolled to 550 to 599 with markers shown.
				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1)
				{
					currentCoveringTerrorist.attackRange =Random.Range(250,300);
					currentCoveringTerrorist.shootRange =Random.Range(350,400);
					currentCoveringTerrorist.overrideDefaultCoverLogic = true;
					npcAttack.accuracy = 100f;
					npcAttack.range = currentCoveringTerrorist.shootRange;

					if(currentCoveringTerrorist.bazookaEnemy)
					{
						currentCoveringTerrorist.shootRange =Random.Range(550,600);
						currentCoveringTerrorist.enemyMarker.SetActive(true);
					}
				}
				
				if(spotterEnabled)
					currentCoveringTerrorist.gameObject.GetComponent<bl_MiniMapItem>().hideIcon = false;
				else
					currentCoveringTerrorist.gameObject.GetComponent<bl_MiniMapItem>().hideIcon = true;

				if(spotterEnabledPeochar)
				{
					currentCoveringTerrorist.enemyMarker.SetActive(true);
				}


				// SetTarget's second argument differs by mission: k_Peochar_M1, k_Sherdil_M2 and
				// k_SeaPortNight_CarProtect pass false, while k_Ladha_M1, the sea port sniper
				// missions, car gunners, flares and endless play pass true.
				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1||
					GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2)
				{
					currentCoveringTerrorist.SetTarget(targetTag,false);
				}

				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1)
				{
					currentCoveringTerrorist.SetTarget(targetTag,true);
				}

				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper)
				{
					currentCoveringTerrorist.attackRange = 999;
					currentCoveringTerrorist.shootRange =Random.Range(35,45);
					currentCoveringTerrorist.minCoverPercentage = 0;
					currentCoveringTerrorist.SetTarget(targetTag,true);
				}
				else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper2)
				{
					currentCoveringTerrorist.attackRange = 999;
					currentCoveringTerrorist.shootRange =Random.Range(55,65);
					currentCoveringTerrorist.minCoverPercentage = 0;
					currentCoveringTerrorist.SetTarget(targetTag,true);
				}
				else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_CarGunners)
				{
					currentCoveringTerrorist.attackRange = 999;
					currentCoveringTerrorist.shootRange =Random.Range(20,25);
					currentCoveringTerrorist.minCoverPercentage = 0;
					currentCoveringTerrorist.SetTarget(targetTag,true);
					// In k_SeaPortNight_CarGunners the stop distance is 5 under the rolled shoot
					// range, so 22 gives 17.
					currentCoveringTerrorist.dontComeCloserRange = currentCoveringTerrorist.shootRange-5;
				}
				else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_CarProtect)
				{
					currentCoveringTerrorist.SetTarget(targetTag,false);
				}
				else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortNight_Flares)
				{
					currentCoveringTerrorist.attackRange = 999;
					currentCoveringTerrorist.shootRange =Random.Range(55,65);
					currentCoveringTerrorist.minCoverPercentage = 0;
					currentCoveringTerrorist.SetTarget(targetTag,true);
				}


				// Endless cover and bazooka enemies gain 50 HP and 0.5 damage per step over the
				// preset; step 3 adds 150 HP and 1.5 damage. attackRange 999 makes them engage
				// from any distance.
				if(isEndless)
				{
					cDamage.hitPoints = cDamage.hitPoints+ 50*GetEndlessWaveStep();
					npcAttack.damage = npcAttack.damage+0.5f*GetEndlessWaveStep();
					
					currentCoveringTerrorist.attackRange = 999;
					
					currentCoveringTerrorist.SetTarget(targetTag,true);
				}

				// Bazookas stop here, with no grenade or patrol setup.
				if(tempDifficulty.Contains("Bazooka"))
				{
					return;
				}

				//once only
				string tempGT = tempDifficulty.Replace("Cover", string.Empty);
				
				// The grenade level is the number left after removing "Cover", rounded up:
				// "Cover2" gives Grenade2, "Cover2.5" gives Grenade3, and a non-number such as
				// "CoverE" keeps the default Grenade1.
				float floatV=1;
				int intV = 1;
				if(float.TryParse(tempGT,out floatV))
					intV = Mathf.CeilToInt(floatV);
				
				Hashtable grenadeHash = terroristsPresets["Grenade"+intV]as Hashtable;
				
				float throwTime = float.Parse((string)grenadeHash["ThrowTime"], CultureInfo.InvariantCulture);
				float activeRange = float.Parse((string)grenadeHash["ThrowDistanceActivate"], CultureInfo.InvariantCulture);
				float activeDeRange = float.Parse((string)grenadeHash["ThrowDistanceDeActivate"], CultureInfo.InvariantCulture);
				float damageRadius = float.Parse((string)grenadeHash["DamageRadius"], CultureInfo.InvariantCulture);
				float DMG = float.Parse((string)grenadeHash["DMG"], CultureInfo.InvariantCulture);
				
				// Grenades are enabled with the preset's throw time, activate and deactivate
				// distances, damage radius and damage.
				currentCoveringTerrorist.grenadeConfig.SetGrenadeConfig(true, throwTime, activeRange,activeDeRange,damageRadius,DMG);
				return;
				
				
			}
			
			
			else if(tempDifficulty == "Normal2" || tempDifficulty == "Normal3" || tempDifficulty =="Normal4")
			{
				// "Normal2" to "Normal4" use the grenade preset one level lower, so Normal2 maps
				// to Grenade1 and Normal4 to Grenade3; any other Normal name falls to the branch
				// that turns grenades off.
				string tempGT = tempDifficulty.Replace("Normal", string.Empty);
				int intV = int.Parse(tempGT)-1;
				
				Hashtable grenadeHash = terroristsPresets["Grenade"+intV]as Hashtable;
				
				float throwTime = float.Parse((string)grenadeHash["ThrowTime"], CultureInfo.InvariantCulture);
				float activeRange = float.Parse((string)grenadeHash["ThrowDistanceActivate"], CultureInfo.InvariantCulture);
				float activeDeRange = float.Parse((string)grenadeHash["ThrowDistanceDeActivate"], CultureInfo.InvariantCulture);
				float damageRadius = float.Parse((string)grenadeHash["DamageRadius"], CultureInfo.InvariantCulture);
				float DMG = float.Parse((string)grenadeHash["DMG"], CultureInfo.InvariantCulture);
				
				eAI.grenadeConfig.SetGrenadeConfig(true, throwTime, activeRange,activeDeRange,damageRadius,DMG);
			}
			else if(tempDifficulty == "Static1" || tempDifficulty == "Static2" || tempDifficulty =="Static3" || tempDifficulty =="Static4")
			{
				// "Static1" to "Static4" use the same grenade level, but grenades are enabled only
				// when the entry has "canThrowGrenade"; otherwise they are off with all values -1.
				string tempGT = tempDifficulty.Replace("Static", string.Empty);
				
				Hashtable grenadeHash = terroristsPresets["Grenade"+tempGT]as Hashtable;
				
				float throwTime =float.Parse((string)grenadeHash["ThrowTime"], CultureInfo.InvariantCulture);
				float activeRange = float.Parse((string)grenadeHash["ThrowDistanceActivate"], CultureInfo.InvariantCulture);
				float activeDeRange = float.Parse((string)grenadeHash["ThrowDistanceDeActivate"], CultureInfo.InvariantCulture);
				float damageRadius= float.Parse((string)grenadeHash["DamageRadius"], CultureInfo.InvariantCulture);
				float DMG = float.Parse((string)grenadeHash["DMG"], CultureInfo.InvariantCulture);
				if(enemyData.ContainsKey("canThrowGrenade"))
				{
					eAI.grenadeConfig.SetGrenadeConfig(true, throwTime, activeRange,activeDeRange,damageRadius,DMG);
				}
				else
				{
					eAI.grenadeConfig.SetGrenadeConfig(false, -1,-1,-1,-1,-1);
				}
				
			}
			else if(!tempDifficulty.Contains("Cover"))
			{
				// Every other type gets grenades off with all values set to -1.
				eAI.grenadeConfig.SetGrenadeConfig(false, -1,-1,-1,-1,-1);
			}
			
			// Suicide bombers swap the preset ranges: StopDistance becomes shootRange and
			// ShootRange becomes dontComeCloserRange. In endless missions they are aimed at the
			// entry's targetTag, or "Player" without one.
			if(eAI.isSuicideBomber)
			{
				eAI.shootRange=tempStopDistance;
				
				eAI.dontComeCloserRange = tempShootRange;
				
				if(isEndless)
				{
					string targetTagE = "Player";
					
					if(enemyData.ContainsKey("targetTag"))
					{
						targetTagE = (string)enemyData["targetTag"];
					}
					
					eAI.attackRange = 999;
					
					eAI.SetTarget(targetTagE,true);
				}
				
			}
			else
			{
				eAI.shootRange = tempShootRange;
				eAI.dontComeCloserRange = tempStopDistance;
			}
			
			// The activate, listen and death-alert ranges, speed and shoot durations come straight
			// from the preset for every type reaching here.
			eAI.attackRange = tempActivateRange;
			
			eAI.listenRange = tempListenRange;
			eAI.deathRange = tempDeathAlertRadius;
			eAI.runSpeed = tempSpeed;
			
			eAI.shootDurationMin = tempShootDurationMin;
			eAI.shootDurationMax = tempShootDurationMax;
		
			// Stores the resolved difficulty name, which in endless missions is the endless pick
			// rather than the entry's name.
			eAI.enemyDifficulty = tempDifficulty;

			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDaySniper_Legendary)
			{
				// In the two jungle sniper missions every EnemyAI enemy gets its marker shown.
				eAI.enemyMarker.SetActive(true);
			}

			targetTag = string.Empty;
			
					
			// In k_PathwayRescue_Hostage from wave 1 on, Random.Range(0,100) < 33 gives each
			// mobile enemy a 33 in 100 chance to target the player and otherwise the hostage;
			// static enemies always target the player.
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayRescue_Hostage &&
				currentWaveIndex>0)
				{
					if(Random.Range(0,100)<33 || eAI.isStaticEnemy)
						targetTag = "Player";
					else
						targetTag = "Hostage";
				
				eAI.SetTarget(targetTag,false);
				}
			else if(!isEndless && enemyData.ContainsKey("targetTag") || alarmRaised)
			{
				// The enclosing test reads as (not endless and entry has targetTag) or
				// alarmRaised, since && binds tighter than ||; so a raised alarm points enemies at
				// "Player" even in endless play. When neither holds, targetTag stays empty and
				// SetTarget is not called.
				if(alarmRaised){
					targetTag = "Player";
				}else
				{
					targetTag = (string)enemyData["targetTag"];
				}
				
				eAI.SetTarget(targetTag,true);
				
			}

			// k_JungleNight_Sniper enemies sent at Target1 stop and shoot at a random 10 to 21
			// units.
			if(targetTag == "Target1" && GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper)
			{
				int tempDist = UnityEngine.Random.Range(10,22);
				eAI.shootRange = tempDist;
				eAI.dontComeCloserRange = tempDist;
			}
			else if( targetTag == "Player" && !isEndless && GameState.GetInstance.currentMission != GameState.AllMissions.k_PathwayRescue_Hostage)
			{
				// Enemies hunting the player, outside endless play and the rescue mission, get
				// wider ranges, by default 15 more each for activate, shoot and stop distances.
				// k_JungleNight_First adds 1014 to the activate range and nothing to the others,
				// so an activate range of 30 becomes 1044.
				float increasedVal = 15;
				float shootIncreasedVal = 15;
				float compromisedVal = 15;
				if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First)
				{
					increasedVal += 999; 
					shootIncreasedVal = 0;
					compromisedVal = 0;
				}
				else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Getaway)
				{
					increasedVal += 999; 
					shootIncreasedVal = 7;
					compromisedVal = 7;
				}
				else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Bombers)
				{
					increasedVal = 15; 
					shootIncreasedVal = 0;
					compromisedVal = 0;
				}
				else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDaySniper_Legendary)
				{
					increasedVal += 999; 
					shootIncreasedVal = 15;
					compromisedVal = 15;
				}

				eAI.attackRange = eAI.attackRange + increasedVal;
				eAI.shootRange = eAI.shootRange + shootIncreasedVal;
				eAI.dontComeCloserRange += compromisedVal;
			}
				

			// A lowercase "viewAngle" in the AI table overrides the Stealth "ViewAngle" set
			// earlier.
			if(aiHash.ContainsKey("viewAngle")){
				eAI.viewAngle= float.Parse((string)aiHash["viewAngle"], CultureInfo.InvariantCulture);
			}


		// Only enemies handled through EnemyAI reach patrol setup; gunners, snipers, cover and
		// bazooka enemies returned before this call.
		AssignPatrolling(gO,enemyData);
	}

	/// <summary>
	/// Endless wave makeup by step and 1-based slot (enemiesSpawnCount): slot 4 is Suicide1 from
	/// step 1, slot 5 is Bazooka1 from step 2, slot 6 is Bazooka1 at step 3, and every other slot
	/// is "CoverE". Step 3 has 6 slots: CoverE, CoverE, CoverE, Suicide1, Bazooka1, Bazooka1.
	/// spawnEnemies and AssignEnemyProperties both call it for the same slot and get the same
	/// answer.
	/// </summary>
	string GetEndlessDifficulty()
	{
		string tempDifficulty = "CoverE";
		
		int endlessStep = GetEndlessWaveStep();
		
		if(endlessStep == 1 && enemiesSpawnCount==4)
		{tempDifficulty = "Suicide1";}
		
		if(endlessStep == 2 && enemiesSpawnCount==4)
		{tempDifficulty = "Suicide1";}else if(endlessStep == 2 && enemiesSpawnCount==5)
		{tempDifficulty = "Bazooka1";}
		
		if(endlessStep == 3 && enemiesSpawnCount==4)
		{tempDifficulty = "Suicide1";}else if(endlessStep == 3 && enemiesSpawnCount==5)
		{tempDifficulty = "Bazooka1";}else if(endlessStep == 3 && enemiesSpawnCount==6)
		{tempDifficulty = "Bazooka1";}
		
		return tempDifficulty;
	}

	/// <summary>
	/// Maps the wave index to an endless step: 0 to 2 give 0, 3 and 4 give 1, 5 and 6 give 2, 7 and
	/// above give 3, so endless waves grow from 3 to at most 6 enemies.
	/// </summary>
	int GetEndlessWaveStep()
	{
		if(currentWaveIndex>2 &&  currentWaveIndex<5)
		{return 1;}
		
		if(currentWaveIndex>4 &&  currentWaveIndex<7)
		{return 2;}
		
		if(currentWaveIndex>6)
		{return 3;}
		
		return 0;
	}

	/// <summary>
	/// Patrol flags depend on key presence only, so "doPatrol" with any value turns patrolling on.
	/// "wayPointIndex" is parsed as an int index into wayPoints to set the first waypoint. Without
	/// "doPatrol" all three flags are cleared.
	/// </summary>
	void AssignPatrolling(GameObject gO,Hashtable enemyData)
	{
		EnemyAI eAI = gO.GetComponent<EnemyAI>();

		if(enemyData.ContainsKey("doPatrol"))
		{
			eAI.doPatrol = true;
			eAI.walkOnPatrol = true;
				
			if(enemyData.ContainsKey("patrolOnce"))
			{
				eAI.patrolOnce = true;
			
			}
			else
			{
				eAI.patrolOnce = false;
			}
			
			
			
			if(enemyData.ContainsKey("wayPointIndex"))
			{
				int currentWIndex = int.Parse((string)enemyData["wayPointIndex"]);
				eAI.firstWayPoint = wayPoints[currentWIndex];
			}
		}
		else
		{
				eAI.doPatrol = false;
				eAI.patrolOnce = false;
				eAI.walkOnPatrol = false;
		}

	}

	/// <summary>
	/// Returns the intro camera object for the current mission and deactivates every other StartCam
	/// object it can find. GameObject.Find sees only active objects, so a camera turned off here is
	/// not found again. Missions not listed get null and all four are turned off.
	/// </summary>
	GameObject GetStartCamObject()
	{
		GameObject objToFind=null;

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper ||
		   GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Gunners ||
		   	GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs ||
		   	GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleDay_Hostages ||
		   	GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss ||
		  		GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortFirst)
		{	
				objToFind = GameObject.Find("StartCam");
			
			if(GameObject.Find("StartCam2")){
				
				GameObject.Find("StartCam2").SetActive(false);
			}
			
			if(GameObject.Find("StartCam3")){
				GameObject.Find("StartCam3").SetActive(false);
			}
			
			if(GameObject.Find("StartCam4")){
				GameObject.Find("StartCam4").SetActive(false);
			}
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First)
		{	
			objToFind = GameObject.Find("StartCam2");
			
			if(GameObject.Find("StartCam")){
				
				GameObject.Find("StartCam").SetActive(false);
			}
			
			if(GameObject.Find("StartCam3")){
				GameObject.Find("StartCam3").SetActive(false);
			}
			
			if(GameObject.Find("StartCam4")){
				GameObject.Find("StartCam4").SetActive(false);
			}
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper)
		{	
			// k_SeaPortSniper uses the Camera on a child of StartCam2, so that object must exist
			// and be active.
			objToFind = GameObject.Find("StartCam2").GetComponentInChildren<Camera>().gameObject;
			
			if(GameObject.Find("StartCam")){
				
				GameObject.Find("StartCam").SetActive(false);
			}
			
			if(GameObject.Find("StartCam3")){
				GameObject.Find("StartCam3").SetActive(false);
			}
			
			if(GameObject.Find("StartCam4")){
				GameObject.Find("StartCam4").SetActive(false);
			}
		}
		
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemySnipers)
		{	
			objToFind = GameObject.Find("StartCam3");
			
			if(GameObject.Find("StartCam")){
				
				GameObject.Find("StartCam").SetActive(false);
			}
			
			if(GameObject.Find("StartCam2")){
				GameObject.Find("StartCam2").SetActive(false);
			}
			
			if(GameObject.Find("StartCam4")){
				GameObject.Find("StartCam4").SetActive(false);
			}
		}
		else if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemyBazookas)
		{	
			objToFind = GameObject.Find("StartCam4");
			
			if(GameObject.Find("StartCam")){
				
				GameObject.Find("StartCam").SetActive(false);
			}
			
			if(GameObject.Find("StartCam2")){
				GameObject.Find("StartCam2").SetActive(false);
			}
			
			if(GameObject.Find("StartCam3")){
				GameObject.Find("StartCam3").SetActive(false);
			}
		}
		else
		{
			if(GameObject.Find("StartCam")){
				GameObject.Find("StartCam").SetActive(false);
			}
			
			if(GameObject.Find("StartCam2")){
				GameObject.Find("StartCam2").SetActive(false);
			}
			
			if(GameObject.Find("StartCam3")){
				GameObject.Find("StartCam3").SetActive(false);
			}
			
			if(GameObject.Find("StartCam4")){
				GameObject.Find("StartCam4").SetActive(false);
			}
		}

		return objToFind;
	}

	/// <summary>
	/// Sets spotterEnabled so enemies spawned later show their minimap icon, and unhides the icon
	/// on every active EnemyAINew and EnemyGunnerAI; each must carry a bl_MiniMapItem.
	/// </summary>
	public void EnableSpotter()
	{
		spotterEnabled = true;
		
		EnemyAINew[] enemyAI = GameObject.FindObjectsOfType<EnemyAINew>();
		foreach(EnemyAINew enS in enemyAI)
		{
			enS.gameObject.GetComponent<bl_MiniMapItem>().hideIcon = false;
		}
		
		EnemyGunnerAI[] enemyGAI = GameObject.FindObjectsOfType<EnemyGunnerAI>();
		foreach(EnemyGunnerAI enS in enemyGAI)
		{
			enS.gameObject.GetComponent<bl_MiniMapItem>().hideIcon = false;
		}
	}

	/// <summary>
	/// Same pattern for enemy markers: later spawns read spotterEnabledPeochar, and every active
	/// enemy of both AI types gets its enemyMarker shown now.
	/// </summary>
	public void EnableSpotterForPeochar()
	{
		spotterEnabledPeochar = true;
		
		EnemyAINew[] enemyAI = GameObject.FindObjectsOfType<EnemyAINew>();
		foreach(EnemyAINew enS in enemyAI)
		{
			enS.enemyMarker.SetActive(true);
		}
		
		EnemyGunnerAI[] enemyGAI = GameObject.FindObjectsOfType<EnemyGunnerAI>();
		foreach(EnemyGunnerAI enS in enemyGAI)
		{
			enS.enemyMarker.SetActive(true);
		}
	}

	/// <summary>
	/// Sets alarmRaised, which makes AssignEnemyProperties point every later spawn at the player,
	/// and sends each living EnemySoldier-tagged enemy after the player with attackRange 999. An
	/// EnemyAI in the parents is used before EnemyAINew. A sound index below 0 plays nothing.
	/// </summary>
	public void RaiseAlarm(int soundEffectIndex = -1)
	{
		alarmRaised = true;
		GameObject[] allObjs = GameObject.FindGameObjectsWithTag("EnemySoldier");
		
		foreach(GameObject go in allObjs)
		{
			if(go.transform.parent.name != "DeadBodies")
			{
				if(go.transform.GetComponentInParent<EnemyAI>()){
					go.transform.GetComponentInParent<EnemyAI>().targetPlayer = true;
					go.transform.GetComponentInParent<EnemyAI>().targetTag = "Player";
					go.transform.GetComponentInParent<EnemyAI>().attackRange = 999;
					go.transform.GetComponentInParent<EnemyAI>().GoToAttack();
				}else if(go.transform.GetComponentInParent<EnemyAINew>()){
					go.transform.GetComponentInParent<EnemyAINew>().targetPlayer = true;
					go.transform.GetComponentInParent<EnemyAINew>().targetTag = "Player";
					go.transform.GetComponentInParent<EnemyAINew>().attackRange = 999;
					go.transform.GetComponentInParent<EnemyAINew>().GoToAttack();
				}
			}

		}

		if(soundEffectIndex > -1 )
			LevelSoundManager.Instance.PlayLevelASoundEffect(soundEffectIndex, true, 1f);
	}

	/// <summary>
	/// Sends the single enemy nearest the current hostage after it, unless all hostages or the
	/// current wave's hostages are already saved. Only enemies nearer than 9999 units count, and a
	/// static nearest enemy is left alone, so no one may be sent. alarmRaised is set before the
	/// hostage lookup, so later spawns target the player even when no hostage is found.
	/// </summary>
	public void RaiseAlarmHostage(int soundEffectIndex = -1)
	{
		if(HostageManager.Instance.AllHostagesSaved())
			return;

		if(HostageManager.Instance.AllHostagesSavedForWave(HostageManager.Instance.currentWave))
			return;

		alarmRaised = true;
		GameObject[] allObjs = GameObject.FindGameObjectsWithTag("EnemySoldier");

		GameObject hostageGO = HostageManager.Instance.GetCurrentHostage();
		if(hostageGO == null)
			return;

		GameObject closestEnemy = null;
		float closestDistance = 9999f;
		foreach(GameObject go in allObjs)
		{
			if(go.transform.parent.name != "DeadBodies")
			{
				float distance = Vector3.Distance(go.transform.position, hostageGO.transform.position);
				if(distance < closestDistance)
				{
					closestEnemy = go;
					closestDistance = distance;
				}
			}
		}

		if(closestEnemy != null)
		{
			EnemyAI enemyAI = (closestEnemy.transform.GetComponentInParent<EnemyAI>());
			if(enemyAI != null && !enemyAI.isStaticEnemy)
			{
				enemyAI.target = hostageGO.transform;
				enemyAI.targetTag = hostageGO.tag;
				enemyAI.targetPlayer = false;
				enemyAI.attackRange = 999;
				enemyAI.GoToAttack();

			}
		}
		if(soundEffectIndex > -1 )
			LevelSoundManager.Instance.PlayLevelASoundEffect(soundEffectIndex, true, 1f);
	}

	/// <summary>
	/// Repeats the nearest-enemy choice for each activated hostage of the current wave. An enemy
	/// whose targetTag already equals the hostage's tag is not reassigned, so when hostages share a
	/// tag an enemy already sent to one is not pulled to another.
	/// </summary>
	public void RaiseAlarmAllHostages(int soundEffectIndex = -1)
	{
		if(HostageManager.Instance.AllHostagesSaved())
			return;

		alarmRaised = true;
		GameObject[] allObjs = GameObject.FindGameObjectsWithTag("EnemySoldier");


		foreach(HostageScript h1 in HostageManager.Instance.hostages[HostageManager.Instance.currentWave])
		{
			if(!h1.activated)
				continue;

			GameObject hostageGO = h1.gameObject;
			GameObject closestEnemy = null;
			float closestDistance = 9999f;
			foreach(GameObject go in allObjs)
			{
				if(go.transform.parent.name != "DeadBodies")
				{
					float distance = Vector3.Distance(go.transform.position, hostageGO.transform.position);
					if(distance < closestDistance)
					{
						closestEnemy = go;
						closestDistance = distance;
					}
				}
			}

			if(closestEnemy != null)
			{
				EnemyAI enemyAI = (closestEnemy.transform.GetComponentInParent<EnemyAI>());
				if(enemyAI != null && !enemyAI.isStaticEnemy && enemyAI.targetTag!=hostageGO.tag)
				{
					enemyAI.target = hostageGO.transform;
					enemyAI.targetTag = hostageGO.tag;
					enemyAI.targetPlayer = false;
					enemyAI.attackRange = 999;
					enemyAI.GoToAttack();
					
				}
			}
		}
		if(soundEffectIndex > -1 )
			LevelSoundManager.Instance.PlayLevelASoundEffect(soundEffectIndex, true, 1f);
	}

	/// <summary>
	/// Uses one of airstrikeLeft, which starts at 2, and launches three jet strikes at pos from
	/// player1 that differ only in a last argument of -3, 0 and 3; at zero the call does nothing.
	/// </summary>
	public void CallAirStrike(Vector3 pos)
	{
		if(airstrikeLeft > 0)
		{
			airstrikeLeft --;
			
			AeroPlaneMovement.targetPosition = pos;
			
			AeroPlaneMovement.CallJectStrikes(player1.transform , pos, -3f);
			AeroPlaneMovement.CallJectStrikes(player1.transform , pos, 0f);
			AeroPlaneMovement.CallJectStrikes(player1.transform , pos, 3f);
		}

	}
	/// <summary>
	/// player is the object Start moves and turns to the spawn point; player1 and playerupper are
	/// regrouped in ResetValues.
	/// </summary>
	public GameObject player;
	public GameObject playerRadarScript;
	public GameObject[] playerPosition;
	public GameObject minimap;
	public GameObject[] gunsShop;
	public Light mainlight;
	public GameObject bgmusic;
	public GameObject bgmusic2;
	public GameObject cam11;
	public GameObject weapon1;
	public GameObject player1;
	public GameObject playerupper;
	public Transform playerTempPos;
	public Transform playerStartPos;
	public Transform playerStartPosDark;
	public Transform playerStartPos3;
	public Transform playerStartPos4;
	/// <summary>
	/// Start uses indexes 0 to 2 of this array for mission spawn points.
	/// </summary>
	public Transform[] playerStartPos5Plus;
	public GameObject levelLoadFadeObject;
	/// <summary>
	/// Prefab table indexed by the numbers chosen in spawnEnemies; it needs at least 12 entries.
	/// </summary>
	public GameObject[] terrorists;
	public GameObject[] coverTerrorists;
	/// <summary>
	/// Zero-based index into enemyWaves of the wave in play; GetEndlessWaveStep also derives the
	/// endless step from it.
	/// </summary>
	public int currentWaveIndex = 0;
	/// <summary>
	/// Indexed by an entry's "wayPointIndex" in AssignPatrolling.
	/// </summary>
	public AutoWayPoint[] wayPoints;

	/// <summary>
	/// 1-based number of the slot being spawned, read by GetEndlessDifficulty.
	/// </summary>
	int enemiesSpawnCount;

	/// <summary>
	/// Slot count of the last spawned pack; waveIndexCounter must reach it for Update to move on.
	/// </summary>
	int enemiesInCurrentWave;
	int totalWaves;//How many waves we should spawn this gameplay 
	int enemiesGenerated;//How many enemies have been spawned so far
	int generatedInThisWave;//How many enemies have been spawned in this wave
	
	ArrayList spawnThisEnemyPack;
	Hashtable levelData;
	Hashtable terroristsPresets;
	ArrayList enemyWaves;
	public float startRotation=180;//Original Forward Face

	public bool disablePlayerMovement;
	public GameObject playerStartPB1;
	public GameObject playerStartPB2;
	/// <summary>
	/// Read only in k_TunnelDestruction, by ForceNextWaveRepeated.
	/// </summary>
	public BeforeAfterSystem tunnelMapEntryPoint;
	public GameObject weaponLight;
	public Camera startCam;
	/// <summary>
	/// Scene objects switched on at set waves; most missions index it by wave number, a few by
	/// fixed slots 0 to 2.
	/// </summary>
	public GameObject[] EnableWithWaveNumber;

	public CarAI ai;
	/// <summary>
	/// Size of the wave held out of the quota in the two tunnel missions.
	/// </summary>
	int lastWaveCount = 0;
	
	/// <summary>
	/// Set in Awake from the mission number.
	/// </summary>
	public bool isEndless;
	/// <summary>
	/// Replaced in Start by the mission's sector list; each sector has a cornerPosition and
	/// randomWaves.
	/// </summary>
	public List<GameState.SectorData> endlessData = new List<GameState.SectorData>();

	public GameObject mi17;
	public GameObject cobra;
	/// <summary>
	/// Remaining air strikes; CallAirStrike does nothing once it reaches zero.
	/// </summary>
	public int airstrikeLeft=2;
	public int smokeGrenadesLeft=2;

	/// <summary>
	/// Set in Awake from the scene name to 10, 15 or 20.
	/// </summary>
	public float actionRange;

	public int CollateralDamageCount = 3;
	
	//Helper variable to check when the level has begun
	public bool missionBegun;
	/// <summary>
	/// Set by SpawnMissionEnemies; with missionBegun it gates wave advancing in Update.
	/// </summary>
	public bool startEnemySpawn;
	
	
	
	/// <summary>
	/// Parallel to replaceMaterials; swapped in the Pathway missions.
	/// </summary>
	public Renderer[] mapRenderers;
	public Material[] replaceMaterials;
	public Material replaceSkyBox;
	public Color ambientReplaceColor;


	/// <summary>
	/// Static, so these outlive a scene load; Start zeroes them at each mission start.
	/// </summary>
	public static int enemyDeathCounter;
	public static int waveIndexCounter;
	/// <summary>
	/// Enemies that must die: the sum of the counted waves, 999 in endless play, raised by the
	/// force-wave methods.
	/// </summary>
	public static int enemiesShouldDie;

	/// <summary>
	/// Per-frame copy of GameState's shouldFinishLevel.
	/// </summary>
	public bool DebugBool;

	public static float playerHealthBarWidth;
	
	/// <summary>
	/// Keeps the k_SeaPortCollection hold alert to one showing per mission.
	/// </summary>
	bool callOnce;
	/// <summary>
	/// Set by several mission branches to stop waves advancing; it is never cleared in this class.
	/// </summary>
	public bool holdLastWave;

	/// <summary>
	/// Starts true, so enemy minimap icons show unless the flag is turned off before they spawn.
	/// </summary>
	public bool spotterEnabled = true;

	/// <summary>
	/// Set by Start for k_Peochar_M1 and by EnableSpotterForPeochar.
	/// </summary>
	bool spotterEnabledPeochar;

	/// <summary>
	/// Once set by an alarm method it stays true for the rest of the mission, and every later spawn
	/// targets the player.
	/// </summary>
	public bool alarmRaised = false;

}
