using UnityEngine;

/// <summary>
/// The player's guns: one WeaponBehavior child per gun, of which only the current one is active.
/// The primary and secondary guns are GameState's choice from the shop; a tertiary gun is handed
/// over by a pickup. Selecting a gun makes it GameState.currentWeapon.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
	public WeaponBehavior CurrentWeaponBehaviorComponent;
	WeaponBehavior[] weapons;

	// Selects in Awake so enemies can read the current weapon from their first frame.
	void Awake()
	{
		weapons = GetComponentsInChildren<WeaponBehavior>(true);
		SelectWeaponPrimary();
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
