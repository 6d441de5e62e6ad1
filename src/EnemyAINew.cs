using UnityEngine;
using UnityEngine.AI;
using I2.Loc;
using Achievements;

public class EnemyAINew : MonoBehaviour
{
	[Header("-Player Variables-")]
	[HideInInspector] public GameObject playerObj;
	[HideInInspector] public GameObject weaponObj;

	FPSRigidBodyWalker FPSWalker;
	PlayerWeapons PlayerWeaponsComponent;
	WeaponBehavior WeaponBehaviorComponent;

	public Transform target;
	private float targetDistance;
	public Vector3 targetPosition;
	
	//Static enemy variables
	public bool isStaticEnemy;
	public bool overrideDefaultCoverLogic;
	public StaticType staticEnemyType;
	public RuntimeAnimatorController[] staticEnemyControllers;

	public enum StaticType
	{
		standingShooter,
		sittingShooter,
		lyingShooter
	};

	//Stats, To Be Refactored.
	[Header("-Stats-")]
	public int hitHeadShotCount;
	public int hitBodyShotCount;
	public int hitKillPoints;
	public float timeTakenToKillFromFirstHit;
	
	private GrenadeThrow grenadeThrowScript;
	public bool canThrowGrenade;

	public bool bazookaEnemy;

	//Basic Movement-NavMeshAgent
	[Header("-Movement Dependencies-")]
	public NavMeshAgent agent;
	private NavMeshPath path;
	private NavMeshPath updatePath;
	public CoverParent coverPoint;
	public Vector3 coverPosition;

	private Vector3 lastValidPostion;
	public Vector3 lastVisiblePlayerPosition;
	float lastSearchTime;
	public Animator objectWithAnims;
	public Vector3 aimTarget;

	public TargetScript targetScript;
	public CarDamage carDamageScript;
	public HeliDamage heliDamageScript;
	public TankDamage tankDamageScript;

	private bool dead;

	public GameObject enemyMarker;
	public GameObject bazookaTip;

	/// <summary>
	/// Set the animstion state here.
	/// </summary>
	public enum EnemyState
	{
		Idle,
		Attack,
		CoverMove,
		Cover,
		Shoot,
		CoverShoot
	}

	public enum TargetType
	{
		player,
		coop,
		helicopter,
		tank,
		other
		//add class on the go
	}

	// Setting the Default State
	public EnemyState enemyState = EnemyState.Idle;
	public TargetType targetType = TargetType.player;

	//Used to Timer the Shooting Delay
	public float delay;

	//state of the shoot fire is being fired at the moment or not
	public bool inShoot;

	//time to delay will fire after started the shooting animation
	public float wait;
	public float coverCount;
	float speedAmt = 1.0f;


	[Header("-NPC Movement-")]
	public float walkSpeed = 1.0f;
	public float walkAnimSpeed = 1.0f;
	public float runAnimSpeed = 1.0f;

	public float rotationSpeed = 5.0f;

	[Header("-Target Variables-")]
	public bool targetPlayer = true;
	public string targetTag = "Player";
	private float targetAngle = 360.0f;

	//The following Variables is loaded from Plist
	[Header("-Plist variables-")]
	public GameState.EnemyDifficulty enemyDifficulty = GameState.EnemyDifficulty.Cover1;
	
	// Distance where enemy gets alert status. Affects all enemies in listenRadius range.
	public float attackRange = 30f;
	// Distance where checking if player gets hurt, if not in this range, player is not hurted
	public float deathRange = 15f;
	// ranges for not come closer, only applicatble in some stages. default: 5
	public float dontComeCloserRange = 5f;
	// if enemy is in this range and sees player, it gets alarmed
	public float listenRange = 30f;
	//Enemy running speed.
	public float runSpeed = 6f;
	//if its in this ranger from player, it can fire
	public float shootRange = 15f;
	//Sets if the player in shoot position, choose random time between this two, these variables comes from the plist
	public float shootDurationMin = 0.8f;
	public float shootDurationMax = 1.7f;

	public int minBurstsInCover = 1;
	public int maxBurstsInCover = 3;

	public float coverTime = 2.0f;
	public float minCoverPercentage = 25f;

	public bool canTakeCover = true;

	[Header("-Grenade Capability-")]
	public EnemyAI.GrenadeConfig grenadeConfig = new EnemyAI.GrenadeConfig();
		
	//These are for keeping a time gap between two grenades being thrown
	public float grenadeGapTime = 4f;
	public float lastGrenadeTime = 2f;
	
	//field of view angle in degrees, in both directions
	public float viewAngle = 360.0f;
	//how close before ive aimed at my enemy set to 3 for now
	private float shootAngle = 3f;
	
	//the mask that will be used to
	public LayerMask searchMask = 0;
	public float delayShootTime = 0.2f;
	public float randomWait = 1.2f;

	void OnDisable ()
	{
		agent = null;
	}

	public void Start ()
	{				
		// The grenade timer starts from zero, so several bursts have to pass before the first
		// throw.
		lastGrenadeTime = 0f;
		// Sight rays are blocked only by layers 10, 19 and 30.
		searchMask = (1 << 10 | 1 << 19 | 1 << 30);
		
		//getting components at start instead of using getcomponent every frame
		if (objectWithAnims == null) 
		{
			objectWithAnims = GetComponent<Animator>();
		}

		playerObj = GameObject.FindWithTag("MainCamera").GetComponent<CameraKick>().playerObj;
		PlayerWeaponsComponent = GameObject.FindWithTag("MainCamera").GetComponent<CameraKick>().weaponObj.GetComponentInChildren<PlayerWeapons>();
		FPSWalker = playerObj.GetComponent<FPSRigidBodyWalker>();
		
		agent = GetComponent<NavMeshAgent>();
		
		if(agent!=null) {
			agent.stoppingDistance = 1.0f;
			agent.speed = runSpeed;
		}
		
		if (target == null && playerObj && targetPlayer)
		{
			target=playerObj.transform;
			targetType = TargetType.player;
		}
		else
		{
			SetTarget(targetTag, false);
		}

		if(!targetPlayer)
		{
			if(GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Getaway || 
			GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper)
			{
				dontComeCloserRange = 12;//Currently this is the range for Sniper enemies.
				shootRange = 12;//Currently this is the range for Sniper enemies.
			}
		}
		
		if (target)
		{
			aimTarget = target.position;
		}
		path = new NavMeshPath ();
		updatePath = new NavMeshPath ();
		// This needs a target by now; if no player and no tagged object was found, target is null
		// here.
		lastValidPostion = target.position;
				
		if(GetComponent<GrenadeThrow>()) {
			grenadeThrowScript = GetComponent<GrenadeThrow>();
		}
	}

	public void DieStats()
	{
		GameStatisticsManager.Instance.killsCurrentLevel++;

		AchievementsManager.GetInstance.UpdateTotalKills();
		AchievementsManager.GetInstance.UpdateWeaponKills();

		// It counts as a headshot kill only when head hits outnumber body hits, and a tie counts
		// as body. A fast kill under 5 seconds earns the smaller bonus only when it isn't a
		// headshot kill.
		if(hitHeadShotCount>hitBodyShotCount)
		{
			GameStatisticsManager.Instance.headKillsCurrentLevel++;
			AchievementsManager.GetInstance.UpdateHeadKills();

			GameStatisticsManager.Instance.GiveKillPoints(50, true);
		}
		else if(timeTakenToKillFromFirstHit<5f)
		{
			GameStatisticsManager.Instance.GiveKillPoints(25, false);
		}

		GameStatisticsManager.Instance.UpdateCurrentLevelAccuracy();

		// The distance to the current target at death is recorded as the longest shot.
		float tempDistance = Vector3.Distance(transform.position, target.position);

		if(tempDistance>GameStatisticsManager.Instance.longestShotDistanceCurrentLevel)
		{
			GameStatisticsManager.Instance.longestShotDistanceCurrentLevel = tempDistance;
		}

		// The cover point is released so other enemies can take it.
		if(coverPoint!=null)
		{
			coverPoint.ReleaseCoverPoint();
			coverPoint =null;
		}

		dead = true;

		if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemyBazookas ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M2 ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M1 ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2 ||
			GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1)
		{
			if(bazookaEnemy)
			{
				ObjectivesManager.Instance.bazookasDied++;

				string message = GameState.GetInstance.GetLocalizedString("RPG shooters killed", LocalizationManager.CurrentLanguage);

				ObjectivesManager.Instance.ShowNotificiationAlert(message + " " + 
					ObjectivesManager.Instance.bazookasDied + "/" + ObjectivesManager.Instance.bazookas);

				// The objective completes only on an exact match, so the count must not skip past
				// bazookas.
				if(ObjectivesManager.Instance.bazookasDied == ObjectivesManager.Instance.bazookas)
				{
					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortEnemyBazookas)
					{
						ObjectivesManager.Instance.ObjectiveCompleted(0);
					}

					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M2 || GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M1)
					{
						ObjectivesManager.Instance.ObjectiveCompleted(3);
					}

					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2)
					{
						ObjectivesManager.Instance.ObjectiveCompleted(1);
					}

					if(GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1)
					{
						ObjectivesManager.Instance.ObjectiveCompleted(2);
					}

				}
			}
		}
	}

	void Update ()
	{
		if (dead)
			return;

		if (GameController.Instance.spotterEnabled)
		{
			float startScale = 0.1f;
			float maxScale = 0.05f;
			float maxDistance = 125.0f;

			if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M1)
			{
				if (target != null)
				{
					float distanceToTarget = Vector3.Distance(target.position, transform.position);

					if(distanceToTarget >= maxDistance)
					{
						enemyMarker.transform.localScale = new Vector3(startScale,startScale,startScale);
					}
					else if(distanceToTarget <= 50f)
					{
						enemyMarker.transform.localScale = new Vector3(maxScale,maxScale,maxScale);
					}
					else
					{
						// Between 50 and 125 units the marker scales with distance: at 100 units
						// it is 0.1 × 100/125 = 0.08.
						float enemyScale = startScale*(distanceToTarget/maxDistance);
						enemyMarker.transform.localScale = new Vector3(enemyScale,enemyScale,enemyScale);
					}
				}
			}
		}

		if (target)
		{
			targetPosition = target.position;
		}

		//get player chopper follow point position even if he dies, don't return
		if (heliDamageScript)
		{
			targetPosition = heliDamageScript.followPoint;
		}
		
		if (agent!=null && agent.isActiveAndEnabled && target) 
		{
			//check if path breaks if the destionation is changed to AOC

			if(agent.CalculatePath(targetPosition , updatePath))
			{ 
				if(updatePath.status == NavMeshPathStatus.PathComplete) 
				{ 	
					lastValidPostion = targetPosition; 
				}
			}
		}
		
		if (agent!=null && GUIManagerInGame.Instance.stateGame == GUIManagerInGame.GamePlayState.FAILED)
		{
			agent.speed = 0f;
			agent.acceleration = 60.0f;
		}

		switch (enemyState)
		{
			case EnemyState.Idle:
				IdleLogic ();
				break;
	
			case EnemyState.Attack:
				
				if (target == null)
				{
					GoToIdle();
				}
				else
				{
					AttackLogic ();
				}
				break;
	
			case EnemyState.CoverMove:
				if (target == null) 
				{
					GoToIdle ();
				}
				else
				{
					CoverMoveLogic();
				}
				break;

			case EnemyState.Cover:
				
				if (target == null) 
				{
					GoToIdle ();
				}
				else
				{
					CoverLogic();
				}
				break;
			
			case EnemyState.Shoot:
				
				if (target == null) 
				{
					GoToIdle ();
				}
				else
				{
					ShootLogic();
				}
				break;
			
			case EnemyState.CoverShoot:
				if (target == null) 
				{
					GoToIdle ();
				}
				else
				{
					CoverShootLogic();
				}
				break;
		}
	}

	void IdleLogic()
	{
		//if player dead, he doesn't pose a threat
		if (targetPlayer && target.GetComponent<FPSPlayer>() && target.GetComponent<FPSPlayer>().hitPoints < 1)
		{
			if (agent!=null) 
			{
				agent.acceleration = 60.0f;
				agent.speed = 0f;
			}
			return;
		}
        
		if (targetTag == "Target1" || targetTag == "Target2")
		{
			if (targetScript)
			{
				if (targetScript.health < 1 || !targetScript.enabled)
				{
					if (agent != null)
					{
						agent.acceleration = 60f;
						agent.speed = 0f;
					}

					GoToIdle();
					speedAmt = walkSpeed;
					return;
				}
			}

			if (carDamageScript)
			{
				if (carDamageScript.Health <= 0)
				{
					if (agent != null)
					{
						agent.acceleration = 60f;
						agent.speed = 0f;
					}

					GoToIdle();
					speedAmt = walkSpeed;
					return;
				}
			}
		}

		if (target == null)
		{
			return;
		}
		
		// Sight and cover checks run at most once every 0.75 seconds, not every frame.
		if (lastSearchTime + 0.75f < Time.time)
		{
			lastSearchTime = Time.time;
			bool playerVisible = CanSeeTarget();
			
			if (playerVisible || GrenadeDetected())
			{
				if (Vector3.Distance(transform.position, target.position) < shootRange)
				{
					GoToShoot();
				}
				else 
				{
					if(isStaticEnemy)
					{
						return;
					}
					if (agent!=null) 
					{
						if(agent.CalculatePath(targetPosition , updatePath))
						{
							
							//complete path does not garuntee the destination
							if(updatePath.status == NavMeshPathStatus.PathComplete) 
							{ 	
								lastVisiblePlayerPosition = targetPosition; 
							}
							else if(agent.CalculatePath(lastVisiblePlayerPosition , path))
							{
								
								lastVisiblePlayerPosition = lastValidPostion; 
								
								if (Vector3.Distance(transform.position,lastValidPostion)<3f){
									
									if (agent!=null) {
										agent.speed = 0f;
										agent.acceleration = 60.0f;
									}
									
									return;
									
								}
							}
						}
					}
					
					//this function can be much more advanced, we can create more intelligent mechanisms for covering
					//for now, im just saying get your closest
					CoverParent c;
					
					c = null;

					if(canTakeCover)
					{
						c = CoverPointsManager.Instance.CoverValidAndAvailable(transform.position,targetPosition, 
					                                                       shootRange, overrideDefaultCoverLogic);
					}

					// A cover point is taken only when a complete path to its valid child exists.
					// Otherwise the enemy attacks directly.
					if(c!=null && agent.CalculatePath((c.GetValidChild(targetPosition)) , updatePath)) {
						
						if(updatePath.status == NavMeshPathStatus.PathComplete)
						{
							//taking over the valid and available cover point
							coverPoint = c; 
							coverPosition = c.OccupyCoverPoint(targetPosition);
							
							GoToCoverMove();
						}
						else
						{
							Debug.Log("ATTACKING-1!!!");
							GoToAttack();
						}
					}
					//my nearest cover point too is not valid, which means there is no wall in the back of the 
					//player at a certain distance, hence he is in no cover
					else 
					{
						if (Vector3.Distance(transform.position,lastValidPostion)<3f)
						{
							
							if (agent!=null) 
							{
								agent.speed = 0f;
								agent.acceleration = 60.0f;
							}
							return;
						}
						else
						{
							Debug.Log("ATTACKING-2!!!");
							GoToAttack();
						}
					}
				}
			}
		}

	}

	void AttackLogic()
	{
		float distance = Vector3.Distance(transform.position,target.position);

		if(targetType == TargetType.player)
		{
			//Check if there's a coop nearer to us than the player.
			Transform tempCoopTransform = GetComponent<CoopLocator>().LocateClosestCoops(distance);
			// A coop closer than the player takes over as the target, and the attack restarts next
			// frame.
			if(tempCoopTransform != null)
			{
				SetTarget(tempCoopTransform, true);
				return;
			}
		}

		if (objectWithAnims.GetInteger("state") != 4)
		{
			objectWithAnims.SetInteger("state", 4);
		}

		if (targetPlayer && target.GetComponent<FPSPlayer>() && target.GetComponent<FPSPlayer>().hitPoints < 1)
		{
			if (agent != null)
			{
				agent.acceleration = 0f;
				agent.speed = 0f;
			}
			GoToIdle ();
			speedAmt = walkSpeed;
			return;
		}

		// Cover is only looked for when farther than minCoverPercentage of shootRange; at 25% of
		// 15 that is 3.75 units.
		if((distance > shootRange*(minCoverPercentage/100f)))
		{
			CoverParent c;
			
			c = null;

			if(canTakeCover)
			{
				c = CoverPointsManager.Instance.CoverValidAndAvailable(transform.position,targetPosition,shootRange,overrideDefaultCoverLogic);
			}

			if(c!=null && agent.CalculatePath((c.GetValidChild(targetPosition)), updatePath)) 
			{							
				if(updatePath.status == NavMeshPathStatus.PathComplete)
				{
					coverPoint = c; 
					coverPosition = c.OccupyCoverPoint(targetPosition);
					GoToCoverMove();
					return;
				}
			}
		}
		if (agent!=null) 
		{
			//try to take path to target position
			if (agent.CalculatePath(targetPosition , path))
			{
				//if path is complete, just go and stalk player
				if (path.status==NavMeshPathStatus.PathComplete)
				{
					lastVisiblePlayerPosition = targetPosition;
				}
				else if (agent.CalculatePath(lastVisiblePlayerPosition , path))
				{
					lastVisiblePlayerPosition = lastValidPostion;
				}
				//set path of agent
				agent.SetPath(path);
			}
		}
		// This lowers the remembered position by 0.25 every attack frame, so it keeps drifting
		// down.
		lastVisiblePlayerPosition.y = lastVisiblePlayerPosition.y - 0.25f;
		//if not in shoot range, or cant see target keep following it
		if (distance > shootRange || !CanSeeTarget())
		{
			// Closer than 2 units to the last reachable point without sight of the target, the
			// enemy gives up and goes idle.
			if (Vector3.Distance(transform.position,lastValidPostion)<2f)
			{
				Debug.Log("Stuck in Attack");
				GoToIdle();
				return;
			}
			
			if (agent!=null) 
			{
				agent.SetDestination(lastValidPostion);
				agent.speed = runSpeed;
				agent.acceleration = 8f;
			} 
		} 
		else 
		{
			RotateTowards(target.position);
			
			//confirming if i stand between these angles
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 toOther = target.position - transform.position;
			toOther.y = 0;
			float angle = Vector3.Angle(toOther, forward);
			
			if (angle < shootAngle)
			{
				if (agent!=null) 
				{
					agent.speed = 0;
					agent.acceleration = 60.0f;
				}
				
				RotateTowards(target.position);
				
				GoToShoot();
			}

		}
		
	}
	
	void CoverMoveLogic()
	{
		// Within 1 unit counts as arrival. If the cover hides the target the enemy holds cover;
		// otherwise the cover is useless, so it is released and the enemy attacks.
		if (Vector3.Distance(transform.position, coverPosition) < 1f)
		{
			if (agent!=null) 
			{
				agent.acceleration = 60.0f;
				agent.speed = 0f;
			}
			
			//if the i dont see the target from the cover position start firing
			if (!CanSeeTarget(true))
			{
				RotateTowards(target.position);
				GoToCover();
				
			}
			else 
			{
				GoToAttack();
				
				coverPoint.ReleaseCoverPoint();
				coverPoint = null;
			}
			speedAmt = walkSpeed;
			return;
			
		}
		else if (Vector3.Distance(transform.position, target.position) < shootRange*(minCoverPercentage/100f))
		{
			
			RotateTowards(target.position);
			
			//confirming if i stand between these angles
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			Vector3 toOther = target.position - transform.position;
			toOther.y = 0;
			float angle = Vector3.Angle(toOther, forward);
			
			if (agent!=null) {
				agent.speed = 0;
				agent.acceleration = 60.0f;
			}
			
			RotateTowards(target.position);
			GoToShoot();
			coverPoint.ReleaseCoverPoint();
			coverPoint = null;
		}
		else 
		{
			//go towards cover point
			if (agent!=null) 
			{
				if(agent.CalculatePath(coverPosition , path))
				{
					agent.speed = runSpeed;
					// A stopping distance of zero lets the agent reach the exact cover spot.
					// CanSeeTarget sets it back to 1.
					agent.stoppingDistance = 0.0f;
					this.agent.SetPath(path);
					lastVisiblePlayerPosition = targetPosition;
				} 
				else 
				{
					lastVisiblePlayerPosition = targetPosition;
				}
			}

		}
	}
	
	
	
	void ShootLogic()
	{

		//if in shooting range, and can see player we keep shooting

		if (targetTag == "Target1" || targetTag == "Target2")
		{
			if (targetScript)
			{
				if (targetScript.health < 1 || !targetScript.enabled)
				{
					if (agent != null)
					{
						agent.acceleration = 60f;
						agent.speed = 0f;
					}

					GoToIdle();
					speedAmt = walkSpeed;
					return;
				}
			}

			if (carDamageScript)
			{
				if (carDamageScript.Health <= 0)
				{
					if (agent != null)
					{
						agent.acceleration = 60f;
						agent.speed = 0f;
					}

					GoToIdle();
					speedAmt = walkSpeed;
					return;
				}
			}
		}
		
		if (targetPlayer && target.GetComponent<FPSPlayer>() && target.GetComponent<FPSPlayer>().hitPoints < 1)
		{
			GoToIdle();
			speedAmt = walkSpeed;
			return;
		}

		if (!CanSeeTarget() || Vector3.Distance(transform.position, target.position) > shootRange)
		{
			if(isStaticEnemy)
			{
				GoToIdle();
				return;
			}

			Debug.Log("ATTACKING-3!!!");
			GoToAttack ();
		} 
		else 
		{
			if(delay >= delayShootTime && ((target.GetComponent<FPSPlayer>() && target.GetComponent<FPSPlayer>().hitPoints > 0) || (tankDamageScript && tankDamageScript.health > 0) || (heliDamageScript && heliDamageScript.health > 0) || (targetScript && targetScript.health > 0) || targetType == TargetType.coop))
			{
				//if not shooting, rotate towards player
				//if not already shooting, start shooting

				RotateTowards(target.position);

				float height = target.position.y - GetComponent<NPCAttack>().shootPointObject.position.y;
				float shootDistance = Vector3.Distance(GetComponent<NPCAttack>().shootPointObject.position, target.position);
				// Elevation of the target from the shoot point, in degrees, converted with
				// 180/3.14. With a rise of -1 over a distance of 2 this is asin(-0.5), about -30
				// degrees, which is below -22 and selects the aim-down pose.
				float downAngle = (Mathf.Asin(height / shootDistance)) * (180f / 3.14f);

				// The shoot distance has to be over 2 for the up or down poses. Closer than that,
				// the plain shooting pose 5 is used whatever the angle.
				if (downAngle < -22 && shootDistance > 2)
				{
					// States 115 and 125 are left untouched, so a pose the animator has already
					// moved on to is not reset back to 15 or 25 every frame.
					if (objectWithAnims.GetInteger ("state") != 15 && objectWithAnims.GetInteger ("state") != 115) {
						objectWithAnims.SetInteger ("state", 15);
					}
				} else if (downAngle > 1 && shootDistance > 2) {
					if (objectWithAnims.GetInteger ("state") != 25 && objectWithAnims.GetInteger ("state") != 125) {
						objectWithAnims.SetInteger ("state", 25);
					}
				} else {
					objectWithAnims.SetInteger ("state", 5);
				}
				speedAmt=0f;

				if (agent!=null) {
					agent.speed = 0;
					agent.acceleration = 60.0f;
				}
				
				float shootDurationBurst = Random.Range(shootDurationMin,shootDurationMax);
				
				// A wait of zero marks the first frame of a burst, so Fire and any grenade or
				// rocket go out once per burst rather than every frame.
				if (wait == 0f)
				{
					inShoot = true;
					if(!bazookaEnemy)
					{
						BroadcastMessage("Fire");
						
						if(Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.LeftControl))
						{
							grenadeConfig.SetGrenadeConfig(true,5f, 99f, 0f, 5f, 1f);
						}
					
						if (grenadeThrowScript && grenadeConfig.grenadeEnabled && targetPlayer)
						{
							if(shootDistance < grenadeConfig.throwDistanceActivate 
							              && shootDistance > grenadeConfig.throwDistanceDeActivate)
							{
								//check if enough time has elapsed before grenading again
								if (lastGrenadeTime >= grenadeConfig.throwTime)
								{
									lastGrenadeTime = 0.0f;
									//fire grenade on target
									grenadeThrowScript.ThrowGrenade(target, grenadeConfig.damageRadius, grenadeConfig.dmg);
								}
								else
								{
									// The grenade timer grows by one burst's length for each burst
									// fired in range. With a throwTime of 5 and bursts of about
									// 1.2 seconds, the fifth burst in range throws.
									lastGrenadeTime += shootDurationBurst;
								}
							}
							else
							{
								// Leaving the grenade distance band resets the timer, so the count
								// of bursts has to build up again without a break.
								lastGrenadeTime = 0f;
							}
						}
					}
					else
					{
						if(bazookaTip)
						{
							bazookaTip.SetActive(false);
						}

						objectWithAnims.SetTrigger("FireBazooka");

						Vector3 shootDirection = target.position - GetComponent<NPCAttack>().shootPointObject.position;

						GetComponent<BazookaFire>().FireBazooka(target.position, GetComponent<NPCAttack>().shootPointObject, 0.25f);
					}
				}
				
				wait += Time.deltaTime;
				
				// A fresh random burst length is drawn every frame and wait is compared against
				// it. The burst therefore ends the first frame wait passes that frame's draw, not
				// one fixed length.
				if (wait > shootDurationBurst)
				{
					inShoot = false;
					if (targetPlayer)
					{
						Vector3 relative = this.transform.position - target.position;
						float shootAngleOfPlayer = Vector3.Angle(target.forward, relative);

						// The sign of the cross product's y tells which side of the player's
						// facing the enemy stands on. That turns the 0 to 180 degree angle into a
						// signed bearing for the hit indicator.
						if (Vector3.Cross(target.forward,relative).y < 0 )
							shootAngleOfPlayer = -shootAngleOfPlayer;

						CanvasBloodEffects.Instance.EnableIndicator(shootAngleOfPlayer);
					}

					// Resetting both timers makes the next burst wait delayShootTime again and
					// start over on the wait == 0 path.
					wait = 0f;
					delay = 0f;
					
					if(bazookaTip)
					{
						bazookaTip.SetActive(true);
					}
				}
			}
			else if(bazookaEnemy)
			{
				//Keeping bazooka enemies facing in his direction always.
				RotateTowards(target.position);
			}
			
			//give time for delay before firing
			delay += (Time.deltaTime);
		}
	}
	
	//after taking cover stops firing but assume the same cover position
	void CoverLogic()
	{
		
		if (targetPlayer && target.GetComponent<FPSPlayer>() && target.GetComponent<FPSPlayer>().hitPoints < 1)
		{
			{
				GoToIdle();
			}
			speedAmt = walkSpeed;
			return;
		}

		// Being seen from the low cover position breaks cover. Losing sight entirely also goes to
		// Shoot, which falls back to Attack.
		if (CanSeeTarget(true))
		{
			GoToShoot();
			//if i see the target from behind the wall, break cover
			coverPoint.ReleaseCoverPoint();
			coverPoint = null;
		}
		else  if (!CanSeeTarget())
		{
			GoToShoot();
			coverPoint.ReleaseCoverPoint();
			coverPoint = null;
			
		}
		else
		{
			coverCount += Time.deltaTime;
			
			//if it exceeds the time of cover, go to cover shooting mode
			//if not, keep counting till cover time
			if (coverCount >= coverTime)
			{
				GoToCoverShoot();
			}
		}
	}
	
	void CoverShootLogic()
	{
		if (targetPlayer && target.GetComponent<FPSPlayer>() && target.GetComponent<FPSPlayer>().hitPoints < 1)
		{
			GoToIdle();
			speedAmt = walkSpeed;
			return;
		}

		//cover shooting should be in for as many bursts as it wants
		//only difference is that it currently doesnt go after you
		if (!CanSeeTarget() || Vector3.Distance(transform.position, target.position) > shootRange)
		{
			GoToAttack();
		}
		else
		{
			RotateTowards(target.position);

			if(delay >= delayShootTime)
			{
				float height = target.position.y - GetComponent<NPCAttack>().shootPointObject.position.y;
				float shootDistance = Vector3.Distance(GetComponent<NPCAttack>().shootPointObject.position, target.position);
				float downAngle = (Mathf.Asin(height / shootDistance)) * (180f / 3.14f);

				if (downAngle < -22 && shootDistance > 2)
				{
					if (objectWithAnims.GetInteger ("state") != 15 && objectWithAnims.GetInteger ("state") != 115) 
					{
						objectWithAnims.SetInteger ("state", 15);
					}
				} 
				else if (downAngle > 1 && shootDistance > 2) 
				{
					if (objectWithAnims.GetInteger ("state") != 25 && objectWithAnims.GetInteger ("state") != 125) 
					{
						objectWithAnims.SetInteger ("state", 25);
					}
				} 
				else 
				{
					objectWithAnims.SetInteger ("state", 5);
				}

				speedAmt = 0f;

				if (agent!=null) 
				{
					agent.speed = 0;
					agent.acceleration = 60.0f;
				}
				
				float shootDurationBurst = Random.Range(shootDurationMin,shootDurationMax);
				
				// In cover one burst is stretched by a whole number of bursts. Random.Range on
				// ints leaves out its maximum, so with 1 and 3 the factor is 1, 2 or 3.
				shootDurationBurst *= Random.Range(minBurstsInCover,maxBurstsInCover + 1);
				
				if (wait == 0f)
				{
					if(!bazookaEnemy)
					{
						inShoot = true;
						BroadcastMessage("Fire");
						
						if(Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.LeftControl))
						{
							grenadeConfig.SetGrenadeConfig(true,5f, 99f, 0f, 5f, 1f);
						}
						
						if (grenadeThrowScript && grenadeConfig.grenadeEnabled && targetPlayer)
						{
							if(shootDistance < grenadeConfig.throwDistanceActivate 
							   && shootDistance > grenadeConfig.throwDistanceDeActivate)
							{
								//check if enough time has elapsed before grenading again
								if (lastGrenadeTime >= grenadeConfig.throwTime)
								{
									lastGrenadeTime = 0.0f;
									//fire grenade on target
									grenadeThrowScript.ThrowGrenade(target, grenadeConfig.damageRadius, grenadeConfig.dmg);
								}
								else
								{
									lastGrenadeTime += shootDurationBurst;
								}
							}
							else
							{
								lastGrenadeTime = 0f;
							}
						}
					}
					else
					{
						if(bazookaTip)
						{
							bazookaTip.SetActive(false);
						}

						objectWithAnims.SetTrigger("FireBazooka");

						Vector3 shootDirection = target.position - GetComponent<NPCAttack>().shootPointObject.position;

						GetComponent<BazookaFire>().FireBazooka(target.position, GetComponent<NPCAttack>().shootPointObject, 0.25f);
					}
				}
				
				wait += Time.deltaTime;
				
				if (wait > shootDurationBurst)
				{
					inShoot = false;
					if (targetPlayer)
					{
						Vector3 relative = this.transform.position - target.position;
						float shootAngleOfPlayer = Vector3.Angle(target.forward, relative);
						
						if (Vector3.Cross(target.forward,relative).y < 0 )
							shootAngleOfPlayer = -shootAngleOfPlayer;
						
						CanvasBloodEffects.Instance.EnableIndicator(shootAngleOfPlayer);
					}

					if(bazookaTip)
					{
						bazookaTip.SetActive(true);
					}

					wait = 0f;
					delay = 0f;
					// After one full cover burst the enemy drops back to the Cover state, and
					// coverCount starts again from zero.
					GoToCover();
					return;
				}
				
				//give time for delay before firing
				
			}
			
			
			// The delay counts up even while below delayShootTime, so shooting starts once enough
			// frames have passed.
			delay += (Time.deltaTime);
		}
	}

	//logic functions
	/// <summary>
	/// Check item on the scene, used to get the Player if is in player true
	/// And used to get the Tager if isnt in a player
	/// </summary>
	public void GoToIdle()
	{
		// When a coop target is gone, the target goes back to the player and the attack is resumed
		// instead of going idle.
		if (target == null && targetType == TargetType.coop)
		{
			SetTarget("Player", true);
			
			//now enemies go seek coops, if the target unity has reference for is dead, they go to idle again.
			//this code is trying to set the target to a new enemy if one has been spawned. if not it goes to player
			
			return;
		}

		if(agent!=null) {
			agent.speed = 0f;
			agent.acceleration = 60.0f;
		}
		enemyState = EnemyState.Idle;
		objectWithAnims.SetInteger("state",-1);
	}
	
	/// <summary>
	/// This where we go to the attack if the item has target property player
	/// </summary>
	public void GoToAttack()
	{
		// Once an attack starts the sight range is widened to 999, so the enemy keeps seeing a
		// distant target.
		attackRange = 999f;
		enemyState = EnemyState.Attack;
		objectWithAnims.SetInteger("state", 4);
		speedAmt = runSpeed;
	}
	
	/// <summary>
	/// This where we go to the move if the item has target property player
	/// This is used when the item is only seeing the target and it needs to move one time
	/// and stop at the end of the move
	/// </summary>
	public void GoToCoverMove()
	{
		enemyState = EnemyState.CoverMove;
		objectWithAnims.SetInteger("state", 4);
		speedAmt = runSpeed;
	}
	
	
	
	/// <summary>
	/// Called within Cover Logic and Cover Move.   
	/// Cover move: shoot is working and called from a distance (when close enough while moving to cover pos
	/// shoot will then be called and before were created to be temporary(if(!cansee), goshooot, startcover))
	/// Cover logic: Shoot is what happens when i am in the cover and ready for burst.
	/// </summary>
	public void GoToShoot()
	{
		delay = 0f;
		inShoot = false;
		objectWithAnims.SetInteger("state", 5);
		enemyState = EnemyState.Shoot;
	}
	
	
	
	/// <summary>
	/// Called within CoverMoveLogic and GoToCoverShoot.
	/// CoverMoveLogic: cover is one time function called only once at the end when you are near the cover position
	/// and you stop, but you can see threat. (most likely also non cover logic. options to ignore and follow)
	/// easy to hit through corners as well
	///
	/// GoToCoverShoot: cover logic is when i have to move back to cover after firing a few rounds.
	/// </summary>
	public void GoToCover()
	{
		
		enemyState = EnemyState.Cover;
		objectWithAnims.SetInteger("state", 900);
		coverCount = 0f;

		GetComponent<NPCAttack>().DisableShootBurst();
	}
	/// <summary>
	/// Called in cover logic, when i am behind a cover.
	/// </summary>
	public void GoToCoverShoot()
	{
		enemyState = EnemyState.CoverShoot;
		objectWithAnims.SetInteger("state", 900);

		delay = 0.0f;
		inShoot = false;
	}
	
	bool CanSeeTarget(bool lowerPos=false)
	{
		// The range check uses attackRange as it stands on entry. The gunfire increase below only
		// takes effect on the next call.
		float trueShootRange = attackRange;
		targetDistance = Vector3.Distance(transform.position, target.position);
		
		if (targetPlayer && targetDistance < listenRange)
		{
			if (playerObj == null)
			{
				playerObj = GameObject.FindWithTag("MainCamera").GetComponent<CameraKick>().playerObj;
				PlayerWeaponsComponent = GameObject.FindWithTag("MainCamera").GetComponent<CameraKick>().weaponObj.GetComponentInChildren<PlayerWeapons>();
				FPSWalker = playerObj.GetComponent<FPSRigidBodyWalker>();
			}
			
			WeaponBehaviorComponent = PlayerWeaponsComponent.CurrentWeaponBehaviorComponent;
			
			if (WeaponBehaviorComponent.shooting && !WeaponBehaviorComponent.silentShots && GameState.GetInstance.currentWeapon != GameState.AllGuns.M1911S)//Gunfire Distance	
			{
				// Loud player gunfire inside listenRange makes attackRange six times larger, and
				// it keeps growing on every call while the player goes on shooting. Only
				// GoToAttack resets it, to 999.
				attackRange = attackRange*6f;
			}
		}
		
		// Beyond the range nothing is raycast, and the result is false.
		if (targetDistance > trueShootRange)
		{
			if(agent!=null) 
			{
				agent.stoppingDistance = 1.0f;
			}
			return false;
		}
		
		RaycastHit hitInfo;
		
		Vector3 fireStartPosition = transform.GetComponent<NPCAttack>().shootPointObject.position;
		if(lowerPos)
		{
			// With lowerPos the line starts at the cover position instead of the gun, to test
			// whether the cover itself blocks the view.
			fireStartPosition = coverPosition;
		}

		Debug.DrawLine(fireStartPosition, target.position, Color.red);
		
		//from my position in any direction, if i can see the target
		Vector3 position=target.position;
		
		if(targetType==TargetType.coop)
		{
			position +=new Vector3(0.0f,0.5f, 0.0f);
		}
		
		// Linecast returns true when something on searchMask is hit, so true here means the view
		// is blocked.
		bool noSeeTarget = Physics.Linecast(fireStartPosition, position , out hitInfo, searchMask);
		if(!noSeeTarget)
		{
			aimTarget = position;
		}
		else if(targetPlayer)
		{
			// For the player a second ray aims 0.5 higher, so a low obstacle in front of the first
			// ray does not hide them.
			noSeeTarget = Physics.Linecast(fireStartPosition, target.position+new Vector3(0.0f,0.5f, 0.0f) , out hitInfo, searchMask);
			if(!noSeeTarget)
			{
				aimTarget = target.position+new Vector3(0.0f,0.5f, 0.0f);
			}
		}
		
		
		if(target && !noSeeTarget)
		{
			Vector3 direction = transform.position - position;
			
			targetAngle = Vector3.Angle (transform.forward, direction);
			
			// direction points from the target to this enemy, so with viewAngle 360 the limit is 0
			// and any angle above 0 counts as seen. A viewAngle of 90 needs the angle to be over
			// 135 degrees.
			if (targetAngle > (360f - viewAngle) / 2f)
			{
				
				if(agent!=null) 
				{
					agent.stoppingDistance = 1.0f;
				}
				
				return true;
			}
			
			if(agent!=null) 
			{
				agent.stoppingDistance = 1.0f;
			}
			return false;
		}
		
		if(agent!=null) 
		{
			agent.stoppingDistance = 1.0f;
		}
		return false;
	}
	
	bool GrenadeDetected()
	{
		// Only colliders on layer 28 count as grenades. The search radius is dontComeCloserRange.
		LayerMask grenadeMask = ( 1 << 28);
		
		Collider[] grenades = Physics.OverlapSphere (this.transform.position, dontComeCloserRange,  grenadeMask);
		if (grenades.Length>0)
		{
			return true;
		}
		
		return false;
	}
	
	void RotateTowards(Vector3 position)
	{
		Vector3 relativePos = position - transform.position;
		relativePos.y = 0f;
		
		// Under 0.1 units apart, LookRotation would get a near-zero vector, so no turn is made.
		if(relativePos.magnitude < 0.1f)
			return;
		
		//because the character is having having a bit of a hard time changing direction
		//for now i have applied slerp
		
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(relativePos), rotationSpeed * Time.deltaTime * 10);
		// The enemy is kept upright, turning only around the vertical axis.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
	
	//set target globally so that one isnt within our AI logic anymore. AI logic can now be applied to differnt anemies
	public void SetTarget(string tag, bool enableAttack)
	{
		// Nothing changes when no object carries the tag.
		if (GameObject.FindGameObjectWithTag (tag))
		{
			GameObject temp_GameObject = GameObject.FindGameObjectWithTag (tag);
			
			if(temp_GameObject)
			{
				targetTag = tag;
				target = temp_GameObject.transform;

				//just a speical way to look at target. His centre, not neck
				aimTarget = target.position;

				if (targetTag == "Target1" || targetTag == "Target2")
				{
					if (temp_GameObject.GetComponent<TargetScript>())
					{
						targetScript = temp_GameObject.GetComponent<TargetScript>(); 
						carDamageScript = null;
					}
					else if (temp_GameObject.GetComponent<CarDamage>())
					{
						carDamageScript = temp_GameObject.GetComponent<CarDamage>(); 
						targetScript = null;
					}
				}

				if (temp_GameObject.GetComponent<HeliDamage>())
				{
					heliDamageScript = temp_GameObject.GetComponent<HeliDamage>();
					targetType = TargetType.helicopter;
					targetPlayer = false;
				}
				else if (temp_GameObject.GetComponentInChildren<TankDamage>())
				{
					tankDamageScript = temp_GameObject.GetComponentInChildren<TankDamage>();
					targetType = TargetType.tank;
					targetPlayer = false;
				}
				else if(targetTag == "Player")
				{
					targetType = TargetType.player;
					targetPlayer = true;
				}
				else
				{
					targetPlayer = false;
				}
				if (enableAttack)
				{
					GoToAttack();
				}
				
			}
		}
	}

	public void SetTarget(Transform t, bool enableAttack)
	{
		if (t)
		{

			targetTag = t.gameObject.tag;
			target = t;
			
			//just a speical way to look at target. His centre, not neck
			aimTarget = target.position;
		
			if(targetTag == "CoOp")
			{
				targetType = TargetType.coop;
				targetPlayer = false;
			}
			else if(targetTag == "Player")
			{
				targetType = TargetType.player;
				targetPlayer = true;
			}
			else
			{
				targetPlayer = false;
			}

			if (enableAttack)
			{
				GoToAttack();
			}
		}
	}

	public void ChangeAnimatorController()
	{
		if(isStaticEnemy)
		{
			int length = staticEnemyControllers.Length;

			// The static type's index chooses the controller; a missing entry leaves the current
			// controller as it is.
			if(((int)staticEnemyType) < length)
			{
				objectWithAnims.runtimeAnimatorController = staticEnemyControllers[(int)staticEnemyType];
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere (lastValidPostion, 1.2f);

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (lastVisiblePlayerPosition, 1.2f);
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere (transform.position, shootRange);
	}
}
