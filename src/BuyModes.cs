/// <summary>
/// What a shop purchase buys: the weapon itself (k_Standard), one of its stats, a grenade or armor.
/// ShopManagerNew casts its button ints 1-5 to these, and the names are part of the saved
/// "WeaponLevel" + key + mode keys.
/// </summary>
public enum BuyModes
{
	k_Standard = 0,
	k_Range,
	k_Damage,
	k_Accuracy,
	k_Grenade,
	k_Armor
}
