using UnityEngine;

/// <summary>
/// One of the player's guns, a child of PlayerWeapons. While InputControl holds the trigger it
/// fires every fireRate seconds along the main camera's aim, spread by (100 - accuracy). Hits
/// within range take the full damage, farther ones damage * range / distance. An empty magazine
/// reloads from ammo after reloadTime (endless missions never run out).
/// Guns the shop sells take damage, range and accuracy from WeaponProperties plus their upgrade
/// levels ("WeaponLevel" + gun + BuyModes name). The current gun feeds the HUD's ammo statics.
/// </summary>
public class WeaponBehavior : MonoBehaviour
{
	public GameState.AllGuns gun;
	public bool shooting;
	public bool silentShots;
	public float damage = 30f;
	public float range = 30f;
	public float accuracy = 50f;
	public float fireRate = 0.1f;
	public float reloadTime = 1.5f;
	public int bulletsPerClip = 30;
	public int ammo = 120;

	InputControl inputControl;
	int bulletsLeft;
	Transform cameraTransform;
	float nextFireTime;
	float reloadEndTime;
	bool reloading;
	// Bullets pass the player's own layers (11, 20) and Ignore Raycast.
	LayerMask bulletMask = ~(1 << 2 | 1 << 11 | 1 << 20);

	void Awake()
	{
		string key = gun.ToString();
		if (WeaponProperties.GetInstance.weaponsConfiguration.ContainsKey(key))
		{
			WeaponProperties.Weapons weapon = WeaponProperties.GetInstance.GetWeaponProperties(key);
			damage = weapon.damage + PlayerPrefs.GetInt("WeaponLevel" + key + BuyModes.k_Damage, 0) * weapon.damageIncrement;
			range = weapon.range + PlayerPrefs.GetInt("WeaponLevel" + key + BuyModes.k_Range, 0) * weapon.rangeIncrement;
			accuracy = weapon.accuracy + PlayerPrefs.GetInt("WeaponLevel" + key + BuyModes.k_Accuracy, 0) * weapon.accuracyIncrement;
		}
		bulletsLeft = bulletsPerClip;
	}

	void Start()
	{
		CameraKick cameraKick = GameObject.FindWithTag("MainCamera").GetComponent<CameraKick>();
		inputControl = cameraKick.playerObj.GetComponent<InputControl>();
		cameraTransform = cameraKick.transform;
	}

	void Update()
	{
		bool endless = GameController.Instance.isEndless;
		shooting = false;

		if (reloading && Time.time >= reloadEndTime)
		{
			bulletsLeft = endless ? bulletsPerClip : Mathf.Min(bulletsPerClip, ammo);
			if (!endless)
				ammo -= bulletsLeft;
			reloading = false;
		}

		if (inputControl.fireHold && bulletsLeft > 0)
		{
			shooting = true;
			if (Time.time >= nextFireTime)
			{
				nextFireTime = Time.time + fireRate;
				Fire();
			}
		}

		if (bulletsLeft == 0 && !reloading && (ammo > 0 || endless))
		{
			reloading = true;
			reloadEndTime = Time.time + reloadTime;
		}

		GUIManagerInGame.magazinebullets = bulletsLeft;
		GUIManagerInGame.totalbullets = ammo;
		GUIManagerInGame.totalbulletsPerMagazine = bulletsPerClip;
	}

	void Fire()
	{
		bulletsLeft--;
		GameStatisticsManager.Instance.shotsFiredCurrentLevel++;

		Vector3 direction = (cameraTransform.forward + Random.insideUnitSphere * ((100f - accuracy) / 1000f)).normalized;
		RaycastHit hit;
		if (Physics.Raycast(cameraTransform.position, direction, out hit, Mathf.Infinity, bulletMask, QueryTriggerInteraction.Ignore))
		{
			HitObject(hit, direction, hit.distance > range ? damage * range / hit.distance : damage);
		}
	}

	/// <summary>
	/// Characters are found above the hit collider; a hit as high as the bottom of a character's
	/// head collider (its RagdollManager's head) is a head shot. Hits on characters count as shots
	/// that hit an enemy.
	/// </summary>
	void HitObject(RaycastHit hit, Vector3 direction, float hitDamage)
	{
		CharacterDamage character = hit.collider.GetComponentInParent<CharacterDamage>();
		EnemyGunnerAI gunner = hit.collider.GetComponentInParent<EnemyGunnerAI>();
		EnemySniperAI sniper = hit.collider.GetComponentInParent<EnemySniperAI>();
		RagdollManager ragdoll = character ? character.GetComponentInChildren<RagdollManager>() : null;
		bool isHeadShot = ragdoll && ragdoll.head && hit.point.y >= ragdoll.head.bounds.min.y;

		if (character || gunner || sniper)
		{
			GameStatisticsManager.Instance.shotsHitEnemyCurrentLevel++;
		}

		if (character)
		{
			character.ApplyDamage(hitDamage, direction, cameraTransform.position, isHeadShot);
		}
		else if (gunner)
		{
			gunner.ApplyDamage(hitDamage, direction, cameraTransform.position, isHeadShot);
		}
		else if (sniper)
		{
			sniper.ApplyDamage(hitDamage, direction, cameraTransform.position, isHeadShot);
		}
		else if (hit.collider.GetComponent<BreakableObject>())
		{
			hit.collider.GetComponent<BreakableObject>().ApplyDamage(hitDamage);
		}
		else if (hit.collider.GetComponent<ExplosiveObject>())
		{
			hit.collider.GetComponent<ExplosiveObject>().ApplyDamage(hitDamage);
		}
		else if (hit.collider.GetComponent<MineExplosion>())
		{
			hit.collider.GetComponent<MineExplosion>().ApplyDamage(hitDamage);
		}
		else if (hit.collider.GetComponent<AppleFall>())
		{
			hit.collider.GetComponent<AppleFall>().ApplyDamage(hitDamage);
		}
		else if (hit.collider.GetComponent<TargetDamage>())
		{
			hit.collider.GetComponent<TargetDamage>().ApplyDamage();
		}
	}
}
