using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The boss runs away from the player whenever he is hurt and not yet dead (CharacterDamage calls
/// EnableFlee), fleeDistance straight away from the player. If he fights with an EnemyAINew, it
/// rests while he runs and resumes the attack once he is there.
/// </summary>
public class BossAI : MonoBehaviour
{
	public float fleeDistance = 20f;
	public float fleeSpeed = 7f;
	public bool fleeing;

	NavMeshAgent agent;
	Animator animator;
	EnemyAINew enemyAINew;
	Vector3 fleePosition;

	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
		animator = GetComponentInChildren<Animator>();
		enemyAINew = GetComponent<EnemyAINew>();
	}

	public void EnableFlee()
	{
		Transform player = GameObject.FindWithTag("MainCamera").GetComponent<CameraKick>().playerObj.transform;

		Vector3 away = transform.position - player.position;
		away.y = 0f;
		fleePosition = transform.position + away.normalized * fleeDistance;

		if (enemyAINew)
		{
			enemyAINew.enabled = false;
			GetComponent<NPCAttack>().DisableShootBurst();
		}

		fleeing = true;
		agent.stoppingDistance = 0f;
		agent.speed = fleeSpeed;
		agent.SetDestination(fleePosition);
		animator.SetInteger("state", 4);
	}

	void Update()
	{
		if (!fleeing || Vector3.Distance(transform.position, fleePosition) > 1f)
		{
			return;
		}

		fleeing = false;
		agent.speed = 0f;

		if (enemyAINew)
		{
			// EnemyAINew drops its agent when disabled; Start takes it up again.
			enemyAINew.enabled = true;
			enemyAINew.Start();
			enemyAINew.GoToAttack();
		}
		else
		{
			animator.SetInteger("state", -1);
		}
	}
}
