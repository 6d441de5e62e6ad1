using UnityEngine;

/// <summary>
/// Applies the power-ups the player takes: heals, adds grenades and armor, and shows the pickup
/// notice.
/// </summary>
public class PowerUpManager
{
	public void Add(CustomizablePowerUp powerUp)
	{
		if(powerUp.health > 0)
			GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>().HealPlayer(powerUp.health);
		if(powerUp.grenades > 0)
			GUIManagerInGame.Instance.IncrementGrenades(powerUp.grenades);
		if(powerUp.armor > 0)
			GUIManagerInGame.Instance.IncrementArmor(powerUp.armor);
		GameObject.FindWithTag("PowerUp").GetComponent<PowerUpNotifier>().Picked(powerUp.powerUpName);
	}
}
