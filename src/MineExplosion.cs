using UnityEngine;

/// <summary>
/// The shootable part of a land mine: a hit sets the mine off.
/// </summary>
public class MineExplosion : MonoBehaviour
{
	public void ApplyDamage(float damage)
	{
		GetComponentInParent<MineScript>().ForceExplode();
	}
}
