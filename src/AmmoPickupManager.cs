using UnityEngine;
using System.Collections;

public class AmmoPickupManager : MonoBehaviour
{
	//singleton
	private static AmmoPickupManager instance;
	/// <summary>
	/// Assigned in Awake, so it is null before this object awakes; the last instance to awake
	/// replaces any earlier one.
	/// </summary>
	public static AmmoPickupManager Instance
	{
		get
		{
			return instance;
		}
	}
	private void Awake()
	{
		instance = this;
	}
	public GameObject[] ammoPickupPool;


	// Use this for initialization
	private void Start ()
	{
		for (int i = 0; i < ammoPickupPool.Length; i++) {
			ammoPickupPool[i].SetActive(false);
		}
	
	}

	//returns the next available Ammo Pickup from the pool
	public GameObject GetPickupFromPool()
	{
		// Activating an entry is what marks it taken. Returns null when every entry is already
		// active.
		for (int i = 0; i < ammoPickupPool.Length; i++) {
			if (ammoPickupPool[i].activeSelf == false) {
				ammoPickupPool[i].SetActive(true);
				return ammoPickupPool[i];
			}
		}

		return null;
	}

	//deactivates the pickup after the given seconds
	public void ReturnBulletToPool(GameObject ammoPickup, float sec)
	{
		StartCoroutine(FreePickup(ammoPickup, sec));
	}
	
	IEnumerator FreePickup(GameObject ammoPickup, float sec)
	{
		yield return new WaitForSeconds(sec);
		ammoPickup.SetActive(false);
	}

}
