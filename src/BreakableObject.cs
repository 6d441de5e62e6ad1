using UnityEngine;

/// <summary>
/// An object that breaks, and is gone, when its hit points are shot or blown away.
/// </summary>
public class BreakableObject : MonoBehaviour
{
	public float hitPoints = 100f;

	public void ApplyDamage(float damage)
	{
		hitPoints -= damage;
		if(hitPoints <= 0)
			Destroy(gameObject);
	}
}
