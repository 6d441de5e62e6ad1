using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The detail panel of a gun in the legacy gun shop: name, picture, cost and stat bars, and
/// whether the gun is owned and in which slot it is equipped.
/// </summary>
public class GunDescription : MonoBehaviour
{
	public Text gunName;
	public Image gunImage;
	public Text gunPrice;
	public Image accuracyBar;
	public Image damageBar;
	public Image rangeBar;
	public GameObject buyButton;
	public GameObject equipButtons;
	// 0 primary, 1 secondary
	public GameObject[] equippedMarks;

	public void PopulateDescription (string name, Sprite img, int price, float accuracy, float damage, float range)
	{
		gunName.text = name;
		gunImage.sprite = img;
		gunPrice.text = price.ToString ();
		// Stats are on a 0-100 scale.
		accuracyBar.fillAmount = accuracy / 100f;
		damageBar.fillAmount = damage / 100f;
		rangeBar.fillAmount = range / 100f;
	}

	public void OnGunPurchase (bool purchased)
	{
		buyButton.SetActive (!purchased);
		equipButtons.SetActive (purchased);
	}

	public void OnGunEquip (int equip)
	{
		for (int i = 0; i < equippedMarks.Length; i++) {
			equippedMarks [i].SetActive (i == equip);
		}
	}
}
