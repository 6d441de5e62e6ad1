/*
 * Heals an object tagged Player that enters the trigger if it is below maximum hit points, then
 * shows a notice, plays a sound and can remove itself. A player at full health only sees a notice,
 * and the box stays.
 */
using UnityEngine;


public class MedicBoxScript : MonoBehaviour
{
	
	public GameObject playerObj;
	public GameObject powerUpNotifier;

	public float healthToAdd=25;
	public string notifyText="Health Picked";

	public bool removeOnUse = true;

	public AudioClip pickupSound;
	public AudioClip fullSound;

	private Transform myTransform;
	
	void Start ()
	{
		myTransform = transform;
		powerUpNotifier = GameObject.FindWithTag("PowerUp");
	}
	
	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Player") {
			playerObj = col.gameObject;
			PickUpItem ();
		}
	}

	void PickUpItem()
	{
		FPSPlayer player = playerObj.GetComponent <FPSPlayer> ();
		if (!player) {
			return;
		}

		if (player.hitPoints < player.maximumHitPoints) {

			powerUpNotifier.GetComponent <PowerUpNotifier>().Picked (notifyText);
			player.HealPlayer (healthToAdd);

			// With no default given, a missing soundfx key reads as 0, so no pickup sound plays
			// until that key is saved as 1.
			if (PlayerPrefs.GetInt ("soundfx") == 1 && pickupSound)
				AudioSource.PlayClipAtPoint (pickupSound, myTransform.position, 1);

			if (removeOnUse) {
				Destroy(gameObject);

			}
		}
		else
		{
			powerUpNotifier.GetComponent <PowerUpNotifier>().Picked ("Health Full!");
		}
	}
}
