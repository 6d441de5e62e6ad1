/*
 * Explodes the projectile on its first trigger contact only, and otherwise destroys it after five
 * seconds.
 */
using UnityEngine;

public class BazookaTrigger : MonoBehaviour
{
	private bool triggered = false;

	void Start()
	{
		Destroy (gameObject, 5);
	}

	void OnTriggerEnter(Collider col)
	{
		if (!triggered) {
			Debug.Log ("COLLIDED WITH :" + col.name);
			triggered = true;
			GetComponent<GrenadeScript>().ExplodeBazooka();
		}
	}
}
