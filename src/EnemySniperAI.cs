using UnityEngine;
using System.Collections;

/// <summary>
/// A sniper at a fixed post: once its target is within shootRange and in sight it turns to it and
/// fires one aimed shot every fireRate seconds. Its own hit points take the damage; its death is
/// counted as EnemyGunnerAI counts a gunner's, toward the snipers' objective too.
/// </summary>
public class EnemySniperAI : MonoBehaviour
{
	public Transform target;
	public Transform shootPointObject;
	public GameState.EnemyDifficulty enemyDifficulty = GameState.EnemyDifficulty.Sniper1;
	public Animator animator;
	public string targetTag = "Player";
	public float viewAngle = 360f;
	public float rotationSpeed = 3f;

	public float hitPoints = 100f;
	public float damage = 30f;
	public float damageX = 15f;
	public float fireRate = 3f;
	public float accuracy = 50f;
	public float shootRange = 60f;

	public AudioClip dieSound;

	public int hitHeadShotCount;
	public int hitBodyShotCount;
	public float timeTakenToKillFromFirstHit;

	// Sight is blocked by layers 10 and 19.
	LayerMask searchMask = (1 << 10 | 1 << 19);

	float lastShotTime;
	float startTime = -1;
	bool dead;

	void Start()
	{
		if (targetTag == "Player")
		{
			target = Camera.main.transform.GetComponent<CameraKick>().playerObj.transform;
		}
		else if (GameObject.FindGameObjectWithTag(targetTag))
		{
			target = GameObject.FindGameObjectWithTag(targetTag).transform;
		}
		// The first shot comes one fireRate after the target is first seen.
		lastShotTime = -1f;
	}

	void Update()
	{
		if (dead || target == null)
		{
			return;
		}

		if (targetTag == "Player" && target.GetComponent<FPSPlayer>().hitPoints < 1)
		{
			animator.SetInteger("state", 0);
			return;
		}

		if (Vector3.Distance(transform.position, target.position) > shootRange || !CanSeeTarget())
		{
			animator.SetInteger("state", 0);
			lastShotTime = -1f;
			return;
		}

		animator.SetInteger("state", 10);

		Vector3 lookDiff = target.position - transform.position;
		lookDiff.y = 0f;
		if (lookDiff.magnitude > 0.1f)
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(lookDiff), Mathf.Min(rotationSpeed * Time.deltaTime, 1f));
		}

		if (lastShotTime < 0f)
		{
			lastShotTime = Time.time;
		}
		else if (Time.time - lastShotTime >= fireRate)
		{
			lastShotTime = Time.time;
			NPCAttack.ShootAt(target, target.position, shootPointObject.position, transform.position, damage, damageX, accuracy, shootRange);
			// A fatal shot gives the failure screen its sniper hint.
			if (targetTag == "Player" && target.GetComponent<FPSPlayer>().hitPoints <= 0)
			{
				GUIManagerInGame.Instance.killedBySniper = true;
			}
		}
	}

	bool CanSeeTarget()
	{
		if (Physics.Linecast(shootPointObject.position, target.position, searchMask))
		{
			return false;
		}
		Vector3 lookDiff = transform.position - target.position;
		return Vector3.Angle(transform.forward, lookDiff) > (360 - viewAngle) / 2;
	}

	public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, bool isHeadShot)
	{
		if (hitPoints <= 0 || dead)
		{
			return;
		}

		if (hitPoints - damage > 0)
			hitPoints -= damage;
		else
			hitPoints = 0;

		// Knife hits count as body shots, as for the other enemies.
		if (isHeadShot && GameState.GetInstance.currentWeapon != GameState.AllGuns.Knife)
		{
			hitHeadShotCount++;
		}
		else
		{
			hitBodyShotCount++;
		}

		if (startTime == -1)
			startTime = Time.time;

		if (hitPoints <= 0)
		{
			timeTakenToKillFromFirstHit = Time.time - startTime;
			dead = true;
			Invoke("Die", 0.25f);

			// As gunners are counted: in the missions whose objective 1 is to take out the snipers,
			// it completes when the last of them dies.
			if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M2 || GameState.GetInstance.currentMission == GameState.AllMissions.k_Peochar_M4 ||
				GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M1)
			{
				ObjectivesManager.Instance.snipersDied++;
				if (ObjectivesManager.Instance.snipersDied == ObjectivesManager.Instance.snipers)
				{
					ObjectivesManager.Instance.ObjectiveCompleted(1);
				}
			}
		}
	}

	/// <summary>
	/// Counts the kill, alerts the soldiers within their deathRange, and leaves the body to the
	/// physics under DeadBodies.
	/// </summary>
	public void Die()
	{
		dead = true;

		EnemyAI.CountKill(hitHeadShotCount, hitBodyShotCount, timeTakenToKillFromFirstHit, transform.position, target);

		if (dieSound && PlayerPrefs.GetInt("soundfx") == 1)
		{
			AudioSource.PlayClipAtPoint(dieSound, transform.position);
		}

		foreach (EnemyAI enemy in FindObjectsOfType<EnemyAI>())
		{
			if (enemy.enemyState != EnemyAI.EnemyState.Attack && enemy.deathRange > Vector3.Distance(transform.position, enemy.transform.position))
			{
				enemy.LookingAround();
			}
		}

		GUI_Controller.KilledEnemies++;
		GUIManagerInGame.KilledEnemies++;

		GameController.waveIndexCounter++;

		animator.enabled = false;
		foreach (Rigidbody rig in GetComponentsInChildren<Rigidbody>())
		{
			rig.isKinematic = false;
		}

		animator.transform.parent = GameObject.FindWithTag("DeadBodies").transform;
		Destroy(transform.parent.gameObject);
	}
}
