using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One weapon tile of the shop scroller. key is the weapon's GameState.AllGuns name, as the shop's
/// PlayerPrefs keys use it. damage, range and accuracy are the base stats plus one increment per
/// upgrade level saved under "WeaponLevel" + key + the stat's BuyModes name.
/// </summary>
public class WeaponScrollItem : MonoBehaviour
{
	public int index;
	public string key;
	public WeaponProperties.Weapons weapon;

	public float damage;
	public float range;
	public float accuracy;

	public Image gunImage;
	public Text gunName;
	public Text gunPrice;
	public GameObject medalImage;
	public GameObject cashImage;
	public GameObject lockImage;
	public GameObject selectionObject;
	public Text selectionText;

	public void AssignItemProperties(int _index, WeaponProperties.Weapons _weapon, Sprite gImage, string gName, string gPrice, string currency, bool purchased, int usedGameIndex)
	{
		index = _index;
		weapon = _weapon;
		key = ((GameState.AllGuns)usedGameIndex).ToString();

		gunImage.sprite = gImage;
		gunName.text = gName;
		gunPrice.text = gPrice;

		if (currency == "soft")
		{
			medalImage.SetActive(false);
			cashImage.SetActive(true);
		}
		else
		{
			medalImage.SetActive(true);
			cashImage.SetActive(false);
		}

		AssignPurchasedProperty(purchased);
		CalculateStats();
	}

	public void AssignPurchasedProperty(bool purchased)
	{
		lockImage.SetActive(!purchased);
	}

	/// <summary>
	/// Marks the tile as the equipped "Primary" or "Secondary" weapon.
	/// </summary>
	public void EnableSelection(string slot)
	{
		selectionObject.SetActive(true);
		selectionText.text = slot;
	}

	public void DisableSelection()
	{
		selectionObject.SetActive(false);
	}

	public void CalculateStats()
	{
		damage = weapon.damage + GetLevel(BuyModes.k_Damage) * weapon.damageIncrement;
		range = weapon.range + GetLevel(BuyModes.k_Range) * weapon.rangeIncrement;
		accuracy = weapon.accuracy + GetLevel(BuyModes.k_Accuracy) * weapon.accuracyIncrement;
	}

	// mode is the BuyModes value of the upgrade being offered.
	public float CalculateNextLevelDamage(int mode)
	{
		return weapon.damage + (GetLevel((BuyModes)mode) + 1) * weapon.damageIncrement;
	}

	public float CalculateNextLevelRange(int mode)
	{
		return weapon.range + (GetLevel((BuyModes)mode) + 1) * weapon.rangeIncrement;
	}

	public float CalculateNextLevelAccuracy(int mode)
	{
		return weapon.accuracy + (GetLevel((BuyModes)mode) + 1) * weapon.accuracyIncrement;
	}

	private int GetLevel(BuyModes mode)
	{
		return PlayerPrefs.GetInt("WeaponLevel" + key + mode, 0);
	}
}
