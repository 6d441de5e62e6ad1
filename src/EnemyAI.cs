using UnityEngine;

// SHELL: to be written
public class EnemyAI : MonoBehaviour
{
	public class GrenadeConfig
	{
	}

	public enum EnemyState
	{
		Attack,
	}
}
