/*
 * Runs the level managers of a live mission and checks what each one changes. Each test starts a
 * mission and then builds, or finds, the scene objects that a manager looks up. It then moves the
 * host forward by frames or seconds and reads manager fields, HUD texts and the game-play state.
 * The helpers Place, Trigger, Explosive and Walk build objects and move the player. Walk always
 * runs frames after teleporting so that trigger contacts happen before the asserts. Success and
 * failure are read through State, which shows the end state GUIManagerInGame reached.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level managers inside a running mission (Ladha mission 2 unless said): hostages, bombs, labs and weapon
/// stores, checkpoints, vehicles, land mines, pickups, the gift box and recovery kit, the tutorial range, air
/// strikes. Pieces a mission's scene would hold are placed where the mission's code looks for them.
/// </summary>
public class MissionSystemsTests : GameTest
{
	/// <summary>
	/// Creates a named object under parent (null keeps it at the scene root) and puts it at world
	/// point `at`.
	/// </summary>
	static GameObject Place(string name, Vector3 at, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// With worldPositionStays false the object keeps its local values, so the world position
		// is set after parenting; set before, it would shift with the parent.
		go.transform.SetParent(parent, false);
		go.transform.position = at;
		return go;
	}

	/// <summary>
	/// Gives the object a trigger cube centred on it with edges of `size` metres, then adds T.
	/// Because the box is a trigger, overlaps raise trigger events instead of pushing the player.
	/// </summary>
	static T Trigger<T>(GameObject go, float size) where T : Component
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = Vector3.one * size;
		return go.AddComponent<T>();
	}

	/// <summary>An explosive as scenes give it: a GrenadeScript with its blast effect and a canvas under it.</summary>
	static void Explosive(GameObject go)
	{
		// The blast effect is an empty object named Blast, and a Canvas child sits at the
		// explosive's own position.
		go.AddComponent<GrenadeScript>().explosion = new GameObject("Blast");
		Place("Canvas", go.transform.position, go.transform).AddComponent<Canvas>();
	}

	/// <summary>
	/// Teleports the player, then runs three frames so the physics step sees the overlap and the
	/// trigger handlers run before the caller asserts.
	/// </summary>
	static void Walk(Vector3 to)
	{
		Mission.Player.transform.position = to;
		Host.RunFrames(3);
	}

	static GUIManagerInGame.GamePlayState State { get { return GUIManagerInGame.Instance.stateGame; } }

	[Fact]
	public void HostagesOfAWaveAreSavedWhenReleasedAndKilledWhenTheirTimeRunsOut()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		GameObject root = new GameObject("HostageManager");
		// Two wave containers under the manager's root; the hostages are split between them below.
		Transform[] waves = { Place("Wave0", Vector3.zero, root.transform).transform, Place("Wave1", Vector3.zero, root.transform).transform };
		HostageScript[] hostages = Enumerable.Range(0, 3).Select(i =>
		{
			// i / 2 puts hostages 0 and 1 in Wave0 and hostage 2 in Wave1, each one metre apart at
			// z 40.
			GameObject hostage = Place("Hostage" + i, new Vector3(i, 0, 40), waves[i / 2]);
			hostage.tag = "Hostage";
			Place("Body", Vector3.zero, hostage.transform).AddComponent<Animator>();
			return hostage.AddComponent<HostageScript>();
		}).ToArray();
		// The manager is added only after its waves and hostages exist under its object.
		HostageManager manager = root.AddComponent<HostageManager>();
		manager.rescueTime = 5f;
		// Hostages stay hidden until their wave is activated.
		Assert.False(hostages[0].gameObject.activeInHierarchy);

		manager.ActivateHostages(0);
		Host.RunSeconds(0.5f);
		// 5 s of rescueTime minus 0.5 s leaves 4.5 s, which shows as "00:04": the display drops
		// the fraction.
		Assert.Equal("00:04", manager.currentTimerString);
		Assert.Same(hostages[0].gameObject, manager.GetCurrentHostage());
		hostages[0].ReleaseHostage();
		// Wave 0 counts as saved only once both of its hostages are released.
		Assert.False(manager.AllHostagesSavedForWave(0));
		hostages[1].ReleaseHostage();
		Assert.True(manager.AllHostagesSavedForWave(0));
		// The mission-wide check still fails while wave 1's hostage is pending.
		Assert.False(manager.AllHostagesSaved());

		manager.ActivateHostages(1);
		// 5.5 s passes the 5 s rescue time: the unreleased hostage dies, and a hostage already
		// released keeps that state.
		Host.RunSeconds(5.5f);
		Assert.Equal(HostageScript.HostageState.k_dead, hostages[2].hostageState);
		Assert.Equal(HostageScript.HostageState.k_released, hostages[1].hostageState);
		// Failure comes a further 2.5 s on, 8 s after wave 1 began.
		Host.RunSeconds(2.5f);
		Assert.Equal(GUIManagerInGame.GamePlayState.FAILED, State);
	}

	[Fact]
	public void ABombReachedInTimeIsDiffusedAndAShotOneGoesOffAndFailsTheMission()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		GameObject root = new GameObject("Bombs");
		// Bombs at z 5 and z 60, each under its own Wave0 or Wave1 child of the manager's root.
		BombScript[] bombs = new[] { 5f, 60f }.Select((z, i) =>
		{
			GameObject bomb = Place("Bomb", new Vector3(0, 0, z), Place("Wave" + i, Vector3.zero, root.transform).transform);
			Explosive(bomb);
			// A 2 m trigger, so walking to the bomb's centre is enough to reach it.
			return Trigger<BombScript>(bomb, 2f);
		}).ToArray();
		BombManager manager = root.AddComponent<BombManager>();
		manager.bombTime = 60f;
		manager.currentTimerText = new GameObject("BombTimer").AddComponent<Text>();

		manager.ActivateBombs(0);
		Host.RunSeconds(0.5f);
		// 60 s minus 0.5 s leaves 59.5 s, shown as "00:59".
		Assert.Equal("00:59", manager.currentTimerText.text);
		// Reaching bomb 0 inside its time defuses it, which clears wave 0.
		Walk(bombs[0].transform.position);
		Assert.True(manager.AllBombsDiffusedForWave(0));
		// The mission-wide check still waits on wave 1.
		Assert.False(manager.AllBombsDiffused());

		manager.ActivateBombs(1);
		// An enemy gunner's bullet on the C4 sets it off at once (EnemyGunnerAI).
		bombs[1].activated = true;
		// A timer below zero on an activated bomb leaves it no time to count down, so it goes off
		// on the following updates.
		bombs[1].timerValue = -1;
		Host.RunSeconds(2.5f);
		// broken on the bomb's GrenadeScript shows that it exploded.
		Assert.True(bombs[1].GetComponent<GrenadeScript>().broken);
		Assert.Equal(GUIManagerInGame.GamePlayState.FAILED, State);
	}

	[Fact]
	public void ClearedWavesRevealTheStoragesAndDestroyingThemAllLetsTheLastKillWin()
	{
		Mission.Start(GameState.AllMissions.k_Peochar_M3);
		// The storages are hidden until the first wave is cleared.
		Assert.False(Mission.At("Storage0").activeSelf);

		Mission.KillWave();
		// Each cleared wave reveals only the next storage: Storage0 now, Storage1 still hidden.
		Assert.True(Mission.At("Storage0").activeSelf);
		Assert.False(Mission.At("Storage1").activeSelf);
		// The HUD's grenade button, pressed twice 6 m before the storage with one grenade left: one is thrown.
		PlayerPrefs.SetInt("Grenades", 1);
		// Stands 6 m short of the storage along z so the thrown grenade lands on it.
		Walk(Mission.At("Storage0").transform.position + new Vector3(0, 0, -6));
		Object.FindObjectOfType<PlayerWeapons>().ThrowGrenade();
		Object.FindObjectOfType<PlayerWeapons>().ThrowGrenade();
		// 1.5 s lets the grenade land and go off.
		Host.RunSeconds(1.5f);
		Assert.Equal("0", Mission.Text("HUD/GamePlayPanel/Grenades"));
		// The notice counts 1 of the mission's 2 storages.
		Assert.Equal("Ammunition Storages Destroyed: 1/2", Mission.Text("HUD/Notification/Text"));
		// One storage is still standing, so the level is not ready to finish.
		Assert.False(GameState.GetInstance.shouldFinishLevel);

		Mission.KillWave();
		// The second storage is destroyed directly through its own method rather than by a
		// grenade.
		Mission.At("Storage1").GetComponent<WeaponRepository>().DestroyWeaponRepository();
		// The last storage sets the finish flag and completes objective 1 immediately.
		Assert.True(GameState.GetInstance.shouldFinishLevel);
		Assert.True(ObjectivesManager.Instance.missionObjectives[1].completed);
		Mission.KillWave();
		// With the finish flag set, the next cleared wave ends the mission, and SUCCESS shows 3.5
		// s later.
		Host.RunSeconds(3.5f);
		Assert.Equal(GUIManagerInGame.GamePlayState.SUCCESS, State);
	}

	/// <summary>The player's grenade goes off where it lands and comes to rest within a few metres there.</summary>
	[Fact]
	public void AThrownGrenadeComesToRestWhereItLands()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Object.FindObjectOfType<PlayerWeapons>().ThrowGrenade();
		// Only the thrown copy is named Grenade(Clone); Single skips any other GrenadeScript in
		// the scene and fails unless exactly one was thrown.
		GrenadeScript grenade = Object.FindObjectsOfType<GrenadeScript>().Single(g => g.name == "Grenade(Clone)");

		// Waits up to 600 frames for the grenade to go off, then records where it was at that
		// moment.
		for (int frame = 0; frame < 600 && !grenade.broken; frame++) Host.RunFrames(1);
		Vector3 landed = grenade.transform.position;
		Host.RunSeconds(2.5f);

		// After 2.5 s more it must still be within 3 m of that point.
		Assert.InRange(Vector3.Distance(landed, grenade.transform.position), 0f, 3f);
	}

	/// <summary>
	/// Walking into a store (its trigger meets the player's body) counts it the mission's way: Sherdil 4 counts its storages
	/// out of four; Sherdil 3's repository is secured and stays; Peochar 4's lab, shown once the first wave falls, counts
	/// only when both its crates are destroyed.
	/// </summary>
	[Theory]
	[InlineData(GameState.AllMissions.k_Sherdil_M4, "Storage0", "Ammunition Storages Destroyed: 1/4", false)]
	[InlineData(GameState.AllMissions.k_Sherdil_M3, "Repository0", "Weapon repository secured : 1/3", true)]
	[InlineData(GameState.AllMissions.k_Peochar_M4, "Lab0/Crate0,Lab0/Crate1", "Labs Destroyed: 1/2", false)]
	public void WalkingIntoAStoreCountsItTheMissionsWay(GameState.AllMissions mission, string stores, string notice, bool stays)
	{
		Mission.Start(mission);
		// Peochar 4's lab appears only after the first wave falls, so that wave is cleared first.
		if (mission == GameState.AllMissions.k_Peochar_M4) Mission.KillWave();
		// The remaining-store count before any walk; it must drop by exactly one.
		int left = WeaponRepositoryManager.Instance.weaponObjectsCount;
		// A store is one path or several comma-separated parts; the lab has two crates.
		string[] paths = stores.Split(',');

		for (int i = 0; i < paths.Length; i++)
		{
			// Checked before each walk: for the lab, destroying the first crate alone leaves the
			// count unchanged.
			Assert.Equal(left, WeaponRepositoryManager.Instance.weaponObjectsCount);
			Walk(Mission.At(paths[i]).transform.position);
		}
		// The notice waits its turn behind those the wave's end queued.
		for (int frame = 0; frame < 1200 && Mission.Text("HUD/Notification/Text") != notice; frame++) Host.RunFrames(1);

		// Both crates together take one off the count, the same as a single storage or repository.
		Assert.Equal(left - 1, WeaponRepositoryManager.Instance.weaponObjectsCount);
		Assert.Equal(notice, Mission.Text("HUD/Notification/Text"));
		// Mission.At returns null for a destroyed object: storages and the lab are removed, while
		// the repository stays in place.
		Assert.Equal(stays, Mission.At(paths[0]) != null);
		// Only one store is done out of several, so the level does not finish.
		Assert.False(GameState.GetInstance.shouldFinishLevel);
	}

	[Fact]
	public void ATimedCheckpointShownByTheGPSArrowLetsTheLevelFinishWhenReached()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		// A 4 m trigger at z 20.
		Checkpoint checkpoint = Trigger<Checkpoint>(Place("Checkpoint", new Vector3(0, 0, 20)), 4f);

		checkpoint.Enable();
		checkpoint.EnableTimer(140);
		GPSIndicator.Instance.EnableGPSIndicator(checkpoint.transform);
		Host.RunSeconds(1f);
		Assert.True(Mission.Shows("HUD/GPS/Arrow"));
		Assert.Equal("20m", Mission.Text("HUD/GPS/Arrow/Distance"));
		// A 140 s timer minus 1 s is 139 s; the half-second range allows for frame timing.
		Assert.InRange(GUIManagerInGame.Instance.timerValueFromCP, 138.5f, 139.5f);

		// Reaching the checkpoint sets the finish flag, hides the GPS arrow and stops the timer.
		Walk(checkpoint.transform.position);
		Assert.True(GameState.GetInstance.shouldFinishLevel);
		Assert.False(Mission.Shows("HUD/GPS/Arrow"));
		float left = GUIManagerInGame.Instance.timerValueFromCP;
		Host.RunSeconds(1f);
		// The checkpoint timer no longer changes once the checkpoint is reached.
		Assert.Equal(left, GUIManagerInGame.Instance.timerValueFromCP);
	}

	[Fact]
	public void ACheckpointTimerRunningOutWarnsThenFailsTheMission()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Checkpoint checkpoint = Trigger<Checkpoint>(Place("Checkpoint", new Vector3(0, 0, 60)), 4f);

		checkpoint.Enable();
		checkpoint.EnableTimer(12);
		Host.RunSeconds(3f);
		// With 9 of the 12 s left, the level-time animator runs as the warning.
		Assert.True(Mission.At("HUD/GamePlayPanel/LevelTime").GetComponent<Animator>().enabled);
		// 12.5 s in total passes the 12 s limit, so the mission fails and the finish flag stays
		// unset.
		Host.RunSeconds(9.5f);
		Assert.Equal(GUIManagerInGame.GamePlayState.FAILED, State);
		Assert.False(GameState.GetInstance.shouldFinishLevel);
	}

	[Fact]
	public void EnemyVehiclesComeOneAfterAnotherAndDestroyingAllFinishesTheLevel()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		// A prefab that the spawner instantiates; the wiring below makes every spawned car carry
		// its damage and gunner parts.
		GameObject car = GameObject.CreatePrefab("EnemyCar");
		CarAI driver = car.AddComponent<CarAI>();
		CarDamage damage = car.AddComponent<CarDamage>();
		damage.carAI = driver;
		damage.Car = car;
		damage.destroyTimer = 1f;
		damage.healthBar = car.AddComponent<Image>();
		damage.Flame = Place("Flame", Vector3.zero, car.transform);
		// The flame starts off, so it shows only once the car takes damage.
		damage.Flame.SetActive(false);
		damage.ExplosionPrefab = GameObject.CreatePrefab("Explosion");
		driver.gunnerGun = Place("Gun", Vector3.zero, car.transform);
		driver.gunnerTripod = Place("Tripod", Vector3.zero, car.transform);
		// The spawner sits at z 80 and sends up to two cars, one at a time, to a single stop at z
		// 60.
		CarSpawner spawner = Place("CarSpawner", new Vector3(0, 0, 80)).AddComponent<CarSpawner>();
		spawner.carPrefab = car;
		spawner.Cars = 2;
		spawner.waypoints = new[] { Place("Stop", new Vector3(0, 0, 60)).transform };
		new GameObject("Cars").AddComponent<CarSpawnerManager>().carSpawners = new[] { spawner };

		Host.RunSeconds(5f);
		Assert.Equal(12, GameController.enemiesShouldDie);
		CarAI first = Object.FindObjectOfType<CarAI>();
		// The first car has reached its only waypoint and stopped exactly on it.
		Assert.True(first.stop);
		Assert.Equal(new Vector3(0, 0, 60), first.transform.position);

		first.GetComponent<CarDamage>().Hit(600f);
		// destroyTimer is 1 s, so 1.5 s covers the wreck's removal and the second car's spawn.
		Host.RunSeconds(1.5f);
		Assert.Equal(1, CarSpawnerManager.Instance.destroyedCars);
		CarAI second = Object.FindObjectOfType<CarAI>();
		Assert.NotSame(first, second);
		// One of two cars destroyed is not enough to finish.
		Assert.False(GameState.GetInstance.shouldFinishLevel);

		second.GetComponent<CarDamage>().Hit(600f);
		// Two frames are far less than destroyTimer, so the finish and objective 0 come when the
		// last car is destroyed, not when its wreck is removed.
		Host.RunFrames(2);
		Assert.True(GameState.GetInstance.shouldFinishLevel);
		Assert.True(ObjectivesManager.Instance.missionObjectives[0].completed);
	}

	[Fact]
	public void MinesSteppedOnOrShotGoOffAndAreCountedDown()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		// One mine 3 m ahead on z to be stepped on, and one off at (40, 0, 40) to be shot.
		MineScript[] mines = new[] { new Vector3(0, 0, 3), new Vector3(40, 0, 40) }.Select(at =>
		{
			GameObject mine = Place("Mine", at);
			Place("RedLight", at, mine.transform).AddComponent<Animator>();
			Explosive(mine);
			mine.GetComponent<GrenadeScript>().isLandmine = true;
			// The Shootable child carries the MineExplosion that receives bullet damage.
			Place("Shootable", at, mine.transform).AddComponent<MineExplosion>();
			return Trigger<MineScript>(mine, 1f);
		}).ToArray();
		LandMineManager manager = new GameObject("LandMines").AddComponent<LandMineManager>();
		// One frame lets the manager count the mines placed in the scene.
		Host.RunFrames(1);
		Assert.Equal(2, manager.minesLeft);

		// With no armor, the blast's damage goes straight to hit points.
		Mission.Player.armorPoints = 0f;
		Walk(mines[0].transform.position);
		Assert.Equal(1, manager.minesLeft);
		Assert.Equal(0f, Mission.Player.hitPoints);
		// An enemy bullet on a mine's layer-19 collider (EnemyGunnerAI).
		mines[1].GetComponentInChildren<MineExplosion>().ApplyDamage(20f);
		// Two hits of 20 set the second mine off, and the count reaches 0.
		mines[1].GetComponentInChildren<MineExplosion>().ApplyDamage(20f);
		Assert.Equal(0, manager.minesLeft);
		Host.RunSeconds(1f);
		// The notice shown a second later is "Left: 1", the one the first blast queued; notices
		// are shown in turn.
		Assert.Equal("Land Mines Left: 1", Mission.Text("HUD/Notification/Text"));
	}

	[Fact]
	public void WalkingOntoPickupsHealsAndAddsGrenadesWithANotice()
	{
		AdService.Reset();
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		FPSPlayer player = Mission.Player;
		Vector3 medicBox = Mission.At("MedicBox").transform.position;

		// At full health the box is not used: it shows "Health Full!" and stays for the next walk.
		Walk(medicBox);
		Assert.Equal("Health Full!", Mission.Text("HUD/PowerUpNotifier/Text"));
		// Stepping off first lets the next walk enter the trigger again.
		Walk(Vector3.zero);
		player.hitPoints = 80f;
		Walk(medicBox);
		// The box's 25 points stop at the maximum.
		Assert.Equal(player.maximumHitPoints, player.hitPoints);
		Host.RunFrames(1);
		// The HUD's health value catches up one frame after the pickup.
		Assert.Equal(player.maximumHitPoints, GUIManagerInGame.health);
		Assert.Equal("Health Picked", Mission.Text("HUD/PowerUpNotifier/Text"));
		Assert.Null(Mission.At("MedicBox"));

		int grenades = PlayerPrefs.GetInt("Grenades");
		// Walking to the PowerUp child adds two grenades and removes the whole GrenadePowerUp
		// parent.
		Walk(Mission.At("GrenadePowerUp/PowerUp").transform.position);
		Assert.Equal(grenades + 2, PlayerPrefs.GetInt("Grenades"));
		Assert.Equal("Grenades Picked", Mission.Text("HUD/PowerUpNotifier/Text"));
		Assert.Null(Mission.At("GrenadePowerUp"));
		Host.RunSeconds(2.5f);
		// The pickup notice hides again within 2.5 s.
		Assert.False(Mission.Shows("HUD/PowerUpNotifier/Text"));
	}

	[Theory]
	[InlineData(ShowResult.Finished, true)]
	[InlineData(ShowResult.Skipped, false)]
	public void ARewardedVideoAfterTheMissionOpensTheGiftBox(ShowResult watched, bool granted)
	{
		AdService.Reset();
		// Every ad shown ends with this result unless one is set per placement.
		AdService.DefaultResult = watched;
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		// Three cleared waves end Ladha mission 2, and the success panel comes 3.5 s later.
		for (int i = 0; i < 3; i++) Mission.KillWave();
		Host.RunSeconds(3.5f);
		// The gift-box offer appears only once a rewarded video is ready, one frame after
		// readiness changes.
		Assert.False(Mission.Shows("HUD/SuccessFailedPanel/WatchVideoGiftBox"));
		AdService.SetReady("rewardedVideo", true);
		Host.RunFrames(1);
		Assert.True(Mission.Shows("HUD/SuccessFailedPanel/WatchVideoGiftBox"));
		// The gift can be grenades, armor or medals, so the sum of all three shows whether
		// anything was granted.
		int owned = PlayerPrefs.GetInt("Grenades") + PlayerPrefs.GetInt("HasArmor") + GameStatisticsManager.Instance.totalMedals;

		Commands.Call("GUIManagerInGame.WatchVideoForGiftBox", null);
		Host.RunSeconds(0.5f);

		Assert.Contains("rewardedVideo", AdService.Shown);
		Assert.Equal(granted, Mission.Shows("HUD/GiftCanvas/GiftBox"));
		// A finished video shows exactly one of the three gifts, and a skipped one shows none.
		Assert.Equal(granted ? 1 : 0, new[] { "Gift1", "Gift2", "Gift3" }.Count(g => Mission.Shows("HUD/GiftCanvas/" + g)));
		Assert.Equal(granted, PlayerPrefs.GetInt("Grenades") + PlayerPrefs.GetInt("HasArmor") + GameStatisticsManager.Instance.totalMedals > owned);
		// The offer button hides after the ad whatever its result.
		Assert.False(Mission.Shows("HUD/SuccessFailedPanel/WatchVideoGiftBox"));
	}

	[Fact]
	public void LowHealthOffersTheRecoveryKitThatRestoresFullHealthForMedals()
	{
		AdService.Reset();
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		GameStatisticsManager.Instance.totalMedals = 50;
		FPSPlayer player = Mission.Player;
		// No armor, so the damage lands on hit points: 80% of the maximum leaves 20%.
		player.armorPoints = 0f;

		player.ApplyDamage(player.maximumHitPoints * 0.8f);
		Assert.True(Mission.Shows("HUD/InjectionPanel/InjectionMedals"));
		// After AdService.Reset no video is ready, so only the medals option is offered.
		Assert.False(Mission.Shows("HUD/InjectionPanel/InjectionAds"));
		Assert.True(Mission.At("HUD/GamePlayPanel/HealthBar").GetComponent<Animator>().enabled);

		Commands.Call("GUIManagerInGame.InjectionWithMedals", null);
		Host.RunFrames(1);
		// The kit costs 20 medals: 50 becomes 30, and health returns to its maximum.
		Assert.Equal(30, GameStatisticsManager.Instance.totalMedals);
		Assert.Equal(player.maximumHitPoints, player.hitPoints);
		Assert.Equal(player.maximumHitPoints, GUIManagerInGame.health);
		Assert.False(Mission.Shows("HUD/InjectionPanel"));
		// Restoring health closes the panel and stops the health bar's warning animation.
		Assert.False(Mission.At("HUD/GamePlayPanel/HealthBar").GetComponent<Animator>().enabled);
	}

	[Fact]
	public void TheShootingRangeRaisesItsTargetWavesInTurnThenCompletesItsObjective()
	{
		Mission.Start(GameState.AllMissions.k_Tutorial);
		TutorialManager range = GameObject.FindWithTag("Tutorial").GetComponent<TutorialManager>();
		// The range has at least two target waves; only the first is raised at the start.
		TargetAI[] first = range.tutorialWave[0].targets, second = range.tutorialWave[1].targets;
		Assert.All(first, t => Assert.True(t.isOn));
		Assert.All(second, t => Assert.False(t.isOn));

		// Each target is hit through its TargetDamage child; two frames later the range moves to
		// wave 1 and raises its targets.
		foreach (TargetAI t in first) t.GetComponentInChildren<TargetDamage>().ApplyDamage();
		Host.RunFrames(2);
		Assert.Equal(1, range.index);
		Assert.All(second, t => Assert.True(t.isOn));
		// The objective waits until the last wave falls.
		Assert.False(ObjectivesManager.Instance.missionObjectives[0].completed);

		foreach (TargetAI t in second) t.GetComponentInChildren<TargetDamage>().ApplyDamage();
		Host.RunFrames(2);
		Assert.True(ObjectivesManager.Instance.missionObjectives[0].completed);
	}

	/// <summary>
	/// The player looks at the wave's static soldier and T opens the laser designator on him: the strike's three jets drop
	/// their missiles, which go off on the ground, and kill him. The HUD counts the strikes left.
	/// </summary>
	[Fact]
	public void TheLaserDesignatorCallsAnAirStrikeThatKillsTheSoldierItPointsAt()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2, 100);
		// Outside the tank mission a scene need not have the tank's controls.
		GUIManagerInGame.Instance.tankControllerUI = null;
		// The wave's first static soldier is the target the player is turned toward.
		CharacterDamage soldier = Object.FindObjectsOfType<EnemyAI>().First(e => e.isStaticEnemy).GetComponent<CharacterDamage>();
		Transform player = GameObject.Find("Player").transform;
		Vector3 look = soldier.transform.position - player.position;
		// y is zeroed, so the player turns only around the vertical axis toward the soldier.
		player.rotation = Quaternion.LookRotation(new Vector3(look.x, 0, look.z));
		Assert.Equal("2", Mission.Text("HUD/GamePlayPanel/AirstrikeButton/Count"));

		// T is held for one frame and released the next, the way a key press would be read.
		Input.SetKey(KeyCode.T, true);
		Host.RunFrames(1);
		Input.SetKey(KeyCode.T, false);
		Host.RunFrames(1);
		Assert.True(Mission.Shows("LaserDesignatorCanvas"));
		Commands.Call("LaserDesignator.CallAirStrike", null);

		// Calling the strike takes one of the two strikes at once and spawns three jets.
		Assert.Equal(1, GameController.Instance.airstrikeLeft);
		Assert.Equal(3, Object.FindObjectsOfType<AeroPlaneMovement>().Length);
		Assert.False(Mission.Shows("LaserDesignatorCanvas"));
		// 8 s lets the missiles fall and explode; the HUD count follows the new number.
		Host.RunSeconds(8f);
		Assert.Equal("1", Mission.Text("HUD/GamePlayPanel/AirstrikeButton/Count"));
		// A destroyed Unity object compares as false, so this checks that the soldier was killed.
		Assert.False(soldier);
	}

	/// <summary>L calls the recon drone above the player (CallDrone on the rig); its indicators come on two seconds later.</summary>
	[Fact]
	public void KeyLCallsTheReconDroneWhoseIndicatorsComeOn()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);

		Input.SetKey(KeyCode.L, true);
		// One frame with L held is enough to bring the drone in above the player.
		Host.RunFrames(1);
		Input.SetKey(KeyCode.L, false);
		UAVCircularMovement drone = Object.FindObjectOfType<UAVCircularMovement>();

		// The drone circles more than 40 m up, and its indicators are off at first.
		Assert.True(drone.transform.position.y > 40f);
		Assert.False(drone.indicators[0].activeSelf);
		// 2.1 s passes the two-second delay before the indicators come on.
		Host.RunSeconds(2.1f);
		Assert.True(drone.indicators[0].activeSelf);
	}

	/// <summary>In French the mission's notices come translated: the grenade pickup and a completed objective.</summary>
	[Fact]
	public void MissionNoticesComeInThePlayersLanguage()
	{
		// The language is set before the mission starts, so the mission's notices come in French.
		I2.Loc.LocalizationManager.CurrentLanguage = "French";
		Mission.Start(GameState.AllMissions.k_Ladha_M2);

		Walk(Mission.At("GrenadePowerUp/PowerUp").transform.position);
		Assert.Equal("Grenades ramassées", Mission.Text("HUD/PowerUpNotifier/Text"));
		ObjectivesManager.Instance.ObjectiveCompleted(0);
		Host.RunFrames(1);
		// Only the translated prefix is checked; the rest is the objective's own text.
		Assert.StartsWith("Objectif accompli: ", Mission.Text("HUD/Notification/Text"));
	}
}
