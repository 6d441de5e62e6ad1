/*
 * Spawns an enemy grenade from a shoot point toward a target and sets up its GrenadeScript with
 * direction, radius, force, fuse and damage multiplier.
 */
using UnityEngine;

public class GrenadeThrow : MonoBehaviour {

	public GameObject GrenadeObject;
	public GameObject shootPointObject;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Does nothing when shootPointObject is missing, and spawns a grenade only when the target is
	/// more than 5 units away; the log line is written in either case.
	/// </summary>
	public void ThrowGrenade (Transform target,float radius,float DMG)
	{
		if (!shootPointObject) {
			return;
		}

		// The throw direction is the shoot point's forward vector, not the direction to the
		// target.
		Vector3 forcedirection = shootPointObject.transform.forward;

		float distance = Vector3.Distance (shootPointObject.transform.position, target.position);
		if (distance > 5)
		{
			//Instantiate the Grenade
			GameObject grenade = Instantiate (GrenadeObject, shootPointObject.transform.position, shootPointObject.transform.rotation);
			//Set GameObject in grenade script
			grenade.GetComponent<GrenadeScript> ().player = shootPointObject;
			//Set the Force Direction
			grenade.GetComponent<GrenadeScript> ().forceDirection = forcedirection;
			//Set the Radius
			grenade.GetComponent<GrenadeScript> ().radius = radius;
			grenade.GetComponent<GrenadeScript> ().isEnemyGrenade = true;
			// Get the Force to be exerted on the Grenade 

			float heightTemp = target.position.y - shootPointObject.transform.position.y;

			// Force grows with distance and height difference: a target 10 units away and 2 units
			// higher gives 10 × (40 + 2) = 420.
			float height = 40f + heightTemp;
			grenade.GetComponent<GrenadeScript> ().force = distance * height;
			// The grenade explodes 4 seconds after spawning.
			grenade.GetComponent<GrenadeScript> ().explodeTimer = 4f;
			grenade.GetComponent<GrenadeScript> ().grenade = true;
			grenade.GetComponent<GrenadeScript> ().damageMultiplier = DMG;
		}

		Debug.Log("***Throwing Grenade***");
	}
}
