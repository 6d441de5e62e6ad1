/*
 * Shop row for a grenade: fills the image, name and price, and shows either the cash or the medal
 * icon according to the currency.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrenadeScrollItem : MonoBehaviour
{

    public Image gunImage;
    public Text gunName;
    public Text gunPrice;
    public GameObject medalImage;
    public GameObject cashImage;
    public WeaponProperties.Grenade grenade;

    public void AssignItemProperties(Sprite gImage, string gName, string gPrice, string currency)
    {
        gunImage.sprite = gImage;
        gunName.text = gName;
        gunPrice.text = gPrice;
        // A currency of "soft", in any letter case, shows the cash icon; any other value shows the
        // medal icon.
        if (currency.ToLower() == "soft")
        {
            medalImage.SetActive(false);
            cashImage.SetActive(true);
        }
        else
        {
            medalImage.SetActive(true);
            cashImage.SetActive(false);
        }

    }

    /// <summary>
    /// Divides the saved grenade level, which defaults to 1, by the number of upgrade steps that
    /// WeaponProperties reports.
    /// </summary>
    public float CalculateNextLevelDamage()
    {
        return (PlayerPrefs.GetInt("GrenadeLevel", 1) / WeaponProperties.GetInstance.GrenadeMaxUpdates());


    }
}
