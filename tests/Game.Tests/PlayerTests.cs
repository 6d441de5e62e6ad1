using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's rig in a campaign mission: moving, firing at what the camera aims at, reloading, taking damage
/// (armor first) with the HUD's health following, and switching guns. Healing, the recovery kit and dying are in
/// MissionSystemsTests and MissionTests.
/// </summary>
public class PlayerTests : GameTest
{
	static FPSPlayer Player { get { return Object.FindObjectOfType<FPSPlayer>(); } }

	/// <summary>Loads the mission's scene; its first wave spawns at once. away puts the player out of the enemies' reach.</summary>
	static void LoadMission(GameState.AllMissions mission, bool away = false)
	{
		GameState.GetInstance.currentMission = mission;
		PlayerPrefs.SetInt("currentLevel", (int)mission);
		Load(GameState.GetInstance.SceneName((int)mission), 1);
		if (away)
			Object.FindObjectOfType<FPSPlayer>().transform.position = new Vector3(0f, 0f, -500f);
		Host.RunFrames(60);
	}

	/// <summary>
	/// Stands the player distance before the first wave's middle soldier (spawned at 0,0,30), facing
	/// it, the camera at the height of the point aimAt gives.
	/// </summary>
	static CharacterDamage FaceEnemy(float distance, System.Func<CharacterDamage, Vector3> aimAt)
	{
		CharacterDamage enemy = Object.FindObjectsOfType<CharacterDamage>().OrderBy(c => Mathf.Abs(c.transform.position.x)).First();
		Vector3 target = aimAt(enemy);
		Vector3 eye = Player.transform.Find("PlayerUpper/Main Camera").localPosition;
		Player.transform.position = new Vector3(target.x, target.y - eye.y, target.z - distance);
		Player.transform.rotation = Quaternion.identity;
		Host.RunFrames(1);
		return enemy;
	}

	/// <summary>A character with no AI of its own: a capsule with 1000 hit points.</summary>
	static CharacterDamage NewCharacter(Vector3 position)
	{
		var character = new GameObject("Character");
		character.AddComponent<CapsuleCollider>();
		CharacterDamage body = character.AddComponent<CharacterDamage>();
		body.hitPoints = 1000f;
		body.dieSound = new AudioClip[0];
		body.healthBar = new GameObject("HealthBar");
		body.healthBarImage = new GameObject("HealthBarImage").AddComponent<UnityEngine.UI.Image>();
		character.transform.position = position;
		Host.RunFrames(1);
		return body;
	}

	static void HoldFire(int frames)
	{
		Commands.Call("InputControl.FireDown", null);
		Host.RunFrames(frames);
		Commands.Call("InputControl.FireUp", null);
	}

	/// <summary>
	/// With the Mp5's accuracy upgraded to 100 every shot lands where the camera aims. Mp5: damage 30
	/// (+3 a damage level), range 22; a target twice as far takes half.
	/// </summary>
	[Theory]
	[InlineData(8f, 0, 30f)]
	[InlineData(44f, 2, 18f)]
	public void FiringSpendsTheMagazineCountsShotsAndHurtsTheCharacterInSight(float distance, int damageLevel, float damagePerShot)
	{
		PlayerPrefs.SetInt("WeaponLevelMp5k_Accuracy", 15);
		PlayerPrefs.SetInt("WeaponLevelMp5k_Damage", damageLevel);
		LoadMission(GameState.AllMissions.k_Ladha_M2, true);
		Transform eye = Player.transform.Find("PlayerUpper/Main Camera");
		// The capsule (radius 0.5) faces the camera at distance.
		CharacterDamage body = NewCharacter(eye.position + eye.forward * (distance + 0.5f));

		HoldFire(10);

		int shots = GameStatisticsManager.Instance.shotsFiredCurrentLevel;
		Assert.InRange(shots, 1, 10);
		Assert.Equal(GameState.AllGuns.Mp5, GameState.GetInstance.currentWeapon);
		Assert.Equal(30 - shots, GUIManagerInGame.magazinebullets);
		Assert.Equal(120, GUIManagerInGame.totalbullets);
		Assert.Equal(shots, GameStatisticsManager.Instance.shotsHitEnemyCurrentLevel);
		Assert.Equal(1000f - shots * damagePerShot, body.hitPoints, 3);
	}

	[Fact]
	public void HeadShotsKillTheEnemyAndRaiseKillAndHeadshotCounts()
	{
		// Accuracy upgraded to 100: every shot lands on the head, none on the body.
		PlayerPrefs.SetInt("WeaponLevelMp5k_Accuracy", 15);
		LoadMission(GameState.AllMissions.k_Ladha_M2);
		FaceEnemy(6f, e => e.GetComponentInChildren<RagdollManager>().head.transform.position);

		HoldFire(120);
		Host.RunFrames(30);

		Assert.Equal(1, GameStatisticsManager.Instance.killsCurrentLevel);
		Assert.Equal(1, GameStatisticsManager.Instance.headKillsCurrentLevel);
		Assert.Equal(1, GUIManagerInGame.KilledEnemies);
	}

	[Fact]
	public void AnEmptyMagazineReloadsFromTheReserve()
	{
		LoadMission(GameState.AllMissions.k_Ladha_M2, true);
		Commands.Call("PlayerWeapons.SelectWeaponSecondary", null);

		HoldFire(150);
		Assert.Equal(0, GUIManagerInGame.magazinebullets);
		Host.RunSeconds(2f);

		Assert.Equal(GameState.AllGuns.M1911, GameState.GetInstance.currentWeapon);
		Assert.Equal(7, GUIManagerInGame.magazinebullets);
		Assert.Equal(42 - 7, GUIManagerInGame.totalbullets);
		Assert.Equal(7, GUIManagerInGame.totalbulletsPerMagazine);
	}

	[Fact]
	public void AnEnemyThatSeesThePlayerLowersHisHealthOnTheHud()
	{
		LoadMission(GameState.AllMissions.k_Ladha_M2);
		FaceEnemy(8f, e => e.GetComponent<Collider>().bounds.center);

		for (int i = 0; i < 600 && Player.hitPoints == Player.maximumHitPoints; i++)
			Host.RunFrames(1);
		Host.RunFrames(1);

		Assert.True(Player.hitPoints < Player.maximumHitPoints);
		Assert.Equal(Player.hitPoints, GUIManagerInGame.health);
		Assert.Equal(Player.hitPoints / 100f, GUIManagerInGame.Instance.healthCounter.value, 3);
	}

	/// <summary>Armor at level 1 of 4 holds a quarter of the maximum health: 25 points.</summary>
	[Fact]
	public void EquippedArmorTakesTheDamageFirst()
	{
		LoadMission(GameState.AllMissions.k_Ladha_M2, true);
		PlayerPrefs.SetInt("HasArmor", 0);
		Commands.Call("GUIManagerInGame.IncrementArmorAndEquip", "1");

		Player.ApplyDamage(10f, false);
		Assert.Equal(100f, Player.hitPoints);
		Assert.Equal(0, PlayerPrefs.GetInt("HasArmor"));

		Player.ApplyDamage(30f, false);
		Host.RunFrames(1);
		Assert.Equal(85f, GUIManagerInGame.health);
	}

	[Fact]
	public void ThePickupHandsOverTheTertiaryWeaponAndThePrimaryComesBack()
	{
		LoadMission(GameState.AllMissions.k_Ladha_M1, true);
		GameObject pickup = GameObject.Find("MachineGunPickup");

		Player.transform.position = pickup.transform.position;
		Host.RunFrames(3);

		Assert.Equal(GameState.AllGuns.MachineGun, GameState.GetInstance.currentWeapon);
		Assert.Equal(100, GUIManagerInGame.magazinebullets);
		Assert.Equal(300, GUIManagerInGame.totalbullets);
		Assert.False(pickup);

		Commands.Call("PlayerWeapons.SelectWeaponPrimary", null);
		Host.RunFrames(1);
		Assert.Equal(GameState.AllGuns.Mp5, GameState.GetInstance.currentWeapon);
		Assert.Equal(30, GUIManagerInGame.magazinebullets);
	}

	[Theory]
	[InlineData(true, false)]
	[InlineData(false, true)]
	public void ADeadBodyIsRemovedAfterItsStayTimeOnlyWhenRemovalIsOn(bool removeBody, bool stays)
	{
		LoadMission(GameState.AllMissions.k_Ladha_M2, true);
		GameObject deadBody = GameObject.CreatePrefab("DeadBody");
		deadBody.AddComponent<RemoveBody>();
		CharacterDamage body = NewCharacter(Vector3.zero);
		body.deadReplacement = deadBody.transform;
		body.removeBody = removeBody;
		body.bodyStayTime = 2f;

		body.Die();
		Host.RunSeconds(1f);
		Assert.True(GameObject.Find("DeadBody(Clone)"));
		Host.RunSeconds(1.5f);

		Assert.Equal(stays, (bool)GameObject.Find("DeadBody(Clone)"));
	}

	[Theory]
	[InlineData(false, 4f)]
	[InlineData(true, 0f)]
	public void TheJoystickWalksThePlayerUnlessMovementIsDisabled(bool disabled, float metres)
	{
		LoadMission(GameState.AllMissions.k_Ladha_M2, true);
		GameController.Instance.disablePlayerMovement = disabled;
		Vector3 start = Player.transform.position;

		Input.SetAxis("Vertical", 1f);
		Host.RunSeconds(1f);
		Input.SetAxis("Vertical", 0f);

		Assert.Equal(metres, Vector3.Distance(start, Player.transform.position), 1);
	}
}
