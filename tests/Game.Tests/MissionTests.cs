using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A mission as the menu starts it (GameState.currentMission, then its scene from the player's table), and the
/// player's shots and hits on what its waves spawn. The player wears armor enough that the waves' fire cannot end a
/// test early; tests about the player's own health take it off.
/// </summary>
public static class Mission
{
	public const float Armor = 1000000f;

	public static void Start(GameState.AllMissions mission, int frames = 2)
	{
		GameState.GetInstance.currentMission = mission;
		GameState.GetInstance.isInTutorial = mission == GameState.AllMissions.k_Tutorial;
		SceneManager.LoadScene(GameState.GetInstance.isInTutorial ? "Tutorial" : GameState.GetInstance.SceneName((int)mission));
		Host.RunFrames(1);
		Player.armorPoints = Armor;
		Host.RunFrames(frames - 1);
	}

	public static GameObject At(string path) { return SceneTable.FindPath(path); }

	public static bool Shows(string path) { return At(path).activeInHierarchy; }

	public static string Text(string path) { return At(path).GetComponent<Text>().text; }

	public static FPSPlayer Player { get { return GameObject.FindWithTag("Player").GetComponent<FPSPlayer>(); } }

	public static int WaveSize(GameState.AllMissions mission, int wave)
	{
		return ((ArrayList)((ArrayList)GameState.GetInstance.GetLevelData(mission.ToString())["Terrorists"])[wave]).Count;
	}

	public static int Alive()
	{
		return Object.FindObjectsOfType<CharacterDamage>().Count(c => c.hitPoints > 0 && !c.GetComponent<CoopAI>())
			+ Object.FindObjectsOfType<EnemyGunnerAI>().Count(g => g.hitPoints > 0)
			+ Object.FindObjectsOfType<EnemySniperAI>().Count(s => s.hitPoints > 0);
	}

	/// <summary>Shoots every living enemy dead (in the head, if head), then lets the deaths and the next wave come.</summary>
	public static void KillWave(bool head = false)
	{
		foreach (CharacterDamage c in Object.FindObjectsOfType<CharacterDamage>().Where(c => c.hitPoints > 0 && !c.GetComponent<CoopAI>()))
			c.ApplyDamage(100000f, Vector3.forward, Vector3.zero, head);
		foreach (EnemyGunnerAI g in Object.FindObjectsOfType<EnemyGunnerAI>().Where(g => g.hitPoints > 0))
			g.ApplyDamage(100000f, Vector3.forward, Vector3.zero, head);
		foreach (EnemySniperAI s in Object.FindObjectsOfType<EnemySniperAI>().Where(s => s.hitPoints > 0))
			s.ApplyDamage(100000f, Vector3.forward, Vector3.zero, head);
		Host.RunFrames(30);
	}

	/// <summary>Clears wave after wave (walking through each ammunition storage a wave shows) until the end screen.</summary>
	public static void Win(bool head = false)
	{
		for (int wave = 0; wave < 8 && GUIManagerInGame.Instance.stateGame == GUIManagerInGame.GamePlayState.GAME; wave++)
		{
			KillWave(head);
			foreach (WeaponRepository store in Object.FindObjectsOfType<WeaponRepository>()) store.DestroyWeaponRepository();
			Host.RunSeconds(1f);
		}
		Host.RunSeconds(3f);
	}
}

public class MissionTests : GameTest
{
	[Theory]
	[InlineData(GameState.AllMissions.k_Peochar_M2)]
	[InlineData(GameState.AllMissions.k_Peochar_M3)]
	[InlineData(GameState.AllMissions.k_Peochar_M4)]
	[InlineData(GameState.AllMissions.k_Sherdil_M1)]
	[InlineData(GameState.AllMissions.k_Sherdil_M4)]
	[InlineData(GameState.AllMissions.k_Ladha_M1)]
	[InlineData(GameState.AllMissions.k_Tutorial)]
	public void EachMissionSceneBeginsWithItsFirstConfiguredWave(GameState.AllMissions mission)
	{
		Mission.Start(mission);

		Assert.True(GameController.Instance.missionBegun);
		Assert.Equal(Mission.WaveSize(mission, 0), Mission.Alive());
		Assert.Equal(GUIManagerInGame.GamePlayState.GAME, GUIManagerInGame.Instance.stateGame);
		// Each enemy spawns turned by its entry's rotation to face the player.
		Vector3 player = Mission.Player.transform.position;
		foreach (Transform enemy in Object.FindObjectsOfType<CharacterDamage>().Where(c => !c.GetComponent<CoopAI>()).Select(c => c.transform)
			.Concat(Object.FindObjectsOfType<EnemyGunnerAI>().Concat<MonoBehaviour>(Object.FindObjectsOfType<EnemySniperAI>()).Select(e => e.transform.parent)))
			Assert.True(Vector3.Angle(enemy.forward, player - enemy.position) < 90f, enemy.name + " faces away");
	}

	[Fact]
	public void ClearedWavesBringTheNextAndTheLastKillWinsTheMission()
	{
		Mission.Start(GameState.AllMissions.k_Peochar_M2, 100);
		Assert.Equal("0 / 12", Mission.Text("HUD/GamePlayPanel/KillCounter"));

		Mission.KillWave();
		Assert.Equal(1, GameController.Instance.currentWaveIndex);
		Assert.Equal(3, Mission.Alive());
		Assert.Equal("3 / 12", Mission.Text("HUD/GamePlayPanel/KillCounter"));

		Mission.KillWave();
		Mission.KillWave();
		// Clearing wave 2 is the mission's first objective: it is ticked in the map. Its second sniper fell with it.
		ObjectivesManager.MissionObjective first = ObjectivesManager.Instance.missionObjectives[0];
		Assert.True(first.completed);
		Assert.Equal(Color.green, first.inMapObjective.color);
		Assert.True(ObjectivesManager.Instance.missionObjectives[1].completed);
		Mission.KillWave();
		Host.RunSeconds(3.5f);

		Assert.Equal(GUIManagerInGame.GamePlayState.SUCCESS, GUIManagerInGame.Instance.stateGame);
		Assert.True(ObjectivesManager.Instance.missionObjectives[4].completed);
		Assert.True(Mission.Shows("HUD/SuccessFailedPanel/SuccessPanel/Title"));
		Assert.False(Mission.Shows("HUD/SuccessFailedPanel/FailedPanel"));
		Assert.False(Mission.Shows("HUD/GamePlayPanel"));
	}

	/// <summary>A new player's list opens missions 1 and 2 only; winning a heroic mission (2, or 8 with 7 done) opens the next.</summary>
	[Theory]
	[InlineData(2)]
	[InlineData(8)]
	public void AHeroicWinOpensTheNextMission(int mission)
	{
		Load("Menu 1", 2);
		Commands.Call("LevelManager.OpenMissionSelection", null);
		GameObject[] locks = LevelManager.Instance.levelLocks;
		for (int n = 1; n <= 10; n++) Assert.Equal(n > 2, locks[n - 1].activeSelf);
		PlayerPrefs.SetInt("MissionsCompleted", mission - 1);

		Commands.Call("LevelManager.OpenMissionStatement", mission.ToString());
		Mission.Start(MissionDetails.GetInstance.missionsList[mission - 1].enumValue);
		Mission.Win();
		Commands.Call("GUIManagerInGame.Menu", null);
		Host.RunFrames(2);
		Commands.Call("LevelManager.OpenMissionSelection", null);

		locks = LevelManager.Instance.levelLocks;
		Assert.False(locks[mission].activeSelf);
		Assert.True(locks[mission + 1].activeSelf);
	}

	[Fact]
	public void EveryThirdWonMissionOffersTheRatePopupUntilThePlayerRates()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		for (int won = 1; won <= 6; won++)
		{
			Mission.Win();
			RatePopUpScript rate = Object.FindObjectOfType<RatePopUpScript>();
			Assert.Equal(won == 3, rate.ratePopup.activeSelf);
			if (won == 3)
			{
				Commands.Call("RatePopUpScript.RateYesPressed", null);
				Assert.Equal(GameState.GetInstance.googlePlayURL, Application.lastOpenedURL);
				Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
				Assert.False(rate.ratePopup.activeSelf);
			}
			Commands.Call("GUIManagerInGame.Retry", null);
			Host.RunFrames(2);
			Mission.Player.armorPoints = Mission.Armor;
		}
		Assert.Equal(6, PlayerPrefs.GetInt("missionsSucceeded"));
	}

	/// <summary>Next on the end screen plays the mode's next mission; after the last mission (10) the ending comes.</summary>
	[Theory]
	[InlineData("Heroic", GameState.AllMissions.k_Ladha_M2, 10, "GameComplete", 10)]
	[InlineData("Legendary", GameState.AllMissions.k_Ladha_M2, 46, "GameComplete", 46)]
	[InlineData("Legendary", GameState.AllMissions.k_Peochar_M2, 38, "VideoSceneGameplay", 39)]
	public void NextAfterAWinPlaysTheModesNextMissionAndAfterTheLastTheEnding(string mode, GameState.AllMissions mission, int level, string scene, int nextLevel)
	{
		GameState.GetInstance.currentGameMode = mode;
		PlayerPrefs.SetInt("currentLevel", level);
		Mission.Start(mission);
		Mission.Win();
		var asked = MenuScene.RecordSceneLoads();

		Commands.Call("GUIManagerInGame.Next", null);

		Assert.Equal(new[] { scene }, asked);
		Assert.Equal(nextLevel, PlayerPrefs.GetInt("currentLevel"));
	}

	/// <summary>The won training's Next plays mission 1 with its own waves, not the training's.</summary>
	[Fact]
	public void NextAfterTheWonTrainingPlaysTheFirstMissionsOwnWaves()
	{
		Mission.Start(GameState.AllMissions.k_Tutorial);
		Mission.Win();

		Commands.Call("GUIManagerInGame.Next", null);
		Host.RunFrames(600);

		Assert.Equal("PeocharScene", SceneManager.GetActiveScene().name);
		Assert.Equal("0 / 12", Mission.Text("HUD/GamePlayPanel/KillCounter"));
	}

	/// <summary>Below 1 health point, where the enemies count him dead and stop firing, the player dies.</summary>
	[Fact]
	public void ThePlayersDeathFailsTheMissionEvenIfTheEnemiesDieAfter()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Mission.Player.armorPoints = 0f;

		Mission.Player.ApplyDamage(Mission.Player.maximumHitPoints - 0.5f);
		Host.RunSeconds(2.5f);
		Assert.Equal(0f, GUIManagerInGame.health);
		Assert.True(GUIManagerInGame.missionfailed);
		Assert.False(GameObject.Find("Player").GetComponent<FPSController>().enabled);
		Assert.Equal(GUIManagerInGame.GamePlayState.FAILED, GUIManagerInGame.Instance.stateGame);
		Assert.True(Mission.Shows("HUD/SuccessFailedPanel/FailedPanel/Title"));

		for (int i = 0; i < 3; i++) Mission.KillWave();
		Host.RunSeconds(4f);
		Assert.Equal(GUIManagerInGame.GamePlayState.FAILED, GUIManagerInGame.Instance.stateGame);
		Assert.False(Mission.Shows("HUD/SuccessFailedPanel/SuccessPanel"));
	}

	/// <summary>
	/// The tutorial, started as the menu starts it, ends as a mission does: either end screen rates the player's health
	/// against the tutorial's own player health in the mission details; 10 of 100 left, or none, earns the golden stripe.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheTutorialsEndScreensRateThePlayersHealth(bool won)
	{
		Mission.Start(GameState.AllMissions.k_Tutorial);
		for (int i = 0; won && i < 2; i++) Mission.KillWave();
		Mission.Player.armorPoints = 0f;

		Mission.Player.ApplyDamage(won ? 90f : 100f);
		Host.RunSeconds(4f);

		Assert.Equal(won ? GUIManagerInGame.GamePlayState.SUCCESS : GUIManagerInGame.GamePlayState.FAILED, GUIManagerInGame.Instance.stateGame);
		Assert.Equal(1, (int)GameState.GetInstance.GetRewards()["GoldenStripe"]);
	}

	/// <summary>Stripes saved before a launch stay through the next win, which shows none as new.</summary>
	[Fact]
	public void AStripeSavedBeforeALaunchIsKeptByTheNextWin()
	{
		Hashtable rewards = GameState.GetInstance.GetRewards();
		rewards["GoldenStripe"] = 2;
		GameState.GetInstance.SaveRewards(rewards);

		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Mission.Win();

		Assert.Equal(GUIManagerInGame.GamePlayState.SUCCESS, GUIManagerInGame.Instance.stateGame);
		Assert.Equal(2, (int)GameState.GetInstance.GetRewards()["GoldenStripe"]);
		Assert.False(Mission.Shows("HUD/Rewards/GoldenStripe"));
	}

	[Fact]
	public void NoticesShowAfterTheirDelayOneAfterTheOther()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		ObjectivesManager objectives = ObjectivesManager.Instance;

		objectives.ShowNotificiationAlert("Approach the next lab", 1f);
		objectives.ShowNotificiationAlert("Destroy all enemy ammunition supplies", 1f);
		Host.RunSeconds(0.5f);
		Assert.False(Mission.Shows("HUD/Notification"));
		Host.RunSeconds(0.6f);
		Assert.Equal("Approach the next lab", Mission.Text("HUD/Notification/Text"));
		Host.RunSeconds(objectives.notificationTime);
		Assert.Equal("Destroy all enemy ammunition supplies", Mission.Text("HUD/Notification/Text"));
		Host.RunSeconds(objectives.notificationTime);
		Assert.False(Mission.Shows("HUD/Notification"));
	}

	[Fact]
	public void PauseFreezesTheMissionAndResumeGoesOn()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2, 100);

		Commands.Call("GUIManagerInGame.PauseBtn", null);
		Host.RunFrames(2);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Mission.Shows("HUD/PausePanel/Hint"));
		Assert.NotEqual("", Mission.Text("HUD/PausePanel/Hint"));
		Assert.False(Mission.Shows("HUD/GamePlayPanel"));

		Commands.Call("GUIManagerInGame.Resume", null);
		Host.RunFrames(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Mission.Shows("HUD/PausePanel"));
		Assert.True(Mission.Shows("HUD/GamePlayPanel"));
	}

	[Fact]
	public void RetryFromTheSavedWaveCountsTheSkippedWavesKills()
	{
		// Ladha mission 2 has waves of 3, 3 and 4 enemies.
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Mission.KillWave();
		Mission.KillWave();
		Assert.Equal(2, GameController.Instance.currentWaveIndex);

		Commands.Call("GUIManagerInGame.RetrySaved", null);
		Host.RunFrames(100);

		Assert.Equal("LadhaScene2", SceneManager.GetActiveScene().name);
		Assert.Equal(2, GameController.Instance.currentWaveIndex);
		Assert.Equal(4, Mission.Alive());
		Assert.Equal("6 / 10", Mission.Text("HUD/GamePlayPanel/KillCounter"));

		Commands.Call("GUIManagerInGame.Retry", null);
		Host.RunFrames(2);
		Assert.Equal(0, GameController.Instance.currentWaveIndex);
		Assert.Equal(0, GUIManagerInGame.KilledEnemies);
	}

	/// <summary>
	/// An endless mission (its sectors given as the configuration holds them, played on a mission scene) draws each wave
	/// from the sector whose corner is nearest the player: the one he starts at and, once he has walked to the corner
	/// 200 m on and cleared that wave, the one there. A single sector serves every wave.
	/// </summary>
	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	public void EndlessWavesComeFromTheSectorNearestThePlayer(int sectors)
	{
		ArrayList sectorList = new ArrayList();
		for (int s = 0; s < sectors; s++)
		{
			ArrayList pack = new ArrayList();
			for (int x = -10; x <= 10; x += 5)
				pack.Add(new Hashtable { { "difficulty", "Normal1" }, { "position", x + ",0," + (200 * s + 30) }, { "rotation", "0,180,0" }, { "targetTag", "Player" } });
			sectorList.Add(new Hashtable { { "cornerPosition", "0,0," + 200 * s }, { "Terrorists", new ArrayList { pack } } });
		}
		GameState.GetInstance.allGamesConfiguration["k_JungleDay_Endless"] = new Hashtable { { "Sectors", sectorList } };
		GameState.GetInstance.currentMission = GameState.AllMissions.k_JungleDay_Endless;
		Load("LadhaScene2");
		Mission.Player.armorPoints = Mission.Armor;
		Host.RunFrames(1);
		// Whether each living enemy stands in the far sector.
		System.Func<bool[]> far = () => Object.FindObjectsOfType<CharacterDamage>().Where(c => c.hitPoints > 0 && !c.GetComponent<CoopAI>())
			.Select(c => c.transform.position.z > 100f).Distinct().ToArray();
		Assert.Equal(new[] { false }, far());

		Mission.Player.transform.position = new Vector3(0, 1, 200);
		Mission.KillWave();

		Assert.Equal(1, GameController.Instance.currentWaveIndex);
		Assert.Equal(new[] { sectors == 2 }, far());
	}

	/// <summary>
	/// On a device whose numbers take a decimal comma (French) a mission reads its configuration as written: the first
	/// wave stands, its presets' fractions read, an enemy placed at a fractional position (as the editor's export writes
	/// them) stands there.
	/// </summary>
	[Fact]
	public void ADeviceWithADecimalCommaReadsTheMissionsNumbers()
	{
		Hashtable first = (Hashtable)((ArrayList)((ArrayList)GameState.GetInstance.GetLevelData("k_Ladha_M2")["Terrorists"])[0])[0];
		first["position"] = "-10.5,0,30.25";
		System.Globalization.CultureInfo device = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
		try
		{
			Mission.Start(GameState.AllMissions.k_Ladha_M2);
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = device;
		}

		Assert.Equal(Mission.WaveSize(GameState.AllMissions.k_Ladha_M2, 0), Mission.Alive());
		Assert.Contains(Object.FindObjectsOfType<CharacterDamage>(), c => Vector3.Distance(c.transform.position, new Vector3(-10.5f, 0, 30.25f)) < 0.1f);
	}

	/// <summary>The mission's fps counter (FPSCounter on a GUIText, drawn over the HUD) shows the frame rate.</summary>
	[Fact]
	public void TheHudShowsTheFrameRate()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2, 60);

#pragma warning disable 618 // FPSCounter writes the legacy GUIText
		Assert.Equal("60 fps", Mission.At("FPSCounter").GetComponent<GUIText>().text);
#pragma warning restore 618
	}

	/// <summary>Where the code's cut scenes are (the helicopter mission), key 1 switches CutSceneCamControl to its second camera.</summary>
	[Fact]
	public void Key1SwitchesTheCutSceneCamera()
	{
		GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M1;
		Load("PeocharScene", 2);
		Camera[] cameras = Mission.At("CutSceneCameras").GetComponent<CutSceneCamControl>().cameras;
		Assert.Equal(new[] { true, false }, cameras.Select(c => c.enabled));

		Input.SetKey(KeyCode.Alpha1, true);
		Host.RunFrames(1);
		Input.SetKey(KeyCode.Alpha1, false);
		Host.RunFrames(1);

		Assert.Equal(new[] { false, true }, cameras.Select(c => c.enabled));
	}

	/// <summary>The helicopter mission's start camera, as its animation state ends (the player calls StateMachineBehaviours only when told).</summary>
	[Fact]
	public void TheStartCameraEndsInAFadeFromBlackThatBeginsTheMission()
	{
		GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M1;
		Load("PeocharScene", 20);
		Animator startCam = new GameObject("StartCam").AddComponent<Animator>();

		ScriptableObject.CreateInstance<StartCameraAnimationEnd>().OnStateExit(startCam, default(AnimatorStateInfo), 0);
		GameObject fade = GameObject.FindWithTag("fadein");
		Host.RunFrames(1);

		Assert.False(startCam.enabled);
		Assert.True(fade.GetComponent<LevelLoadFade>().fadeImage.color.a > 0.9f);
		Host.RunSeconds(1.2f);
		Assert.False(fade);
	}
}
