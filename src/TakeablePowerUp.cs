/*
 * A pickup trigger that sits under a power-up object. When the Player touches it, the parent's
 * settings are registered with PowerUpManager and the whole parent is destroyed.
 */
using UnityEngine;

public class TakeablePowerUp : MonoBehaviour
{
	private CustomizablePowerUp customPowerUp;
	
    void Start()
    {
		customPowerUp = transform.parent.gameObject.GetComponent<CustomizablePowerUp>();
    }

	private void OnTriggerEnter(Collider collider){
		if(collider.tag == "Player"){
			Singleton<PowerUpManager>.Instance.Add(customPowerUp);
			// The sound plays only when a clip is set and the soundfx preference is exactly 1.
			if(customPowerUp.pickUpSound != null && PlayerPrefs.GetInt("soundfx") == 1)
				AudioSource.PlayClipAtPoint(customPowerUp.pickUpSound, transform.position);
			// The clip keeps playing after this, because PlayClipAtPoint plays from its own
			// temporary object.
			Destroy(transform.parent.gameObject);
		}
	}
}
