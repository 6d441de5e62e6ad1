using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The enemies and allies of scenes/Enemies.json against a player rig: soldiers, bombers, gunners,
/// snipers, the boss and allies. The mission's managers stand as bare components.
/// </summary>
public class EnemyTests : GameTest
{
	readonly FPSPlayer player;

	public EnemyTests()
	{
		Load("Enemies");
		new GameObject("GameController").AddComponent<GameController>().enabled = false;
		GUIManagerInGame gui = new GameObject("GUI").AddComponent<GUIManagerInGame>();
		gui.enabled = false;
		gui.suicideAttackWarning = new GameObject("SuicideWarning");
		gui.attackWarning = new GameObject("AttackWarning");
		gui.rangeWarning = new GameObject("RangeWarning");
		GameObject blood = new GameObject("Blood");
		blood.SetActive(false);
		CanvasBloodEffects effects = blood.AddComponent<CanvasBloodEffects>();
		effects.hitIndicator = new GameObject("HitIndicator");
		effects.knifeKillEffect = new GameObject("KnifeKill");
		blood.SetActive(true);
		GameStatisticsManager statistics = new GameObject("Statistics").AddComponent<GameStatisticsManager>();
		statistics.killPointsObj = new GameObject("KillPoints");
		statistics.killPointsHeadObj = new GameObject("HeadKillPoints");

		GameObject body = new GameObject("Player") { tag = "Player", layer = 11 };
		body.transform.position = new Vector3(0, 1, 0);
		body.AddComponent<BoxCollider>().size = new Vector3(0.6f, 2f, 0.6f);
		player = body.AddComponent<FPSPlayer>();
		GameObject weapons = new GameObject("Weapons");
		WeaponBehavior gun = new GameObject("M4").AddComponent<WeaponBehavior>();
		gun.enabled = false;
		weapons.AddComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent = gun;
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		CameraKick kick = camera.AddComponent<CameraKick>();
		kick.playerObj = body;
		kick.weaponObj = weapons;
		Host.RunFrames(1);
		player.maximumHitPoints = player.hitPoints = 1000f;
	}

	static GameObject Spawn(string prefab, float z)
	{
		var prefabs = (Dictionary<string, GameObject>)typeof(SceneTable).GetField("prefabs", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		return (GameObject)Object.Instantiate(prefabs[prefab], new Vector3(0, 0, z), Quaternion.identity);
	}

	[Fact]
	public void SoldierThatSeesThePlayerFiresBurstsThatLowerHisHitPoints()
	{
		GameObject soldier = Spawn("Soldier", 12);
		soldier.GetComponent<NPCAttack>().accuracy = 100;

		Host.RunSeconds(3);

		Assert.Equal(EnemyAI.EnemyState.Shoot, soldier.GetComponent<EnemyAI>().enemyState);
		Assert.True(player.hitPoints < 1000f);
	}

	[Fact]
	public void SoldierAndPlayerTradeFireUntilTheSoldierDies()
	{
		GameObject soldier = Spawn("Soldier", 12);
		CharacterDamage damage = soldier.GetComponent<CharacterDamage>();
		Host.RunSeconds(2);

		for (int i = 0; i < 5 && soldier; i++)
		{
			damage.ApplyDamage(30, Vector3.forward, player.transform.position, false);
			Host.RunSeconds(1);
		}

		Assert.False(soldier);
		Assert.Equal(1, GUI_Controller.KilledAnimals);
		Assert.Equal(1, GameStatisticsManager.Instance.killsCurrentLevel);
		Assert.True(player.hitPoints < 1000f);
		Assert.Equal(GameObject.FindWithTag("DeadBodies").transform, Object.FindObjectOfType<RagdollManager>().transform.parent);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SoldierPatrolsHisWaypointsInOrder(bool patrolOnce)
	{
		player.transform.position = new Vector3(0, 1, -200);
		Transform route = new GameObject("Route").transform;
		AutoWayPoint first = new GameObject("A").AddComponent<AutoWayPoint>();
		first.transform.SetParent(route);
		first.transform.position = new Vector3(10, 0, 0);
		AutoWayPoint second = new GameObject("B").AddComponent<AutoWayPoint>();
		second.transform.SetParent(route);
		second.transform.position = new Vector3(10, 0, 10);
		EnemyAI soldier = Spawn("Soldier", 0).GetComponent<EnemyAI>();
		soldier.doPatrol = soldier.walkOnPatrol = true;
		soldier.patrolOnce = patrolOnce;
		soldier.firstWayPoint = first;

		Host.RunSeconds(7);
		Assert.True(Vector3.Distance(soldier.transform.position, first.transform.position) < 2.5f);
		Host.RunSeconds(9);

		float fromSecond = Vector3.Distance(soldier.transform.position, second.transform.position);
		Assert.True(patrolOnce ? fromSecond < 1.2f : fromSecond > 2f);
		Assert.Equal(patrolOnce ? EnemyAI.EnemyState.Idle : EnemyAI.EnemyState.Patrol, soldier.enemyState);
	}

	[Fact]
	public void CoverSoldierTakesCoverBehindAWallAndReleasesItWhenKilled()
	{
		CoverParent cover = new GameObject("Cover").AddComponent<CoverParent>();
		cover.transform.position = new Vector3(0, 0, 12);
		new GameObject("Spot").transform.SetParent(cover.transform, false);
		cover.transform.GetChild(0).localPosition = new Vector3(0, 0, 1);
		GameObject wall = new GameObject("Wall") { layer = 10 };
		wall.transform.position = new Vector3(0, 0.6f, 12);
		wall.AddComponent<BoxCollider>().size = new Vector3(3, 1.2f, 0.5f);
		GameObject soldier = Spawn("CoverSoldier", 28);

		Host.RunSeconds(4);

		Assert.True(cover.occupied);
		Assert.Equal(cover, soldier.GetComponent<EnemyAINew>().coverPoint);
		soldier.GetComponent<CharacterDamage>().ApplyDamage(1000, Vector3.forward, player.transform.position, false);
		Host.RunSeconds(1);
		Assert.False(cover.occupied);
	}

	[Theory]
	[InlineData("Soldier")]
	[InlineData("CoverSoldier")]
	public void GrenadeIsThrownWithTheConfiguredRadiusAndDamage(string prefab)
	{
		GameObject soldier = Spawn(prefab, 10);
		EnemyAI.GrenadeConfig config = soldier.GetComponent<EnemyAI>() ? soldier.GetComponent<EnemyAI>().grenadeConfig : soldier.GetComponent<EnemyAINew>().grenadeConfig;
		config.SetGrenadeConfig(true, 0f, 50f, 0f, 7f, 3f);

		Host.RunSeconds(2);

		GrenadeScript grenade = Object.FindObjectsOfType<GrenadeScript>().First(g => g.isEnemyGrenade);
		Assert.Equal(7f, grenade.radius);
		Assert.Equal(3f, grenade.damageMultiplier);
	}

	[Fact]
	public void SuicideBomberRunsAtThePlayerAndBlowsUp()
	{
		GameObject bomber = Spawn("SuicideBomber", 15);
		EnemyAI ai = bomber.GetComponent<EnemyAI>();
		ai.isSuicideBomber = true;
		ai.shootRange = 3;
		ai.dontComeCloserRange = 10;

		Host.RunSeconds(6);

		Assert.True(player.hitPoints < 1000f);
		Assert.False(bomber);
		Assert.False(GUIManagerInGame.Instance.suicideAttackWarning.activeSelf);
	}

	[Fact]
	public void GunnerFiresAtThePlayerAndHisDeathIsCounted()
	{
		new GameObject("HUD").AddComponent<HUDFPS>();
		new GameObject("Trails").AddComponent<HelliBulletTrailManager>();
		GameObject nest = Spawn("EnemyGunner", 15);
		EnemyGunnerAI gunner = nest.GetComponentInChildren<EnemyGunnerAI>();
		gunner.accuracy = 100;

		Host.RunSeconds(3);
		Assert.True(player.hitPoints < 1000f);

		gunner.ApplyDamage(1000, Vector3.forward, player.transform.position, false);
		Host.RunSeconds(1);

		Assert.False(nest);
		Assert.Equal(1, GUI_Controller.KilledAnimals);
		Assert.Equal(GameObject.FindWithTag("DeadBodies").transform, Object.FindObjectOfType<FadeOut>().transform.parent);
	}

	[Fact]
	public void SniperHitsThePlayerAndAHeadShotKillIsCounted()
	{
		GameObject post = Spawn("EnemySniper", 40);
		EnemySniperAI sniper = post.GetComponentInChildren<EnemySniperAI>();
		sniper.accuracy = 100;
		sniper.fireRate = 1;

		Host.RunSeconds(2.5f);
		Assert.True(player.hitPoints < 1000f);

		sniper.ApplyDamage(1000, Vector3.forward, player.transform.position, true);
		Host.RunSeconds(1);

		Assert.False(post);
		Assert.Equal(1, GUI_Controller.KilledAnimals);
		Assert.Equal(1, GUIManagerInGame.KilledAnimals);
		Assert.Equal(1, GameController.waveIndexCounter);
		Assert.Equal(1, GameStatisticsManager.Instance.headKillsCurrentLevel);
		Assert.False(sniper.animator.enabled);
	}

	[Fact]
	public void BossRunsAwayWhenHurtThenFightsOn()
	{
		GameObject boss = Spawn("CoverSoldier", 10);
		BossAI bossAI = boss.AddComponent<BossAI>();
		Host.RunFrames(1);

		boss.GetComponent<CharacterDamage>().ApplyDamage(10, Vector3.forward, player.transform.position, false);
		Assert.False(boss.GetComponent<EnemyAINew>().enabled);
		Host.RunSeconds(3.2f);

		Assert.True(Vector3.Distance(boss.transform.position, player.transform.position) > 25f);
		Assert.False(bossAI.fleeing);
		Assert.True(boss.GetComponent<EnemyAINew>().enabled);
	}

	[Fact]
	public void AllyFollowsThePlayerAndKillsTheEnemyNearHim()
	{
		GameObject ally = Spawn("Ally", -20);
		ally.GetComponent<CoopAI>().playerRadiusToTarget = 6;
		ally.GetComponent<CoopAI>().walkSpeed = 4;
		Host.RunSeconds(6);
		Assert.True(Vector3.Distance(ally.transform.position, player.transform.position) < 15f);

		GameObject soldier = Spawn("Soldier", ally.transform.position.z - 10);
		soldier.GetComponent<EnemyAI>().enabled = false;
		Host.RunSeconds(15);

		Assert.False(soldier);
		Assert.Equal(1, GUI_Controller.KilledAnimals);
	}
}
