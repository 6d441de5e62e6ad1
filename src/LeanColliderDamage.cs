/*
 * Forwards damage taken by this collider to the player's FPSPlayer, which is found once at start
 * through the main camera's CameraKick.
 */
using UnityEngine;

public class LeanColliderDamage : MonoBehaviour 
{
	FPSPlayer FPSPlayerComponent;

	void Start()
	{
		FPSPlayerComponent = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<CameraKick> ().playerObj.GetComponent<FPSPlayer> ();
	}

	public void ApplyDamage (float damage) {
		FPSPlayerComponent.ApplyDamage( damage ); 
	}
}
