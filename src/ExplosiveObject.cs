using UnityEngine;

/// <summary>
/// An explosive prop (barrel, gas tank) that blows up through its GrenadeScript when shot enough.
/// </summary>
public class ExplosiveObject : MonoBehaviour
{
	public float hitPoints = 50f;
	bool exploded;

	public void ApplyDamage(float damage)
	{
		if(exploded)
			return;

		hitPoints -= damage;
		if(hitPoints <= 0)
		{
			exploded = true;
			GetComponent<GrenadeScript>().ExplodeLandMine();
		}
	}
}
