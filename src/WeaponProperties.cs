/*
 * Loads the shop plist once, on the first GetInstance access, into a weapon table and two level
 * lists, and builds typed records from them on request. The plist holds every value as a string:
 * each getter casts it and parses ints with int.Parse and reals with invariant-culture float
 * parsing. Each getter call returns a new record. The getters rely on ReadDataFromPlist having
 * filled the three fields, which GetInstance ensures before handing out the instance.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// Lazy singleton over Resources/Plists/WeaponProperties: the shop's weapons keyed by their
/// GameState.AllGuns name, and the grenade and armor levels (entry i is level i + 1).
/// "soft" currency is cash, any other is medals.
/// </summary>
public class WeaponProperties
{
	public Hashtable weaponsConfiguration;
	public ArrayList grenadeLevels;
	public ArrayList armorLevels;

	private static WeaponProperties instance = null;

	private WeaponProperties()
	{
	}

	public static WeaponProperties GetInstance {
		get {
			if (instance == null) {
				instance = new WeaponProperties();
				// Parsing sits inside the null check, so the plist is read at most once per run
				// and later calls reuse the loaded tables.
				instance.ReadDataFromPlist();
			}
			return instance;
		}
	}

	public void ReadDataFromPlist()
	{
		Hashtable ht = new Hashtable();
		TextAsset textPlist = (TextAsset)Resources.Load("Plists/WeaponProperties");

		// If parsing reports failure, the three fields keep their previous values, which on first
		// load is null.
		if (PlistManager.ParsePListFile(textPlist.text, ref ht)) {
			weaponsConfiguration = ht["Weapons"] as Hashtable;
			grenadeLevels = ht["GrenadeLevels"] as ArrayList;
			armorLevels = ht["ArmorLevels"] as ArrayList;
		}
	}

	public class Weapons
	{
		public int usedGameIndex;
		public string gunName;
		public string category;
		public int price;
		public string currency;
		public int upgradeCost;
		public string upgradeCurrency;
		public int maxUpgrades;
		public int order;
		// Base stats, and what each upgrade level of that stat adds.
		public float damage, range, accuracy;
		public float damageIncrement, rangeIncrement, accuracyIncrement;
		public Sprite gunImage, gunGlow;
	}

	public class Grenade
	{
		public int price;
		public string currency;
		public int upgradeCost;
		public string upgradeCurrency;
	}

	public class Armor
	{
		public int price;
		public string currency;
		public int upgradeCost;
		public string upgradeCurrency;
	}

	public Weapons GetWeaponProperties(string key)
	{
		// The key is a weapon's GameState.AllGuns name; each value is a nested table of string
		// fields.
		Hashtable ht = (Hashtable)weaponsConfiguration[key];
		Weapons weapon = new Weapons();
		// A value stored as anything other than a string makes the cast throw rather than parse.
		weapon.usedGameIndex = int.Parse((string)ht["usedGameIndex"]);
		weapon.gunName = (string)ht["gunName"];
		weapon.category = (string)ht["category"];
		weapon.price = int.Parse((string)ht["price"]);
		weapon.currency = (string)ht["currency"];
		weapon.upgradeCost = int.Parse((string)ht["upgradeCost"]);
		weapon.upgradeCurrency = (string)ht["upgradeCurrency"];
		weapon.maxUpgrades = int.Parse((string)ht["maxUpgrades"]);
		weapon.order = int.Parse((string)ht["order"]);
		weapon.damage = ParseFloat(ht["damage"]);
		weapon.range = ParseFloat(ht["range"]);
		weapon.accuracy = ParseFloat(ht["accuracy"]);
		weapon.damageIncrement = ParseFloat(ht["damageIncrement"]);
		weapon.rangeIncrement = ParseFloat(ht["rangeIncrement"]);
		weapon.accuracyIncrement = ParseFloat(ht["accuracyIncrement"]);
		return weapon;
	}

	public Grenade GetGrenadeProperties(int level)
	{
		// Levels are 1-based: level 1 reads entry 0, and level GrenadeMaxUpdates() reads the last
		// entry.
		Hashtable ht = (Hashtable)grenadeLevels[level - 1];
		Grenade grenade = new Grenade();
		grenade.price = int.Parse((string)ht["price"]);
		grenade.currency = (string)ht["currency"];
		grenade.upgradeCost = int.Parse((string)ht["upgradeCost"]);
		grenade.upgradeCurrency = (string)ht["upgradeCurrency"];
		return grenade;
	}

	public Armor GetArmorProperties(int level)
	{
		// Armor levels use the same 1-based mapping, so level 3 reads entry 2.
		Hashtable ht = (Hashtable)armorLevels[level - 1];
		Armor armor = new Armor();
		armor.price = int.Parse((string)ht["price"]);
		armor.currency = (string)ht["currency"];
		armor.upgradeCost = int.Parse((string)ht["upgradeCost"]);
		armor.upgradeCurrency = (string)ht["upgradeCurrency"];
		return armor;
	}

	/// <summary>
	/// The highest grenade level; levels run from 1 to this.
	/// </summary>
	public int GrenadeMaxUpdates()
	{
		return grenadeLevels.Count;
	}

	/// <summary>
	/// The highest armor level; armor levels run from 1 to this.
	/// </summary>
	public int ArmorMaxUpdates()
	{
		return armorLevels.Count;
	}

	// The plist's reals come back in invariant form.
	private float ParseFloat(object value)
	{
		// For example, "1.5" parses as 1.5 even on a device whose culture uses a comma as the
		// decimal separator.
		return float.Parse((string)value, CultureInfo.InvariantCulture);
	}
}
