using UnityEngine;

/// <summary>
/// What a power-up pickup gives (set per pickup): health, grenades, armor, and the notice and sound
/// on pickup. Its child with TakeablePowerUp is the trigger.
/// </summary>
public class CustomizablePowerUp : MonoBehaviour
{
	public string powerUpName = "Power Up";
	public AudioClip pickUpSound;
	public float health;
	public int grenades;
	public int armor;
}
