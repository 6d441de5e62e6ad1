/*
 * Tracks one hostage's fate: ReleaseHostage moves it from alive to released, Die moves it to dead,
 * each setting an Animator flag and showing a localized alert, and a death also fails the mission
 * after two seconds. HostageManager reads hostageState and activated to judge each wave.
 */
using UnityEngine;
using I2.Loc;

/// <summary>
/// One hostage (tagged "Hostage"). Released when the enemies of its wave are cleared; its death
/// fails the mission.
/// </summary>
public class HostageScript : MonoBehaviour
{
	public enum HostageState
	{
		k_alive,
		k_released,
		k_dead
	}

	public HostageState hostageState = HostageState.k_alive;
	public bool activated;

	public void ReleaseHostage()
	{
		if(hostageState != HostageState.k_alive)
			return;
		hostageState = HostageState.k_released;
		GetComponentInChildren<Animator>().SetBool("Released", true);
		ObjectivesManager.Instance.ShowNotificiationAlert(GameState.GetInstance.GetLocalizedString("Hostage released", LocalizationManager.CurrentLanguage), 0);
	}

	public void Die()
	{
		// Only a repeated death is ignored, so a released hostage can still die and fail the
		// mission.
		if(hostageState == HostageState.k_dead)
			return;
		hostageState = HostageState.k_dead;
		GetComponentInChildren<Animator>().SetBool("isDead", true);
		ObjectivesManager.Instance.ShowNotificiationAlert(GameState.GetInstance.GetLocalizedString("Hostage killed", LocalizationManager.CurrentLanguage), 0);
		GUIManagerInGame.Instance.FailMissionWithWait(2f);
	}
}
