using UnityEngine;

/// <summary>
/// The player's health and armor, on the "Player"-tagged object. Outside the tutorial the mission's
/// playerHealth is the maximum, as the HUD's health bar divides by it. Armor takes damage before
/// hitPoints. Falling below 1, where the enemies count the player dead, leaves 0 and fails the
/// mission through GUIManagerInGame.FailMissionWithWait.
/// </summary>
public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100f;
	public float maximumHitPoints = 100f;
	public float armorPoints;
	public GameObject weaponCamera;
	public PlayerWeapons PlayerWeaponsComponent;

	void Start()
	{
		if (GameState.GetInstance.currentMission != GameState.AllMissions.k_Tutorial)
		{
			int currentMissionIndex = MissionDetails.GetInstance.GetMissionNumberFromEnum(GameState.GetInstance.currentMission) - 1;
			maximumHitPoints = MissionDetails.GetInstance.missionsList[currentMissionIndex].playerHealth;
		}
		hitPoints = maximumHitPoints;
		UpdateArmorPricing();
	}

	void Update()
	{
		GUIManagerInGame.health = hitPoints;
	}

	// Every caller passes false for flag; nothing in the game gives true a meaning.
	public void ApplyDamage(float damage, bool flag = false)
	{
		if (hitPoints <= 0)
			return;

		if (armorPoints > 0)
		{
			float absorbed = Mathf.Min(armorPoints, damage);
			armorPoints -= absorbed;
			damage -= absorbed;
			if (armorPoints <= 0)
			{
				GUIManagerInGame.Instance.armorGlow.SetActive(false);
				UpdateArmorPricing();
			}
		}

		hitPoints = hitPoints - damage < 1f ? 0f : hitPoints - damage;

		// Below a quarter of health the bar pulses and the recovery kit is offered (once).
		if (hitPoints > 0 && hitPoints < maximumHitPoints / 4f)
		{
			GUIManagerInGame.Instance.AnimateLowHealth();
			GUIManagerInGame.Instance.EnableInjection();
		}

		if (hitPoints <= 0)
			GUIManagerInGame.Instance.FailMissionWithWait(2.0f);
	}

	public void HealPlayer(float healthToAdd)
	{
		if (hitPoints <= 0)
			return;
		hitPoints = Mathf.Min(hitPoints + healthToAdd, maximumHitPoints);
		if (hitPoints >= maximumHitPoints / 4f)
			GUIManagerInGame.Instance.DeAnimateLowHealth();
	}

	public void RecoveryKitCalled()
	{
		HealPlayer(maximumHitPoints);
	}

	/// <summary>
	/// Uses one owned armor (pref "HasArmor"); its points are the maximum health times the
	/// upgraded "ArmorLevel" over the highest level.
	/// </summary>
	public void EquipArmor()
	{
		if (PlayerPrefs.GetInt("HasArmor") < 1)
			return;
		PlayerPrefs.SetInt("HasArmor", PlayerPrefs.GetInt("HasArmor") - 1);
		PlayerPrefs.Save();
		armorPoints = maximumHitPoints * PlayerPrefs.GetInt("ArmorLevel", 1) / WeaponProperties.GetInstance.ArmorMaxUpdates();
		GUIManagerInGame.Instance.armorGlow.SetActive(true);
		UpdateArmorPricing();
	}

	/// <summary>
	/// While no armor is worn the HUD offers to equip an owned one, or to get one for an ad when
	/// none is owned.
	/// </summary>
	public void UpdateArmorPricing()
	{
		bool owned = PlayerPrefs.GetInt("HasArmor") > 0;
		GUIManagerInGame.Instance.ArmorText.text = PlayerPrefs.GetInt("HasArmor").ToString();
		GUIManagerInGame.Instance.armorHUDEquipButton.SetActive(armorPoints <= 0 && owned);
		GUIManagerInGame.Instance.armorHUDAdButton.SetActive(armorPoints <= 0 && !owned);
	}
}
