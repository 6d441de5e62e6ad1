/*
 * When something tagged Player enters the trigger, applies an effect that depends on the mission,
 * plays a sound if the soundfx preference is 1, and then destroys the pickup.
 */
using UnityEngine;

public class TertiaryWeaponPickup : MonoBehaviour
{
	public GameState.AllGuns weaponType;

	public AudioClip pickupSound;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			// Only Ladha_M1 and JungleNight_First equip the tertiary weapon. SeaPortCollection
			// instead completes objective 0 and clears holdLastWave, and other missions only play
			// the sound and destroy the pickup.
			if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Ladha_M1)
			{
				col.gameObject.GetComponent<FPSPlayer>().PlayerWeaponsComponent.SelectWeaponTertiary(weaponType);
			}
			else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_First)
			{
				GameState.GetInstance.shouldFinishLevel = true;
				col.gameObject.GetComponent<FPSPlayer>().PlayerWeaponsComponent.SelectWeaponTertiary(weaponType);
				GPSIndicator.Instance.DisableGPSIndicator();
			}
			else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortCollection)
			{
				ObjectivesManager.Instance.ObjectiveCompleted(0);
				GameController.Instance.holdLastWave = false;
			}
			if (PlayerPrefs.GetInt("soundfx") == 1 && pickupSound)
			{
				AudioSource.PlayClipAtPoint(pickupSound, base.transform.position);
			}
			// Destroys the pickup on every Player entry, even when no mission branch matched.
			Object.Destroy(base.gameObject);
		}
	}
}
