/*
 * Runs one explosive from arming to cleanup, with the is- flags picking the variant and how it
 * arms, damages and is removed. A collision or one of the public Explode methods sets isTrigger.
 * FixedUpdate then counts explodeTimer down, spawns the explosion prefab and, except for cars,
 * gathers the colliders within radius. While that explosion instance exists and forceTimer has not
 * run out, each physics step walks the collider list and damages the player, enemies, hostages,
 * props, vehicles and houses, found by component and name. When the window ends, the explosion is
 * destroyed, and so is this object unless it is a car; before detonation, a nearby object drives
 * the player's on-screen direction indicator.
 */
using UnityEngine;

public class GrenadeScript : MonoBehaviour {
	
	public GameObject player;
	public GameObject explosion;
	public GameObject explosionInstance;
	public bool grenade;
	public float explodeTimer;
	/// <summary>
	/// Impulse scale, multiplied by the step time in addForce, so 200 over a 0.02 s step gives an
	/// impulse of 4 along the thrower's forward.
	/// </summary>
	public float force = 200f;
	/// <summary>
	/// Seconds after detonation during which the collider list keeps being processed; at 3 with a
	/// 0.02 s step that is about 150 passes.
	/// </summary>
	public float forceTimer = 3f;
	public float power = 50.0f;
	public float  radius = 15.0f;
	public float damageMultiplier = 1f;
	public bool isTrigger;
	public bool broken;
	/// <summary>
	/// Shared one-shot flag cleared by the first player hit or the first tank hit, so at most one
	/// of those two is damaged, and only once.
	/// </summary>
	public bool oncePlayerDam = true;
	/// <summary>
	/// Filled by DetectBodies at detonation and not refreshed afterwards, so objects that enter the
	/// radius later are not affected.
	/// </summary>
	public Collider[] objectsInRange;
	Rigidbody rb;

	Transform myTransform;
	public LayerMask mask;
	public float distance;
	public bool isSuicideBomber;
	public bool isC4;
	public bool isLandmine;
	public bool isCar;
	public bool isBazooka;
	public bool isHelicopter;
	public AudioClip explosionSound;
	public AudioClip collideThudSound;
	public AudioSource audioSource;
	public Vector3 forceDirection;
	public bool isEnemyGrenade;
	public Transform target;
	public GameObject indicatorCanvas;
	public bool isMissile;
	/// <summary>
	/// Limits the layer-10 collision sound to a single play per object.
	/// </summary>
	bool thudPlayed;

	// Use this for initialization
	void Start () {

		// Player transform used by the direction indicator; a scene without a Player-tagged object
		// makes this line throw.
		target = GameObject.FindGameObjectWithTag ("Player").transform;

		audioSource = GetComponent<AudioSource> ();
		myTransform = transform;
		if (!isMissile) {
			// Every layer except 10 is included in the overlap query; missiles keep the mask set
			// in the inspector.
			mask = ~(1 << 10);
		}
	}

	void OnEnable () {
	}

	void addForce() {
		if (player.name == "forceDirect") {
		}
		// Direction is the player object's facing at the moment of the throw, read only on the
		// step the grenade flag is set.
		forceDirection = player.transform.forward;
		GetComponent<Rigidbody> ().AddForce (forceDirection * force * Time.deltaTime, ForceMode.Impulse);
	}

	void FixedUpdate () {

		// grenade is a one-step request: the impulse is applied once and the flag is cleared.
		if (grenade) {
			addForce();
			grenade = false;
		}

		if (isTrigger) {
			explodeTimer -= Time.deltaTime;
			// The Explode methods set the timer to -1, so detonation happens on the next physics
			// step.
			if (explodeTimer <= 0) {
				
				explosionInstance = Instantiate (explosion, transform.position, Quaternion.identity);

				broken = true;

				// Cars make no overlap query here, so their list is left as it was.
				if (!isCar) {
					DetectBodies ();
				}

				// Suicide bombers and C4 keep their mesh here; ExplodeC4 hides the C4 renderers
				// itself.
				if (!isSuicideBomber && !isC4) {


					if (GetComponentInChildren<MeshRenderer> ()) {
					
						GetComponentInChildren<MeshRenderer> ().enabled = false;
					
					}
				}

				Destroy (indicatorCanvas);
				// Cleared so the explosion prefab is spawned only once.
				isTrigger = false;
			}
		}

		// broken stays true after detonation, which also keeps the indicator branch below from
		// running again.
		if (broken) {
			if (explosionInstance != null) {
				//do damage for longer duration than instance duration time
				forceTimer -= Time.deltaTime;

				// Damage repeats on each physics step while the window is open; only the player
				// and a tank are limited to one hit, through oncePlayerDam.
				if(forceTimer >= 0)
				{
					if (objectsInRange != null) {
					
					foreach (Collider col in objectsInRange) {

						if (col != null) {
							string tagName = col.name;
							FPSPlayer FPSPlayerComponent = col.GetComponent<FPSPlayer>();
							if (FPSPlayerComponent)
							 {

								if(oncePlayerDam)
								{
									distance = Vector3.Distance (myTransform.position, col.transform.position);
									float damagePlayer = 1000;
									if(isSuicideBomber || isEnemyGrenade)
									{
										damagePlayer = (FPSPlayerComponent.maximumHitPoints / distance) * damageMultiplier;
									}
									if(distance < 1)distance = 1;


									if(isBazooka)
									{
										// Bazooka blasts take half the player's maximum hit points
										// regardless of distance, or a tenth in the Ladha M1
										// mission.
										float damagePercentBaz = 0.5f;

										if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1)
										{
											damagePercentBaz = 0.1f;
										}
										FPSPlayerComponent.ApplyDamage (col.GetComponent<FPSPlayer>().maximumHitPoints * damagePercentBaz);
									}
									else
									{
										// Other blasts take maximumHitPoints divided by distance,
										// with distance clamped to at least 1; at 4 units a
										// 100-point maximum loses 25, and at 0.5 units it loses
										// the full 100.
										FPSPlayerComponent.ApplyDamage (col.GetComponent<FPSPlayer>().maximumHitPoints * (1/distance));
									}
									oncePlayerDam = false;
								}
							 }
							else if(col.GetComponent<Hit>())
							 {

								// A Hit object under a WeaponRepository destroys the whole
								// repository instead of only that piece.
								if(col.GetComponentInParent<WeaponRepository>())
								{
									Debug.LogError("Destroy WR - 0");
									col.GetComponentInParent<WeaponRepository>().DestroyWeaponRepository();
								}
								else
								{                                
									 Hit hit = col.GetComponent<Hit>();
									 hit.DestroyIt();
								}
							 }
							else if (col.GetComponent<Rigidbody>())
							 {

								rb = col.GetComponent<Rigidbody>();

								// Only colliders with these spine-bone names apply character
								// damage, so a body is handled through one bone rather than
								// through each limb collider.
								if(rb != null && (rb.name == "Bip01_Spine2"  || rb.name == "Bip01_Spine" || rb.name == "Bip001 Spine1"))
								{
									CharacterDamage charDamage = rb.transform.root.GetComponent<CharacterDamage> ();
									if (charDamage)
									{

										distance = Vector3.Distance (myTransform.position, col.transform.position);

										if(distance < 1)distance = 1;

										float damageRB = 0;

										// Enemy-origin blasts scale with the victim's current hit
										// points, for example 100 points at 2 units with
										// multiplier 1 gives 50; other variants use a fixed amount
										// per type.
										if(isSuicideBomber || isEnemyGrenade)
										{
											damageRB = (charDamage.hitPoints / distance) * damageMultiplier;
										}
										else if(isC4)
										{
											damageRB = 4500;
										}
										else if(isLandmine)
										{
											damageRB = 150;
										}
										else
										{
											damageRB = 1000;
										}
										charDamage.ApplyDamage (damageRB, myTransform.position, myTransform.position, false);
									}
									else if(rb.transform.root.name.Contains("EnemySniper"))
									{
										EnemySniperAI sAI = rb.transform.root.GetComponentInChildren<EnemySniperAI> ();

										distance = Vector3.Distance (myTransform.position, col.transform.position);

										if(distance < 1)distance = 1;

										float damageRB = 0;

										if(isSuicideBomber || isEnemyGrenade)
										{
											damageRB = (sAI.hitPoints / distance) * damageMultiplier;
										}
										else if(isC4)
										{
											damageRB = 4500;
										}
										else if(isLandmine)
										{
											damageRB = 150;
										}
										else
										{
											damageRB = 1000;
										}
										sAI.ApplyDamage (damageRB, myTransform.position, myTransform.position, false);
									}
									else if(rb.transform.root.GetComponentInChildren<BossAI>())
									{
										CharacterDamage charDamage2 = rb.transform.root.GetComponentInChildren<BossAI> ().gameObject.GetComponent<CharacterDamage>();

										distance = Vector3.Distance (myTransform.position, col.transform.position);

										if(distance < 1)distance = 1;
										
										float damageRB = 0;
										
										if(isSuicideBomber || isEnemyGrenade)
										{
											damageRB = (charDamage2.hitPoints / distance) * damageMultiplier;
										}
										else if(isC4)
										{
											damageRB = 4500;
										}
										else if(isLandmine)
										{
											damageRB = 150;
										}
										else
										{
											damageRB = 1000;
										}
										charDamage2.ApplyDamage (damageRB, myTransform.position, myTransform.position, false);
									}

									// The push is applied to every matching spine bone, whichever
									// damage branch ran.
									rb.AddExplosionForce (power, transform.position, radius, 3.0f, ForceMode.Impulse);

								}

								else if(rb != null && rb.name == "Bip001 Spine2")
								{
									if(rb.transform.root.name == "HostageManager")
									{
										// Every active hostage under the manager dies, not only
										// the one whose bone was hit.
										HostageScript[] hostScripts = rb.transform.root.gameObject.GetComponentsInChildren<HostageScript>();
										foreach(HostageScript hostS in hostScripts)
										{
											if(hostS.gameObject.activeSelf)
											{
												hostS.Die();
												rb.AddExplosionForce (power, transform.position, radius, 3.0f, ForceMode.Impulse);
											}
										}
									}
									else if(rb.transform.root.name.Contains("EnemyGunner"))
									{
										EnemyGunnerAI sAI = rb.transform.root.GetComponentInChildren<EnemyGunnerAI> ();

										distance = Vector3.Distance (myTransform.position, col.transform.position);

										if(distance < 1)distance = 1;

										float damageRB = 0;
										
										if(isSuicideBomber || isEnemyGrenade)
										{
											damageRB = (sAI.hitPoints / distance) * damageMultiplier;
										}
										else if(isC4)
										{
											damageRB = 4500;
										}
										else if(isLandmine)
										{
											damageRB = 150;
										}
										else
										{
											damageRB = 1000;
										}
										sAI.ApplyDamage (damageRB, myTransform.position, myTransform.position, false);
										rb.AddExplosionForce (power, transform.position, radius, 3.0f, ForceMode.Impulse);
									}
								}
							}
							else if(col.GetComponent<BreakableObject>())
							 {
								BreakableObject breakable = col.GetComponent<BreakableObject>();
								// Breakables take a flat 1000 on each pass while the window is
								// open.
								breakable.ApplyDamage (1000f);

							 }
							else if(col.GetComponent<TargetDamage>())
							 {
								TargetDamage target = col.GetComponent<TargetDamage>();
								target.ApplyDamage();

								// Clearing the list stops damage on later steps; the current
								// foreach keeps going over the array it already holds.
								objectsInRange = null;

							 }
							else if(col.GetComponentInParent<DestructableObject>())
							 {
									// The destructed check lets Destruct run once, after which
									// every rigidbody under the collider's parent is pushed.
									if(!col.GetComponentInParent<DestructableObject>().destructed)
									{
										col.GetComponentInParent<DestructableObject>().Destruct();
										Rigidbody[] childrenRb;
										childrenRb = col.transform.parent.GetComponentsInChildren<Rigidbody>();
										foreach (Rigidbody rb in childrenRb) {
											rb.AddExplosionForce (power, transform.position, radius, 3.0f, ForceMode.Impulse);
										}
									}
							
							 }
							
							// This chain runs independently of the one above, so a single collider
							// can be handled by both.
							if(col.tag == "destroyableHouse")
							{
								Debug.Log("Hit house: " + col.name);
								if(col.gameObject.GetComponent<DestroyableHouse>())
								{
									col.gameObject.GetComponent<DestroyableHouse>().DestroyHouse();
								}
							}
							else if(col.GetComponent<CarDamage>())
							{
								col.GetComponent<CarDamage> ().Hit (300f);
							}
							//tank
							else if(col.GetComponent<TankDamage>() && oncePlayerDam)
							{
								oncePlayerDam = false;

								col.GetComponent<TankDamage>().ApplyDamage(100f);
							}
					
						}
					}
				}
				}
				else
				{
					// Once the window is over, the effect is removed; car objects stay, and every
					// other variant destroys itself.
					Destroy(explosionInstance);

					if(!isCar)
					{
						Destroy(this.gameObject);
					}
				}

			}
		}
		else if (!isLandmine && !isC4 && !isSuicideBomber && !isCar && !isBazooka)
		{
			// The indicator only shows while the object is unexploded and within twice the radius,
			// which is 30 units by default.
			if (Vector3.Distance (transform.position, target.position) > (radius * 2)) {
				return;
			}

			Vector3 dist = transform.position - target.position;

			// Unsigned angle, 0 to 180, between the player's facing and the direction to this
			// object; the cross product's y sign makes it negative on the player's left, so an
			// object straight to the left gives -90.
			float angle = Vector3.Angle (target.forward, dist);

			if (Vector3.Cross (target.forward, dist).y < 0) {
				angle = -angle;
			}

			if (GameState.GetInstance.currentMission != GameState.AllMissions.k_JungleDay_Easy) {
				CanvasGrenadeEffects.Instance.EnableIndicator (angle);
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{
		// Any collision arms the fuse, except for these three variants, which go off only through
		// their Explode methods.
		if (!isSuicideBomber && !isC4 && !isCar) {
		
			isTrigger = true;
		}

		if (isEnemyGrenade) {

			// The thud plays once, on the first contact with layer 10, and only while the soundfx
			// preference is 1.
			if (col.gameObject.layer == 10 && !thudPlayed) {
				thudPlayed = true;
				if (PlayerPrefs.GetInt ("soundfx") == 1) {
					audioSource.PlayOneShot (collideThudSound);
				}
			}
		}
	}

	void DetectBodies()
	{
		if(audioSource && explosionSound)
		{
			if (PlayerPrefs.GetInt ("soundfx") == 1) {
				audioSource.PlayOneShot (explosionSound );
			}
		}

		//MAKE LIST OF OBJECTS IN RANGE
		objectsInRange = Physics.OverlapSphere (myTransform.position, radius, mask.value);
	}

	/// <summary>
	/// Stops the bomber's navigation and AI, kills its character and arms an immediate detonation;
	/// it does nothing unless isSuicideBomber is set.
	/// </summary>
	public void ExplodeBomber()
	{
		if (isSuicideBomber)
		{

			UnityEngine.AI.NavMeshAgent nav = GetComponent<UnityEngine.AI.NavMeshAgent> ();
			if(nav != null)
			{
				nav.acceleration = 60;
				nav.speed = 0;
			}
			isTrigger = true;
			explodeTimer = -1;
			GetComponentInChildren<Canvas> ().enabled = false;
			GetComponent<EnemyAI>().enabled = false;
			GetComponent<NPCAttack>().enabled = false;
			GetComponent<CharacterController>().enabled = false;
			GetComponent<CharacterDamage> ().Die ();

		}
	}

	/// <summary>
	/// Arms an immediate detonation and hides the canvas and every child renderer, since
	/// FixedUpdate leaves C4 meshes visible.
	/// </summary>
	public void ExplodeC4()
	{
		isTrigger = true;
		explodeTimer = -1;
		GetComponentInChildren<Canvas> ().enabled = false;

		Renderer[] renderers = GetComponentsInChildren<Renderer> ();
		foreach (Renderer rend in renderers) {
			rend.enabled = false;
		}
	}

	/// <summary>
	/// Arms an immediate detonation and hides every child renderer so the mine disappears as it
	/// goes off.
	/// </summary>
	public void ExplodeLandMine()
	{
		isTrigger = true;
		explodeTimer = -1;

		Renderer[] renderers = GetComponentsInChildren<Renderer> ();
		foreach (Renderer rend in renderers) {
			rend.enabled = false;
		}
	}

	/// <summary>
	/// Arms an immediate detonation and lets the first child rigidbody fall under gravity; the car
	/// object is kept after the explosion.
	/// </summary>
	public void ExplodeCar()
	{
		isTrigger = true;
		explodeTimer = -1;
		GetComponentInChildren<Canvas> ().enabled = false;
		Rigidbody rb = GetComponentInChildren<Rigidbody> ();
		if (rb) {
			rb.isKinematic = false;
			rb.useGravity = true;
		}
	}

	/// <summary>
	/// Arms detonation on the next physics step, which then uses the bazooka damage rules.
	/// </summary>
	public void ExplodeBazooka()
	{
		isTrigger = true;
		explodeTimer = -1;
	}
}
