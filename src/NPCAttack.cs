using UnityEngine;
using System.Collections;

/// <summary>
/// The gun of a soldier or ally. The AI on the same object broadcasts "Fire" once per burst; a
/// burst is burstShots shots, one every fireRate seconds, at the AI's current target.
/// </summary>
public class NPCAttack : MonoBehaviour
{
	public int burstShots = 3;
	public float damage = 10f;
	// Percent added to the damage at point-blank range, falling to nothing at range.
	public float damageX = 15f;
	public float fireRate = 0.15f;
	// Percent of shots that land on a target as wide as the target's collider.
	public float accuracy = 75f;
	public float range = 100f;
	public Transform shootPointObject;

	// Walls (10, 19) stop a shot; players (11, 20), characters (13) and vehicles or targets (29)
	// take it.
	static LayerMask hitMask = (1 << 10 | 1 << 11 | 1 << 13 | 1 << 19 | 1 << 20 | 1 << 29);
	bool bursting;

	public void Fire()
	{
		if (!enabled || bursting)
		{
			return;
		}
		StartCoroutine("ShootBurst");
	}

	public void DisableShootBurst()
	{
		StopCoroutine("ShootBurst");
		bursting = false;
	}

	IEnumerator ShootBurst()
	{
		bursting = true;
		for (int i = 0; i < burstShots; i++)
		{
			Shoot();
			yield return new WaitForSeconds(fireRate);
		}
		bursting = false;
	}

	void Shoot()
	{
		Transform target = null;
		Vector3 aimPoint = Vector3.zero;

		EnemyAINew enemyAINew = GetComponent<EnemyAINew>();
		EnemyAI enemyAI = GetComponent<EnemyAI>();
		CoopAI coopAI = GetComponent<CoopAI>();

		if (enemyAINew)
		{
			target = enemyAINew.target;
			aimPoint = enemyAINew.aimTarget;
		}
		else if (enemyAI)
		{
			target = enemyAI.target;
			if (target)
			{
				aimPoint = target.position;
			}
		}
		else if (coopAI)
		{
			target = coopAI.target;
			if (target)
			{
				aimPoint = target.position + coopAI.targetYOffset;
			}
		}

		if (target == null)
		{
			return;
		}

		ShootAt(target, aimPoint, shootPointObject.position, transform.position, damage, damageX, accuracy, range);
	}

	/// <summary>
	/// One shot from origin at aimPoint, spread sideways as EnemyGunnerAI spreads its shots so that
	/// accuracy percent of them fall within the target's width. What it hits within range takes
	/// damage, up to damageX percent more at point-blank range. EnemySniperAI shoots this way too.
	/// </summary>
	public static void ShootAt(Transform target, Vector3 aimPoint, Vector3 origin, Vector3 shooterPosition, float damage, float damageX, float accuracy, float range)
	{
		float targetWidth = 1f;
		if (target.GetComponent<BoxCollider>())
		{
			targetWidth = target.GetComponent<BoxCollider>().size.x;
		}
		float inAccuracyFactor = ((targetWidth / (accuracy / 100f) - targetWidth) / 2) + targetWidth / 2;

		Vector3 direction = aimPoint - origin;
		Vector3 side = Vector3.Cross(Vector3.up, direction).normalized;
		direction += side * Random.Range(-inAccuracyFactor, inAccuracyFactor);

		RaycastHit hit;
		if (!Physics.Raycast(origin, direction, out hit, range, hitMask.value))
		{
			return;
		}

		float distance = Vector3.Distance(origin, hit.point);
		float damageY = (1 - distance / range) * (damageX / 100);
		float damageZ = damage * (1 + damageY);

		GameObject hitObject = hit.collider.gameObject;

		if (hitObject.GetComponent<FPSPlayer>())
		{
			hitObject.GetComponent<FPSPlayer>().ApplyDamage(damageZ, false);
		}
		else if (hitObject.GetComponent<LeanColliderDamage>())
		{
			hitObject.GetComponent<LeanColliderDamage>().ApplyDamage(damageZ);
		}
		else if (hitObject.GetComponentInParent<CharacterDamage>())
		{
			hitObject.GetComponentInParent<CharacterDamage>().ApplyDamage(damageZ, direction.normalized, shooterPosition, false);
		}
		else if (hitObject.GetComponentInParent<EnemyGunnerAI>())
		{
			hitObject.GetComponentInParent<EnemyGunnerAI>().ApplyDamage(damageZ, direction.normalized, shooterPosition, false);
		}
		else if (hitObject.GetComponentInParent<EnemySniperAI>())
		{
			hitObject.GetComponentInParent<EnemySniperAI>().ApplyDamage(damageZ, direction.normalized, shooterPosition, false);
		}
		else if (hitObject.GetComponent<TargetScript>())
		{
			hitObject.GetComponent<TargetScript>().ApplyDamage(0);
		}
		else if (hitObject.GetComponent<CarDamage>())
		{
			hitObject.GetComponent<CarDamage>().Hit(damageZ);
		}
		else if (hitObject.GetComponent<HeliDamage>())
		{
			hitObject.GetComponent<HeliDamage>().ApplyDamage(damageZ);
		}
		else if (hitObject.GetComponent<TankDamage>())
		{
			hitObject.GetComponent<TankDamage>().ApplyDamage(damageZ);
		}
	}
}
