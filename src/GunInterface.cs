/*
 * Shop card for a weapon or armor. It shows the preview image and price, and passes the display
 * name, stats, purchase state and equip state to the GunDescription component.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunInterface : MonoBehaviour {

	public GameObject purchased;
	public GameObject notPurchased;
    public Image GunPreview;
	/// <summary>
	/// Values are explicit and not in declaration order: Grenade is 11 and Armor is 12.
	/// </summary>
	public enum GunType
    {
		Grenade = 11,
		M1911 = 0,
		MP_5 = 1,
		AK47 = 2,
		Shotgun = 3,
		M4 = 4,
		Sniper_1 = 5,
		Uzi = 6, 
		Sniper_2 = 7,
		SWAT = 8,
		FNP90 = 9,
		DSR50Sniper = 10,
		Armor = 12
	}
    public Sprite gunImage;
	public Text GunPriceText;
	public GunType thisGun;

	public GunDescription DescComponent;

	// Use this for initialization
	void Start ()
    {
		// Taken from the same GameObject in Start, so any value set in the inspector is
		// overwritten here.
		DescComponent = GetComponent<GunDescription> ();
	}
	
	/// <summary>
	/// The price label reads like "Cost 500". Each GunType maps to its display name, and Sniper_1
	/// and Sniper_2 both show "Sniper Rifle".
	/// </summary>
	public void populateGunDesctription (int price, float accuracy, float damage, float range)
    {
        GunPreview.sprite = gunImage;
		GunPriceText.text = "Cost "+price;

		switch (thisGun) {
		case GunType.Grenade:
			print ("yes");
            DescComponent.PopulateDescription("Grenade", gunImage, price, accuracy, damage,range);
			break;
		case GunType.M1911:
            DescComponent.PopulateDescription("M1911", gunImage, price, accuracy, damage,range);
            break;
		case GunType.MP_5:
            DescComponent.PopulateDescription("MP-5", gunImage, price, accuracy, damage,range);
            break;
		case GunType.AK47:
            DescComponent.PopulateDescription("AK-47", gunImage, price, accuracy, damage,range);
            break;
		case GunType.Shotgun:
            DescComponent.PopulateDescription("Shotgun", gunImage, price, accuracy, damage,range);
            break;
		case GunType.M4:
            DescComponent.PopulateDescription("M4", gunImage, price, accuracy, damage,range);
            break;
		case GunType.Sniper_1:
            DescComponent.PopulateDescription("Sniper Rifle",gunImage,price,accuracy,damage,range);
            break;
		case GunType.Uzi:
            DescComponent.PopulateDescription("Uzi CO2",gunImage,price,accuracy,damage,range);
            break;
		case GunType.Sniper_2:
            DescComponent.PopulateDescription("Sniper Rifle",gunImage,price,accuracy,damage,range);
            break;
		case GunType.SWAT:
            DescComponent.PopulateDescription("SWAT",gunImage,price,accuracy,damage,range);
            break;
		case GunType.FNP90:
            DescComponent.PopulateDescription("FNP-90",gunImage,price,accuracy,damage,range);
            break;
		case GunType.DSR50Sniper:
			DescComponent.PopulateDescription("DSR 50 Sniper", gunImage, price, accuracy, damage, range);
			break;
		case GunType.Armor:
			DescComponent.PopulateDescription ("Armor", gunImage, price, accuracy, damage, range);
			break;
        }

	}

	/// <summary>
	/// The purchased and notPurchased objects are always set to opposite states.
	/// </summary>
	public void onGunPurchase(bool _purchased) {
		DescComponent.OnGunPurchase (_purchased);
		purchased.SetActive (_purchased);
		notPurchased.SetActive (!_purchased);
	}

	public void onGunEquip(int _equip) {
		DescComponent.OnGunEquip (_equip);
	}
}
