using UnityEngine;

/// <summary>
/// The player's guns: one WeaponBehavior child per gun, of which only the current one is active.
/// The primary and secondary guns are GameState's choice from the shop; a tertiary gun is handed
/// over by a pickup. Selecting a gun makes it GameState.currentWeapon. The HUD's grenade button
/// throws GrenadeObject, one of the "Grenades" the shop sells.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
	public WeaponBehavior CurrentWeaponBehaviorComponent;
	public GameObject GrenadeObject;
	WeaponBehavior[] weapons;

	// Selects in Awake so enemies can read the current weapon from their first frame.
	void Awake()
	{
		weapons = GetComponentsInChildren<WeaponBehavior>(true);
		SelectWeaponPrimary();
	}

	void Start()
	{
		GUIManagerInGame.Instance.GrenText.text = PlayerPrefs.GetInt("Grenades").ToString();
	}

	/// <summary>
	/// Spends one grenade and throws it from the main camera along its aim (GrenadeScript's player
	/// path); with none left nothing is thrown.
	/// </summary>
	public void ThrowGrenade()
	{
		if (PlayerPrefs.GetInt("Grenades") < 1)
			return;
		GUIManagerInGame.Instance.IncrementGrenades(-1);
		GUIManagerInGame.Instance.GrenadeThrowSound();
		Transform view = GameObject.FindWithTag("MainCamera").transform;
		GameObject grenade = Instantiate(GrenadeObject, view.position + view.forward, view.rotation);
		grenade.GetComponent<GrenadeScript>().player = view.gameObject;
		grenade.GetComponent<GrenadeScript>().grenade = true;
	}

	public void SelectWeaponPrimary()
	{
		SelectWeapon(GameState.GetInstance.primaryWeapon);
	}

	public void SelectWeaponSecondary()
	{
		SelectWeapon(GameState.GetInstance.secondaryWeapon);
	}

	public void SelectWeaponTertiary(GameState.AllGuns weaponType)
	{
		GameState.GetInstance.tertiaryWeapon = weaponType;
		SelectWeapon(weaponType);
	}

	void SelectWeapon(GameState.AllGuns gun)
	{
		foreach (WeaponBehavior weapon in weapons)
		{
			weapon.gameObject.SetActive(weapon.gun == gun);
			if (weapon.gun == gun)
			{
				CurrentWeaponBehaviorComponent = weapon;
			}
		}
		GameState.GetInstance.currentWeapon = gun;
	}
}
