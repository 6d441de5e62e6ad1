using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The enemies and allies of the missions' waves, as GameController spawns them with their presets: each test starts the
/// mission whose wave holds the enemy and stands the rest of that wave aside, so what the player meets is that enemy's.
/// The player wears Mission.Start's armor: a hit shows as armor lost.
/// </summary>
public class EnemyTests : GameTest
{
	static FPSPlayer Player { get { return Mission.Player; } }

	static bool PlayerHit { get { return Player.armorPoints < Mission.Armor; } }

	/// <summary>The living enemy of the wave that carries T and matches, the rest of the wave switched off.</summary>
	static T Only<T>(System.Func<T, bool> match = null) where T : Component
	{
		T enemy = Object.FindObjectsOfType<T>().First(e => match == null || match(e));
		foreach (GameObject other in Object.FindObjectsOfType<CharacterDamage>().Select(c => c.gameObject)
			.Concat(Object.FindObjectsOfType<EnemyGunnerAI>().Select(g => g.transform.parent.gameObject))
			.Concat(Object.FindObjectsOfType<EnemySniperAI>().Select(s => s.transform.parent.gameObject)))
			if (!enemy.transform.IsChildOf(other.transform)) other.SetActive(false);
		return enemy;
	}

	static void RunUntil(System.Func<bool> done, float seconds)
	{
		for (int frame = 0; frame < seconds * 60 && !done(); frame++) Host.RunFrames(1);
	}

	[Fact]
	public void ASoldierThatSpotsThePlayerFiresBurstsAtHimAndHisDeathIsCounted()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		EnemyAI soldier = Only<EnemyAI>(e => !e.isStaticEnemy);
		soldier.GetComponent<NPCAttack>().accuracy = 100;

		RunUntil(() => PlayerHit, 5);
		Assert.Equal(EnemyAI.EnemyState.Shoot, soldier.enemyState);
		Assert.True(PlayerHit);

		soldier.GetComponent<CharacterDamage>().ApplyDamage(1000, Vector3.forward, Player.transform.position, false);
		Host.RunSeconds(1);

		Assert.False(soldier);
		Assert.Equal(1, GUIManagerInGame.KilledEnemies);
		Assert.Equal(1, GameStatisticsManager.Instance.killsCurrentLevel);
		Assert.Equal(GameObject.FindWithTag("DeadBodies").transform, Object.FindObjectOfType<RagdollManager>().transform.parent);
	}

	/// <summary>
	/// Ladha 2's static soldier, hit three times by the player who stands far off: a hit widens his sight to three times
	/// its range once, so the player four hundred metres away is out of it and he gives up.
	/// </summary>
	[Fact]
	public void AHitWidensASoldiersSightOnceNotOnEveryHit()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		EnemyAI soldier = Only<EnemyAI>(e => e.isStaticEnemy);
		GameController.Instance.player.transform.position = soldier.transform.position + new Vector3(0, 1, -400);
		Assert.True(400 > soldier.attackRange * 3);

		for (int hit = 0; hit < 3; hit++)
			soldier.GetComponent<CharacterDamage>().ApplyDamage(1, Vector3.forward, Player.transform.position, false);
		Host.RunSeconds(2);

		Assert.Equal(EnemyAI.EnemyState.Idle, soldier.enemyState);
	}

	/// <summary>
	/// Peochar mission 4's first wave: its two stealth soldiers patrol the mission's route from the way points their
	/// entries name (GameController.wayPoints 0 and 1); the player stays back. One walks it once, or round and round.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void SoldierPatrolsHisWaypointsInOrder(bool patrolOnce)
	{
		Mission.Start(GameState.AllMissions.k_Peochar_M4);
		GameController.Instance.player.transform.position = new Vector3(0, 1, -200);
		EnemyAI[] patrol = Object.FindObjectsOfType<EnemyAI>().Where(e => e.doPatrol).OrderBy(e => e.transform.position.x).ToArray();
		Assert.Equal(new[] { "W0", "W2" }, patrol.Select(e => e.firstWayPoint.name));
		EnemyAI soldier = patrol[0];
		soldier.patrolOnce = patrolOnce;
		Transform[] route = Mission.At("PatrolRoute").GetComponentsInChildren<AutoWayPoint>().Select(w => w.transform).ToArray();

		Host.RunSeconds(5);
		Assert.True(Vector3.Distance(soldier.transform.position, route[0].position) < 2.5f);
		Host.RunSeconds(50);

		float fromLast = Vector3.Distance(soldier.transform.position, route[3].position);
		Assert.True(patrolOnce ? fromLast < 1.2f : fromLast > 2f);
		Assert.Equal(patrolOnce ? EnemyAI.EnemyState.Idle : EnemyAI.EnemyState.Patrol, soldier.enemyState);
	}

	/// <summary>
	/// The wave's cover soldier, spawned facing the player who stands back out of his range: he runs to the nearest of the
	/// mission's covers (a CoverParent wall whose children are the spots), fires from it, and leaves it free when killed.
	/// </summary>
	[Fact]
	public void ACoverSoldierTakesCoverFiresFromItAndReleasesItWhenKilled()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		EnemyAINew soldier = Only<EnemyAINew>();
		GameController.Instance.player.transform.position = new Vector3(0, 1, -12);

		RunUntil(() => soldier.coverPoint && Vector3.Distance(soldier.transform.position, soldier.coverPoint.transform.position) < 3f, 10);
		CoverParent cover = soldier.coverPoint;
		Assert.Equal(Mission.At("CoverPoints"), cover.transform.parent.gameObject);
		Assert.True(cover.occupied);
		float armor = Player.armorPoints;
		RunUntil(() => Player.armorPoints < armor, 15);
		Assert.True(Player.armorPoints < armor);
		Assert.Equal(cover, soldier.coverPoint);

		soldier.GetComponent<CharacterDamage>().ApplyDamage(1000, Vector3.forward, Player.transform.position, false);
		Host.RunSeconds(1);
		Assert.False(cover.occupied);
	}

	/// <summary>
	/// Ladha 2's first wave: the static soldier whose entry says canThrowGrenade (EnemyAI) and the cover soldier (EnemyAINew)
	/// throw grenades as their presets configure them; their guns held, the grenade alone lands on the ground near the
	/// player, goes off and hurts him.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AGrenadeIsThrownWithThePresetsRadiusAndDamageAndGoesOffNearThePlayer(bool coverSoldier)
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		MonoBehaviour soldier = coverSoldier ? Only<EnemyAINew>() : (MonoBehaviour)Only<EnemyAI>(e => e.isStaticEnemy);
		EnemyAI.GrenadeConfig config = coverSoldier ? ((EnemyAINew)soldier).grenadeConfig : ((EnemyAI)soldier).grenadeConfig;
		soldier.GetComponent<NPCAttack>().enabled = false;

		RunUntil(() => Object.FindObjectsOfType<GrenadeScript>().Any(g => g.isEnemyGrenade), 20);

		GrenadeScript grenade = Object.FindObjectsOfType<GrenadeScript>().First(g => g.isEnemyGrenade);
		Assert.True(config.grenadeEnabled);
		Assert.Equal(config.damageRadius, grenade.radius);
		Assert.Equal(config.dmg, grenade.damageMultiplier);
		Assert.False(PlayerHit);
		RunUntil(() => grenade.broken, 6);
		Assert.True(Vector3.Distance(grenade.transform.position, Player.transform.position) < 6f);
		Host.RunFrames(1);
		Assert.True(PlayerHit);
	}

	[Fact]
	public void ABazookaShooterFiresRocketsThatHitThePlayer()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M1);
		EnemyAINew bazooka = Only<EnemyAINew>(e => e.bazookaEnemy);
		bazooka.GetComponent<BazookaFire>().accuracy = 100;

		RunUntil(() => PlayerHit, 10);

		Assert.True(PlayerHit);
		Assert.NotEmpty(Object.FindObjectsOfType<BazookaTrigger>());
	}

	/// <summary>The second wave's suicide bomber, with the ranges and timer GameController gives him.</summary>
	[Fact]
	public void ASuicideBomberRunsAtThePlayerWithAWarningAndBlowsUp()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Mission.KillWave();
		EnemyAI bomber = Only<EnemyAI>(e => e.isSuicideBomber);
		float from = Vector3.Distance(bomber.transform.position, Player.transform.position);

		Host.RunSeconds(2);
		Assert.True(GUIManagerInGame.Instance.suicideAttackWarning.activeSelf);
		Assert.True(Vector3.Distance(bomber.transform.position, Player.transform.position) < from - 5f);
		RunUntil(() => !bomber, 10);

		Assert.False(bomber);
		Assert.False(GUIManagerInGame.Instance.suicideAttackWarning.activeSelf);
	}

	/// <summary>
	/// Peochar mission 2's first wave holds a gunner: he aims by the width of the player's BoxCollider and his fire lands;
	/// its push leaves the player standing on the ground.
	/// </summary>
	[Fact]
	public void AGunnerFiresAtThePlayerAndHisDeathIsCounted()
	{
		Mission.Start(GameState.AllMissions.k_Peochar_M2);
		EnemyGunnerAI gunner = Only<EnemyGunnerAI>();
		GameObject nest = gunner.transform.parent.gameObject;
		gunner.accuracy = 100;
		float height = Player.transform.position.y;

		RunUntil(() => PlayerHit, 5);
		Assert.True(PlayerHit);
		Assert.Equal(1f, gunner.targetWidth);
		Host.RunSeconds(3);
		Assert.Equal(height, Player.transform.position.y, 1);

		gunner.ApplyDamage(1000, Vector3.forward, Player.transform.position, false);
		Host.RunSeconds(1);

		Assert.False(nest);
		Assert.Equal(1, GUIManagerInGame.KilledEnemies);
		Assert.Equal(GameObject.FindWithTag("DeadBodies").transform, Object.FindObjectOfType<FadeOut>().transform.parent);
	}

	/// <summary>
	/// A gunner whose target dies, Peochar 2's player or Peochar 1's Cobra that the player flies, stops firing: his
	/// muzzle flash and fire pose go and he stays idle.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AGunnerStopsFiringOnceHisTargetIsDead(bool cobra)
	{
		if (cobra)
			VehicleTests.FlyCobra();
		else
			Mission.Start(GameState.AllMissions.k_Peochar_M2);
		EnemyGunnerAI gunner = Only<EnemyGunnerAI>();
		RunUntil(() => gunner.muzzle.activeSelf, 2);
		Assert.True(gunner.muzzle.activeSelf);

		if (cobra)
			gunner.heliDamageScript.ApplyDamage(100000);
		else
		{
			Player.armorPoints = 0f;
			Player.ApplyDamage(100000);
		}
		Host.RunFrames(2);

		Assert.Equal(EnemyGunnerAI.EnemyState.Idle, gunner.enemyState);
		Assert.False(gunner.muzzle.activeSelf);
		Assert.Equal(0, gunner.animator.GetInteger("state"));
	}

	/// <summary>
	/// Once Peochar 1's last wave is cleared the Mi-17 sets its commandos down one after another: each calls the next
	/// once he is clear of the drop point, and the last one's call ends the mission.
	/// </summary>
	[Fact]
	public void TheMi17sCommandosComeOutOneAfterAnother()
	{
		VehicleTests.FlyCobra();
		for (int wave = 0; wave < 4; wave++) Mission.KillWave();

		RunUntil(() => Mission.Shows("SSG/Commando1"), 5);
		Host.RunFrames(5);
		Assert.True(Mission.Shows("SSG/Commando1"));
		Assert.False(Mission.Shows("SSG/Commando2"));
		Assert.False(GameState.GetInstance.shouldFinishLevel);

		RunUntil(() => GameState.GetInstance.shouldFinishLevel, 5);
		Assert.True(Mission.Shows("SSG/Commando2"));
	}

	/// <summary>Sherdil mission 1's first wave holds a sniper.</summary>
	[Fact]
	public void ASniperHitsThePlayerAndAHeadShotKillIsCounted()
	{
		Mission.Start(GameState.AllMissions.k_Sherdil_M1);
		EnemySniperAI sniper = Only<EnemySniperAI>();
		GameObject post = sniper.transform.parent.gameObject;
		sniper.accuracy = 100;

		RunUntil(() => PlayerHit, 5);
		Assert.True(PlayerHit);

		sniper.ApplyDamage(1000, Vector3.forward, Player.transform.position, true);
		Host.RunSeconds(1);

		Assert.False(post);
		Assert.Equal(1, GUIManagerInGame.KilledEnemies);
		Assert.Equal(1, GameController.waveIndexCounter);
		Assert.Equal(1, GameStatisticsManager.Instance.headKillsCurrentLevel);
		Assert.False(sniper.animator.enabled);
	}

	[Fact]
	public void ASnipersFatalShotIsNamedOnTheFailureScreen()
	{
		Mission.Start(GameState.AllMissions.k_Sherdil_M1);
		Only<EnemySniperAI>().accuracy = 100;
		Player.armorPoints = 0f;
		Player.hitPoints = 5f;

		RunUntil(() => Player.hitPoints <= 0, 5);
		Host.RunSeconds(2.5f);
		Assert.Equal("Alarm Raised! You were killed by enemy sniper", Mission.Text("HUD/SuccessFailedPanel/FailedPanel/Hint"));
	}

	/// <summary>No scene of the table holds a boss: the wave's cover soldier is made one.</summary>
	[Fact]
	public void ABossRunsAwayWhenHurtThenFightsOn()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		EnemyAINew boss = Only<EnemyAINew>();
		BossAI bossAI = boss.gameObject.AddComponent<BossAI>();
		Host.RunFrames(1);

		boss.GetComponent<CharacterDamage>().ApplyDamage(10, Vector3.forward, Player.transform.position, false);
		Assert.False(boss.enabled);
		Host.RunSeconds(3.2f);

		Assert.True(Vector3.Distance(boss.transform.position, Player.transform.position) > 25f);
		Assert.False(bossAI.fleeing);
		Assert.True(boss.enabled);
	}

	/// <summary>
	/// Peochar mission 2's squad (CoopAI off way points) keeps up with the player as he walks towards the first wave, takes
	/// the covers there and kills one of its men.
	/// </summary>
	[Fact]
	public void TheSquadFollowsThePlayerAndFightsAtHisSide()
	{
		Mission.Start(GameState.AllMissions.k_Peochar_M2);
		CoopAI[] squad = Object.FindObjectsOfType<CoopAI>();

		Input.SetAxis("Vertical", 1f);
		Host.RunSeconds(6);
		Input.SetAxis("Vertical", 0f);
		RunUntil(() => GUIManagerInGame.KilledEnemies > 0, 40);

		Assert.Equal(2, squad.Length);
		Assert.All(squad, ally => Assert.True(ally.transform.position.z > 15f, "at " + ally.transform.position));
		Assert.Equal(1, GUIManagerInGame.KilledEnemies);
	}

	/// <summary>
	/// Peochar mission 2's squad, led towards a soldier of the first wave (the rest stood aside), takes covers; the cover
	/// an ally fights from (his comrade then stood aside too) is free once that soldier dies, or the ally.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AnAllysCoverIsFreeOnceHisFightEnds(bool allyDies)
	{
		Mission.Start(GameState.AllMissions.k_Peochar_M2);
		CoopAI[] squad = Object.FindObjectsOfType<CoopAI>();
		CharacterDamage enemy = Only<EnemyAI>().GetComponent<CharacterDamage>();
		foreach (CoopAI a in squad) a.gameObject.SetActive(true);
		Input.SetAxis("Vertical", 1f);
		Host.RunSeconds(6);
		Input.SetAxis("Vertical", 0f);

		RunUntil(() => squad.Any(a => a.aiState == CoopAI.AIState.Cover), 20);
		CoopAI ally = squad.First(a => a.aiState == CoopAI.AIState.Cover);
		foreach (CoopAI other in squad.Where(a => a != ally)) other.gameObject.SetActive(false);
		CoverParent cover = ally.coverPoint;
		Assert.True(cover.occupied);
		Assert.Equal(enemy.transform, ally.target);
		(allyDies ? ally.GetComponent<CharacterDamage>() : enemy).ApplyDamage(1000, Vector3.forward, Player.transform.position, false);
		Host.RunSeconds(1);

		Assert.False(cover.occupied);
	}

	/// <summary>
	/// Peochar mission 2's squad, the player stepped back away from them and from the enemy: an ally heads for one point
	/// beside the player and keeps to it while the player stands.
	/// </summary>
	[Fact]
	public void AnAllyFollowingThePlayerKeepsToOnePointBesideHim()
	{
		Mission.Start(GameState.AllMissions.k_Peochar_M2);
		CoopAI ally = Object.FindObjectsOfType<CoopAI>().First();
		GameController.Instance.player.transform.position = new Vector3(0, 1, -30);

		RunUntil(() => ally.aiState == CoopAI.AIState.FollowPlayer, 6);
		Host.RunFrames(1);
		Vector3 point = ally.agent.destination;
		Assert.True(Vector3.Distance(point, Player.transform.position) <= ally.playerRadiusToTarget);
		for (int frame = 0; frame < 30; frame++)
		{
			Host.RunFrames(1);
			Assert.Equal(CoopAI.AIState.FollowPlayer, ally.aiState);
			Assert.Equal(point, ally.agent.destination);
		}
	}

	/// <summary>
	/// The tank mission's two allies walk towards their waypoint and fight the wave in their way: with its cover soldiers
	/// stood aside, they kill its gunner; then they reach the waypoint and lock the stronghold there for the tank.
	/// </summary>
	[Fact]
	public void AlliesLockTheStrongholdAtTheirWaypointAndKillAnEnemy()
	{
		GameState.GetInstance.currentMission = GameState.AllMissions.k_Sherdil_M2;
		Load("SherdilScene2", 10);
		Commands.Call("GUIManagerInGame.SwitchOffHelpScreen", null);
		foreach (EnemyAINew soldier in Object.FindObjectsOfType<EnemyAINew>()) soldier.gameObject.SetActive(false);

		RunUntil(() => GUIManagerInGame.KilledEnemies > 0, 120);
		Assert.Equal(1, GUIManagerInGame.KilledEnemies);
		Assert.Empty(Object.FindObjectsOfType<EnemyGunnerAI>());

		RunUntil(() => Mission.At("Stronghold/LockCanvas").activeSelf, 30);
		Assert.True(Mission.At("Stronghold/LockCanvas").activeSelf);
	}

	/// <summary>
	/// The tank mission's ally (the wave and his comrade stood aside) who comes to his waypoint before the point he picked
	/// beyond it takes the waypoint as reached and locks the stronghold there, rather than idling at it.
	/// </summary>
	[Fact]
	public void AnAllyWhoComesToHisWaypointFirstLocksTheStronghold()
	{
		VehicleTests.EnterTank();
		CoopAI ally = Only<CoopAI>();
		Transform waypoint = Mission.At("Waypoints/W0").transform;
		ally.transform.position = waypoint.position - new Vector3(0, 0, 2);
		ally.playerPointPos = waypoint.position + new Vector3(0, 0, 20);

		RunUntil(() => Mission.At("Stronghold/LockCanvas").activeSelf, 5);
		Assert.True(Mission.At("Stronghold/LockCanvas").activeSelf);
	}
}
