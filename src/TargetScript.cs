/*
 * A health bar for a target that also passes damage to the player while they stand in its linked
 * trigger. Each hit lowers health by exactly one, whatever damage is given. The bar turns red
 * below a quarter of its maximum and yellow below a half.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetScript : MonoBehaviour
{
	public Slider healthSlider;

	public float maxHealth = 1000f;

	public float health = 1000f;

	public TargetTriggerForPlayer ttfPlayer;

	private void Start()
	{
		health = maxHealth;
		if (healthSlider)
		{
			healthSlider.maxValue = maxHealth;
			healthSlider.value = health;
		}
	}

	private void Update()
	{
	}

	public void ApplyDamage(float damage = 0f)
	{
		if (ttfPlayer && ttfPlayer.fpsPlayerObject)
		{
			ttfPlayer.ApplyDamage(damage);
		}
		// Without a slider the target never loses health, and damage only reaches the player.
		if (!healthSlider)
		{
			return;
		}
		// Health equals maxHealth only before the first hit, so the start camera zoom is set once.
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper && health == maxHealth)
		{
			GameController.Instance.startCam.GetComponent<StartCamScript>().AssignStartCamZoom(75f);
		}
		health -= 1f;
		// With maxHealth 1000, the 1001st hit leaves health at -1 and fires this branch. Setting
		// health to -999 keeps it outside the range, so the mission fails only once.
		if (health < 0f && health > -10f)
		{
			healthSlider.gameObject.SetActive(false);
			if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper)
			{
				base.transform.parent.gameObject.GetComponent<GrenadeScript>().ExplodeCar();
			}
			health = -999f;
			Invoke("FailMission", 2f);
		}
		else if (health < maxHealth / 4f)
		{
			healthSlider.fillRect.gameObject.GetComponentInChildren<Image>().color = Color.red;
		}
		else if (health < maxHealth / 2f)
		{
			healthSlider.fillRect.gameObject.GetComponentInChildren<Image>().color = Color.yellow;
		}
		else
		{
			healthSlider.fillRect.gameObject.GetComponentInChildren<Image>().color = Color.green;
		}
		healthSlider.value = health;
	}

	private void FailMission()
	{
		if (GameState.GetInstance.currentMission == GameState.AllMissions.k_SeaPortSniper)
		{
			GUIManagerInGame.Instance.killedBySniper = true;
			GetComponentInChildren<AudioSource>().Play();
			GUIManagerInGame.Instance.playerObj.GetComponent<FPSPlayer>().ApplyDamage(999f);
		}
		GUI_Controller.resume = false;
		GUI_Controller.missionfailed = true;
		GUIManagerInGame.missionfailed = true;
		GUIManagerInGame.Instance.stateGame = GUIManagerInGame.GamePlayState.FAILED;
		base.enabled = false;
	}
}
