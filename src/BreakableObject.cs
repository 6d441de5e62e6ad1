using UnityEngine;

/// <summary>
/// An object that breaks when its hit points are shot or blown away: it is replaced by its broken
/// version, if any.
/// </summary>
public class BreakableObject : MonoBehaviour
{
	public float hitPoints = 100f;
	public GameObject brokenObject;
	bool broken;

	public void ApplyDamage(float damage)
	{
		if(broken)
			return;

		hitPoints -= damage;
		if(hitPoints <= 0)
		{
			broken = true;
			if(brokenObject)
				Instantiate(brokenObject, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
}
