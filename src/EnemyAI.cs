using UnityEngine;
using UnityEngine.AI;
using Achievements;

/// <summary>
/// The soldier brain of the normal, static, stealth and suicide enemies: it stands or patrols its
/// waypoints until it sees or hears its target, then runs at it and fires bursts from shootRange
/// (NPCAttack answers the "Fire" message), throwing a grenade when the configuration allows. A
/// suicide bomber runs at the target instead and blows itself up close to it.
/// </summary>
public class EnemyAI : MonoBehaviour
{
	[System.Serializable]
	public class GrenadeConfig
	{
		public bool grenadeEnabled;
		// Seconds of fighting between two throws.
		public float throwTime;
		// A grenade is thrown only at a target nearer than throwDistanceActivate and farther than
		// throwDistanceDeActivate.
		public float throwDistanceActivate;
		public float throwDistanceDeActivate;
		public float damageRadius;
		// The grenade's damage multiplier (GrenadeScript.damageMultiplier).
		public float dmg;

		public void SetGrenadeConfig(bool enabled, float throwTime, float throwDistanceActivate, float throwDistanceDeActivate, float damageRadius, float dmg)
		{
			this.grenadeEnabled = enabled;
			this.throwTime = throwTime;
			this.throwDistanceActivate = throwDistanceActivate;
			this.throwDistanceDeActivate = throwDistanceDeActivate;
			this.damageRadius = damageRadius;
			this.dmg = dmg;
		}
	}

	public enum EnemyState
	{
		Idle,
		Patrol,
		LookAround,
		Attack,
		Shoot
	}

	public EnemyState enemyState = EnemyState.Idle;

	[Header("-Target Variables-")]
	public Transform target;
	public bool targetPlayer = true;
	public string targetTag = "Player";
	public GameObject enemyMarker;

	[Header("-Stats-")]
	public int hitHeadShotCount;
	public int hitBodyShotCount;
	public float timeTakenToKillFromFirstHit;

	[Header("-Kind-")]
	public string enemyDifficulty = "Normal1";
	public bool isStaticEnemy;
	public bool isStealthMode;
	public bool isSuicideBomber;
	// Seconds a bomber runs inside dontComeCloserRange before it blows up anyway.
	public float suicideTimer = 3f;

	[Header("-Patrol-")]
	public bool doPatrol;
	public bool walkOnPatrol;
	public bool patrolOnce;
	public AutoWayPoint firstWayPoint;

	//The following Variables are loaded from the Plist
	[Header("-Plist variables-")]
	// Distance within which the target can be seen.
	public float attackRange = 30f;
	// Enemies within this distance look around when this one dies.
	public float deathRange = 15f;
	// The enemy stops this far from its target; a bomber's timer runs inside it.
	public float dontComeCloserRange = 5f;
	// Loud shots of the player within this distance are heard.
	public float listenRange = 30f;
	public float runSpeed = 6f;
	public float walkSpeed = 1.5f;
	// Fires from this distance; a bomber blows up within it.
	public float shootRange = 15f;
	public float shootDurationMin = 0.8f;
	public float shootDurationMax = 1.7f;
	// Field of view in degrees, half on each side.
	public float viewAngle = 360f;

	[Header("-Grenade Capability-")]
	public GrenadeConfig grenadeConfig = new GrenadeConfig();

	public float rotationSpeed = 5f;
	public float delayShootTime = 0.2f;

	NavMeshAgent agent;
	Animator objectWithAnims;
	NPCAttack npcAttack;
	GrenadeThrow grenadeThrowScript;
	PlayerWeapons PlayerWeaponsComponent;
	GameObject playerObj;

	AutoWayPoint[] route;
	int routeIndex;
	AutoWayPoint homeWayPoint;

	float lastGrenadeTime;
	float lastSearchTime;
	float lookAroundTime;
	float delay;
	float wait;
	float burstDuration;
	bool dead;

	// Sight is blocked by layers 10, 19 and 30, as for EnemyAINew.
	LayerMask searchMask = (1 << 10 | 1 << 19 | 1 << 30);

	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
		objectWithAnims = GetComponentInChildren<Animator>();
		npcAttack = GetComponent<NPCAttack>();
		grenadeThrowScript = GetComponent<GrenadeThrow>();
	}

	void Start()
	{
		CameraKick cameraKick = GameObject.FindWithTag("MainCamera").GetComponent<CameraKick>();
		playerObj = cameraKick.playerObj;
		PlayerWeaponsComponent = cameraKick.weaponObj.GetComponentInChildren<PlayerWeapons>();

		if (target == null && playerObj && targetPlayer)
		{
			target = playerObj.transform;
		}
		else if (target == null)
		{
			SetTarget(targetTag, false);
		}

		if (doPatrol && firstWayPoint)
		{
			// The route is the waypoints under the first waypoint's parent, from the first one on.
			route = firstWayPoint.transform.parent.GetComponentsInChildren<AutoWayPoint>();
			routeIndex = System.Array.IndexOf(route, firstWayPoint);

			if (enemyState == EnemyState.Idle)
			{
				enemyState = EnemyState.Patrol;
			}
		}
		else
		{
			// A soldier that does not patrol keeps its post as a waypoint to go back to.
			GameObject post = new GameObject(name + " WayPoint");
			post.transform.position = transform.position;
			homeWayPoint = post.AddComponent<AutoWayPoint>();
		}
	}

	void Update()
	{
		if (dead)
		{
			return;
		}

		lastGrenadeTime += Time.deltaTime;

		if (target == null && enemyState != EnemyState.Idle && enemyState != EnemyState.Patrol)
		{
			GoToIdle();
		}

		switch (enemyState)
		{
			case EnemyState.Idle:
				IdleLogic();
				break;

			case EnemyState.Patrol:
				PatrolLogic();
				break;

			case EnemyState.LookAround:
				LookAroundLogic();
				break;

			case EnemyState.Attack:
				AttackLogic();
				break;

			case EnemyState.Shoot:
				ShootLogic();
				break;
		}
	}

	void IdleLogic()
	{
		if (target == null || TargetDead())
		{
			return;
		}

		if (lastSearchTime + 0.75f < Time.time)
		{
			lastSearchTime = Time.time;

			if (CanSeeTarget() || HearsTarget())
			{
				GoToAttack();
				return;
			}

			if (isSuicideBomber && targetPlayer && Vector3.Distance(transform.position, target.position) < listenRange)
			{
				GUIManagerInGame.Instance.EnableSuicideWarning(true);
				GUIManagerInGame.Instance.SetSuicideWarningTypeAttack(false);
				GUIManagerInGame.Instance.DisableWarningAfterDelay(1f);
			}
		}

		if (!isStaticEnemy && homeWayPoint && agent)
		{
			// Back to the post when away from it, e.g. after losing the target.
			if (Vector3.Distance(transform.position, homeWayPoint.transform.position) > 1f)
			{
				agent.stoppingDistance = 0f;
				agent.speed = walkSpeed;
				agent.SetDestination(homeWayPoint.transform.position);
				objectWithAnims.SetInteger("state", 1);
			}
			else
			{
				agent.speed = 0f;
				objectWithAnims.SetInteger("state", -1);
			}
		}
	}

	void PatrolLogic()
	{
		Vector3 point = route[routeIndex].transform.position;

		if (agent)
		{
			agent.stoppingDistance = 0f;
			agent.speed = walkOnPatrol ? walkSpeed : runSpeed;
			agent.SetDestination(point);
		}

		Vector3 toPoint = point - transform.position;
		toPoint.y = 0f;
		if (toPoint.magnitude < 1f)
		{
			routeIndex++;
			if (routeIndex >= route.Length)
			{
				if (patrolOnce)
				{
					GoToIdle();
					return;
				}
				routeIndex = 0;
			}
		}

		if (target && !TargetDead() && lastSearchTime + 0.75f < Time.time)
		{
			lastSearchTime = Time.time;
			if (CanSeeTarget() || HearsTarget())
			{
				GoToAttack();
			}
		}
	}

	void LookAroundLogic()
	{
		transform.Rotate(0f, 90f * Time.deltaTime, 0f);
		lookAroundTime += Time.deltaTime;

		if (target && !TargetDead() && CanSeeTarget())
		{
			GoToAttack();
			return;
		}

		// A full turn, then back to the patrol or the post.
		if (lookAroundTime > 4f)
		{
			if (route != null && (!patrolOnce || routeIndex < route.Length))
			{
				enemyState = EnemyState.Patrol;
				objectWithAnims.SetInteger("state", walkOnPatrol ? 1 : 4);
			}
			else
			{
				GoToIdle();
			}
		}
	}

	void AttackLogic()
	{
		if (TargetDead())
		{
			GoToIdle();
			return;
		}

		float distance = Vector3.Distance(transform.position, target.position);

		if (isSuicideBomber)
		{
			SuicideLogic(distance);
			return;
		}

		bool visible = CanSeeTarget();

		if (distance < shootRange && visible)
		{
			GoToShoot();
			return;
		}

		if (isStaticEnemy)
		{
			// A static enemy keeps its place and only turns towards the target.
			RotateTowards(target.position);
			if (!visible)
			{
				GoToIdle();
			}
			return;
		}

		if (agent)
		{
			agent.stoppingDistance = dontComeCloserRange;
			agent.speed = runSpeed;
			agent.SetDestination(target.position);
		}
	}

	void SuicideLogic(float distance)
	{
		if (agent)
		{
			agent.stoppingDistance = 0f;
			agent.speed = runSpeed;
			agent.SetDestination(target.position);
		}

		if (distance < dontComeCloserRange)
		{
			suicideTimer -= Time.deltaTime;
		}

		if (distance < shootRange || suicideTimer <= 0f)
		{
			dead = true;
			GetComponent<GrenadeScript>().ExplodeBomber();
		}
	}

	void ShootLogic()
	{
		if (TargetDead())
		{
			GoToIdle();
			return;
		}

		if (Vector3.Distance(transform.position, target.position) > shootRange || !CanSeeTarget())
		{
			wait = 0f;
			delay = 0f;
			if (isStaticEnemy)
			{
				GoToIdle();
			}
			else
			{
				GoToAttack();
			}
			return;
		}

		RotateTowards(target.position);

		if (agent)
		{
			agent.speed = 0f;
		}

		if (delay >= delayShootTime)
		{
			// The first frame of a burst fires it and may throw a grenade.
			if (wait == 0f)
			{
				burstDuration = Random.Range(shootDurationMin, shootDurationMax);
				BroadcastMessage("Fire");
				ThrowGrenadeIfReady();
			}

			wait += Time.deltaTime;

			if (wait > burstDuration)
			{
				if (targetPlayer)
				{
					Vector3 relative = transform.position - target.position;
					float shootAngleOfPlayer = Vector3.Angle(target.forward, relative);
					if (Vector3.Cross(target.forward, relative).y < 0)
					{
						shootAngleOfPlayer = -shootAngleOfPlayer;
					}
					CanvasBloodEffects.Instance.EnableIndicator(shootAngleOfPlayer);
				}
				wait = 0f;
				delay = 0f;
			}
		}

		delay += Time.deltaTime;
	}

	void ThrowGrenadeIfReady()
	{
		if (!grenadeThrowScript || !grenadeConfig.grenadeEnabled || !targetPlayer)
		{
			return;
		}

		float distance = Vector3.Distance(npcAttack.shootPointObject.position, target.position);

		if (distance < grenadeConfig.throwDistanceActivate && distance > grenadeConfig.throwDistanceDeActivate
			&& lastGrenadeTime >= grenadeConfig.throwTime)
		{
			lastGrenadeTime = 0f;
			grenadeThrowScript.ThrowGrenade(target, grenadeConfig.damageRadius, grenadeConfig.dmg);
		}
	}

	bool TargetDead()
	{
		return targetPlayer && target.GetComponent<FPSPlayer>() && target.GetComponent<FPSPlayer>().hitPoints < 1;
	}

	bool CanSeeTarget()
	{
		float targetDistance = Vector3.Distance(transform.position, target.position);

		if (targetDistance > attackRange)
		{
			return false;
		}

		Vector3 fireStartPosition = npcAttack.shootPointObject.position;

		// Blocked when something on searchMask lies between; a second line 0.5 higher sees over
		// low cover.
		if (Physics.Linecast(fireStartPosition, target.position, searchMask)
			&& Physics.Linecast(fireStartPosition, target.position + new Vector3(0f, 0.5f, 0f), searchMask))
		{
			return false;
		}

		// The vector from the target to this enemy, so with viewAngle 360 any bearing passes.
		Vector3 direction = transform.position - target.position;
		return Vector3.Angle(transform.forward, direction) > (360f - viewAngle) / 2f;
	}

	/// <summary>
	/// Loud player shots within listenRange give the player away; the knife, silenced shots and
	/// the M1911S do not.
	/// </summary>
	bool HearsTarget()
	{
		if (!targetPlayer)
		{
			return false;
		}

		if (Vector3.Distance(transform.position, target.position) > listenRange)
		{
			return false;
		}

		WeaponBehavior weapon = PlayerWeaponsComponent.CurrentWeaponBehaviorComponent;

		return weapon.shooting && !weapon.silentShots && GameState.GetInstance.currentWeapon != GameState.AllGuns.M1911S;
	}

	void RotateTowards(Vector3 position)
	{
		Vector3 relativePos = position - transform.position;
		relativePos.y = 0f;

		if (relativePos.magnitude < 0.1f)
		{
			return;
		}

		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), rotationSpeed * Time.deltaTime * 10);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

	void GoToIdle()
	{
		if (agent)
		{
			agent.speed = 0f;
		}
		enemyState = EnemyState.Idle;
		objectWithAnims.SetInteger("state", -1);
	}

	public void GoToAttack()
	{
		if (dead)
		{
			return;
		}

		enemyState = EnemyState.Attack;
		objectWithAnims.SetInteger("state", 4);

		if (isSuicideBomber && targetPlayer)
		{
			GUIManagerInGame.Instance.EnableSuicideWarning(true);
			GUIManagerInGame.Instance.SetSuicideWarningTypeAttack(true);
		}
	}

	void GoToShoot()
	{
		delay = 0f;
		wait = 0f;
		if (agent)
		{
			agent.speed = 0f;
		}
		enemyState = EnemyState.Shoot;
		objectWithAnims.SetInteger("state", 5);
	}

	/// <summary>
	/// Alerted by a comrade hit or killed nearby: stops and turns around once, attacking if the
	/// target comes into sight.
	/// </summary>
	public void LookingAround()
	{
		if (dead || enemyState == EnemyState.Attack || enemyState == EnemyState.Shoot)
		{
			return;
		}

		if (agent)
		{
			agent.speed = 0f;
		}
		lookAroundTime = 0f;
		enemyState = EnemyState.LookAround;
		objectWithAnims.SetInteger("state", -1);
	}

	public void SetTarget(string tag, bool enableAttack)
	{
		GameObject found = GameObject.FindGameObjectWithTag(tag);

		// Nothing changes when no object carries the tag.
		if (found)
		{
			targetTag = tag;
			target = found.transform;
			targetPlayer = (tag == "Player");

			if (enableAttack)
			{
				GoToAttack();
			}
		}
	}

	public void DieStats()
	{
		dead = true;

		if (agent)
		{
			agent.speed = 0f;
		}

		CountKill(hitHeadShotCount, hitBodyShotCount, timeTakenToKillFromFirstHit, transform.position, target);
	}

	/// <summary>
	/// Counts a kill as EnemyGunnerAI.DieStats does: a headshot kill when head hits outnumber body
	/// hits, otherwise the speed bonus for a kill within 5 seconds of the first hit. EnemySniperAI
	/// counts its kills here too.
	/// </summary>
	public static void CountKill(int headShots, int bodyShots, float timeTakenToKill, Vector3 position, Transform target)
	{
		GameStatisticsManager.Instance.killsCurrentLevel++;

		AchievementsManager.GetInstance.UpdateTotalKills();
		AchievementsManager.GetInstance.UpdateWeaponKills();

		if (headShots > bodyShots)
		{
			GameStatisticsManager.Instance.headKillsCurrentLevel++;
			AchievementsManager.GetInstance.UpdateHeadKills();

			GameStatisticsManager.Instance.GiveKillPoints(50, true);
		}
		else if (timeTakenToKill < 5f)
		{
			GameStatisticsManager.Instance.GiveKillPoints(25, false);
		}

		GameStatisticsManager.Instance.UpdateCurrentLevelAccuracy();

		if (target)
		{
			float distance = Vector3.Distance(position, target.position);

			if (distance > GameStatisticsManager.Instance.longestShotDistanceCurrentLevel)
			{
				GameStatisticsManager.Instance.longestShotDistanceCurrentLevel = distance;
				AchievementsManager.GetInstance.UpdateLongestDistanceShot(distance);
			}
		}
	}

	/// <summary>
	/// Removes the post this soldier made for itself in Start; shared patrol waypoints stay.
	/// </summary>
	public void DestroyWaypoint()
	{
		if (homeWayPoint)
		{
			Destroy(homeWayPoint.gameObject);
		}
	}
}
