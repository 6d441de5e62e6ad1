/*
 * Runs the shop screen. It loads weapon data from WeaponProperties and builds a horizontal
 * scroller of weapon items, followed by one grenade item and one armor item, then shows the stats,
 * prices and level markers of whatever is previewed. Buying is a two-step flow:
 * ConfirmPurchasePopup calls a Purchasing or Upgrading helper that caches the cost, funds and
 * currency type in fields, and Purchase later spends from those fields and writes ownership or
 * levels to PlayerPrefs. The equipped guns live in GameState. A first-run tutorial in
 * tutorialState limits what can be previewed, bought or equipped until it reaches shop_closed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopManagerNew : MonoBehaviour
{
    /// <summary>
    /// Fraction added to contentRect.anchorMax.x for each item populateScrollView creates.
    /// ScrollToIndex uses the item's own RectTransform width instead of this field.
    /// </summary>
    public float itemWidth = 0.1f;

    private static float maxRangeBase = 50; // range above this value is scaled down by GetAdjustedRange(float)
    private static float maxDamageBase = 100; // damage above this value is scaled down by GetAdjustedDamage(float)

    /// <summary>
    /// Chooses which branch Purchase and ConfirmPurchasePopup take, and which preview Purchase
    /// redraws afterwards.
    /// </summary>
    public enum PreviewType { weapon, grenade, armor, none };
    /// <summary>
    /// Declared order matters. The values run from shop_opened = 0 to not_started = 6, and they are
    /// used as array indexes and as analytics step numbers. UpdateTutorialStateTo compares states
    /// with &lt;=.
    /// </summary>
    public enum TutorialState { shop_opened, primary_selected, primary_confirmed, secondary_selected, secondary_confirmed, shop_closed, not_started };

    /// <summary>
    /// Stored by ConfirmPurchasePopup. Purchase reads its member name to build the PlayerPrefs
    /// level key of the stat being upgraded.
    /// </summary>
    public BuyModes currentBuyMode;
    public GameObject shopPanelObj;
    public GameObject ScrollContent;
    public GameObject ScrollItem;
    public GameObject GScrollItem;
    public RectTransform contentRect;
    public List<WeaponProperties.Weapons> weapons = new List<WeaponProperties.Weapons>();
    /// <summary>
    /// Holds only weapon items, in the same order as weapons, so scrollItems.Count equals the
    /// weapon count. The grenade and armor items are kept in separate fields.
    /// </summary>
    public List<WeaponScrollItem> scrollItems = new List<WeaponScrollItem>();
    public Sprite grenadeImage, armorImage;
    public Sprite grenadeGlow, armorGlow;
    public Image gunImage, gunGlow;
    public Text gunName;
    public Text gunCategory;
    public Image rangeSlider;
    public Image damageSlider;
    public Image grenadeDamageSlider;
    public Image armourDamageSlider;
    public Image accuracySlider;

    public Image rangeSliderPop;
    public Image damageSliderPop;
    public Image accuracySliderPop;

    public Image rangeSliderPopUpgrade;
    public Image damageSliderPopUpgrade;
    public Image accuracySliderPopUpgrade;
    public Text rangeNumUpgrade;
    public Text damageNumUpgrade;
    public Text accuracyNumUpgrade;
    
    public GameObject statsPanel;
    public GameObject upgradeText;
    public GameObject buyText;

    public GameObject buyButton;
    public GameObject priceStrip;
    public Text gunPrice;

    public Text gunRangeUpgradePrice;
    public Text gunDamageUpgradePrice;
    public Text gunAccuracyUpgradePrice;

    public GameObject medalImage;
    public GameObject cashImage;
    public GameObject lockImage;

    public GameObject medalImageRange;
    public GameObject cashImageRange;

    public GameObject medalImageDamage;
    public GameObject cashImageDamage;

    public GameObject medalImageAccuracy;
    public GameObject cashImageAccuracy;

    public Text rangeCurrectLevel;
    public Text rangeNextLevel;
    public Text damageCurrectLevel;
    public Text damageNextLevel;
    public Text accuracyCurrectLevel;
    public Text accuracyNextLevel;

    public GameObject RangeLabel;
    public GameObject RangeSlider;
    public GameObject RangeNumber;
    public GameObject DamageLabel;
    public GameObject DamageSlider;
    public GameObject DamageNumber;
    public GameObject AccuracyLabel;
    public GameObject AccuracySlider;
    public GameObject AccuracyNumber;
    public GameObject GrenadeLabelPopUp;
    public GameObject ArmourLabelPopUp;

    public GameObject gAUpgradeButton;
    public Text gAPrice;
    public GameObject gAmedalImage;
    public GameObject gAcashImage;

    public Text grenadeDamageUpgradePrice;
    public GameObject grenadeDamageUpgradeCurrency;
    public GameObject grenadeDamageUpgradeMedal;
    public Text grenadeCurrentLevel;
    public Text grenadeNextLevel;

    public GameObject aAUpgradeButton;
    public Text aAPrice;
    public GameObject aAmedalImage;
    public GameObject aAcashImage;

    public Text armourUpgradePrice;
    public GameObject armourUpgradeCurrency;
    public GameObject armourUpgradeMedal;
    public Text armourCurrentLevel;
    public Text armourNextLevel;
    
    /// <summary>
    /// Position in the scroller: 0 to scrollItems.Count - 1 for weapons, scrollItems.Count for the
    /// grenade and scrollItems.Count + 1 for armor. It stays -1 until ResetMenu runs. NextWeapon
    /// and PreviousWeapon step through these values.
    /// </summary>
    public int selectedWeaponIndex = -1;
    /// <summary>
    /// Level markers next to the preview. For weapons they follow the lowest stat level, and for
    /// grenade and armor they follow the saved level.
    /// </summary>
    public GameObject[] weaponLevelImages;
    public GrenadeScrollItem grenadeScrollItem;
    public GrenadeScrollItem armorScrollItem;
    public Color unselectedColor = Color.gray;
    public Text primaryText;
    public Text secondaryText;
    public Sprite selectedImage;
    public Sprite unselectedImage;

    public Text medalLabel;
    public Text cashLabel;
    public Text grenadeLabel;
    public Text armorLabel;

    public GameObject confirmPurchase;
    public GameObject confirmUpgrade;
    public GameObject notEnoughMedals;

    // Buttons that enable 'Get Medals' buttons
    public GameObject[] medalButtonsInPopup;
    /// <summary>
    /// Shown or hidden against medalButtonsInPopup by CheckAndSetAdButtonState, depending on which
    /// currency the last purchase check needed.
    /// </summary>
    public GameObject[] cashButtonsInPopup;
    /// <summary>
    /// Tinted full white when a rewarded ad can be shown and half grey otherwise.
    /// </summary>
    public Image[] adButtonImages;
    
    public WeaponProperties.Weapons selectedWeapon;
    public WeaponScrollItem selectedWeaponItem;
    public GrenadeScrollItem selectedGrenadeItem;
    public WeaponProperties.Grenade selectedGrenade;
    public GrenadeScrollItem selectedArmorItem;
    public WeaponProperties.Armor selectedArmor;

    /// <summary>
    /// Copied from GameState in Start. The equip methods read and write GameState directly, not
    /// these fields.
    /// </summary>
    public GameState.AllGuns primaryWeapon;
    public GameState.AllGuns secondaryWeapon;

    public Button rangeUpgradeButton;
    public Button damageUpgradeButton;
    public Button accuracyUpgradeButton;
    public Button grenadeUpgradeButton;
    public Button armourUpgradeButton;
    public Text cash;
    public Text medals;
    public Button storeButton;

    /// <summary>
    /// Slider denominators of 65 and 120 leave room above the bases for compressed values. A damage
    /// of 150 becomes 105 in GetAdjustedDamage and fills 105 / 120 = 0.875 of the bar.
    /// </summary>
    private float maxRange = maxRangeBase + 15;
    private float maxDamage = maxDamageBase + 20;

    public PreviewType previewType;

    public GameObject[] firstPreviewObjects;
    public GameObject[] firstPreviewObjectsToShow;

    // ==== TUTORIAL VARIABLES ====
    public TutorialState tutorialState = TutorialState.shop_closed;
    /// <summary>
    /// Indexed by (int)TutorialState, so each array needs a slot for every state passed to
    /// UpdateTutorialStateTo. Null slots are skipped. populateScrollView fills slots 0 and 2 with
    /// the animators on the first two items' gun images.
    /// </summary>
    public Animator[] tutorialStateAnimators;
    public Animator[] tutorialStateArrows;
    // ============================

    private string currencyType = "soft";

    /// <summary>
    /// Anchor vectors captured after populateScrollView has widened the content. They also serve as
    /// the offset baseline that ScrollToIndex shifts from.
    /// </summary>
    private Vector2 initialAnchorsMin;
    private Vector2 initialAnchorsMax;

    public GameObject upgradeParticles;

    /// <summary>
    /// Filled by the Purchasing and Upgrading helpers during ConfirmPurchasePopup and consumed by
    /// Purchase, so the popup and the final purchase compare the same numbers. The currencyType
    /// field beside them is "soft" for cash, and any other value means medals.
    /// </summary>
    private int currencyRequired;
    private int currencyAvailable;
    /// <summary>
    /// Set by both ConfirmGrenadeUpgrade and ConfirmArmourUpgrade. It means "upgrade, not buy" for
    /// grenade and armor alike. Vanish methods, vanishNotEnough and the end of Purchase clear it.
    /// </summary>
    private bool upgradingGrenade;

    void Awake()
    {
    }

    void Start()
    {
        primaryWeapon = GameState.GetInstance.primaryWeapon;
        secondaryWeapon = GameState.GetInstance.secondaryWeapon;

        weapons = new List<WeaponProperties.Weapons>();

        // Only the first 14 entries in the configuration's enumeration order are considered, and
        // an entry whose usedGameIndex is 22 is skipped.
        int ite = 0;

        foreach (System.Collections.DictionaryEntry data in WeaponProperties.GetInstance.weaponsConfiguration)
        {
            if (ite < 14)
            {
                WeaponProperties.Weapons tempWeapon = WeaponProperties.GetInstance.GetWeaponProperties((string)data.Key);

                if (tempWeapon.usedGameIndex != 22)
                {
                    // Sprites are loaded by game index, from "Guns/<index>" and
                    // "Guns/Glow/<index>_glow" under a Resources folder.
                    tempWeapon.gunImage = Resources.Load<Sprite>("Guns/" + tempWeapon.usedGameIndex);
                    tempWeapon.gunGlow = Resources.Load<Sprite>("Guns/Glow/" + tempWeapon.usedGameIndex + "_glow");

                    weapons.Add(tempWeapon);
                }
            }

            ite++;
        }

        // Sorting must come before populateScrollView, because each scroll item's index is its
        // position in weapons.
        SortWeaponsArray();
        
        // ResetMenu reads scrollItems[0] and the first two children of ScrollContent, so the items
        // must exist first. At least two weapons are needed.
        populateScrollView(weapons.Count);
        ResetMenu();
        StopUpgradeAnimation();
    }

    void Update()
    {
        // Rewritten every frame, so totals changed by Purchase, by a rewarded ad or by other code
        // show without an explicit refresh.
        medalLabel.text = GameStatisticsManager.Instance.totalMedals.ToString();
        cashLabel.text = GameStatisticsManager.Instance.totalCash.ToString();
        grenadeLabel.text = PlayerPrefs.GetInt("Grenades").ToString();
        armorLabel.text = PlayerPrefs.GetInt("HasArmor").ToString();
        medals.text = GameStatisticsManager.Instance.totalMedals.ToString();
        cash.text = GameStatisticsManager.Instance.totalCash.ToString();
    }

    public void ShowShopMenu()
    {
        shopPanelObj.SetActive(true);
        // A ShopTutorial value of 0 starts the tutorial. UpdateTutorialStateTo stores 1 when the
        // tutorial reaches shop_closed, so later openings skip it.
        if (PlayerPrefs.GetInt("ShopTutorial") == 0) { UpdateTutorialStateTo(TutorialState.shop_opened); }
        // Runs after the tutorial state change, so ResetMenu sees shop_opened and hides the first
        // preview objects.
        ResetMenu();
        RefreshScroller();
        PreviewScrollItem(scrollItems[0]);
    }

    public void HideShopMenu()
    {
        // Finishing the tutorial here moves it to shop_closed. The panel only closes in that
        // state, so it stays open during earlier tutorial steps.
        if (tutorialState == TutorialState.secondary_confirmed) { UpdateTutorialStateTo(TutorialState.shop_closed); }
        if (tutorialState == TutorialState.shop_closed) { shopPanelObj.SetActive(false); GUIManager.Instance.mainGui.SetActive(true); }
    }
    
    public void ResetMenu()
    {
        // Initial preview object is displayed sometimes in tutorial. We are using EnableFirstPreviewObjects and Disable functions for them.
        if (tutorialState == TutorialState.shop_opened)
            DisableFirstPreviewObjects();
        else
            EnableFirstPreviewObjects();

        // These children are the first two items that populateScrollView parented, provided
        // ScrollContent holds no other children before them.
        WeaponScrollItem firstItem = ScrollContent.transform.GetChild(0).GetComponent<WeaponScrollItem>();
        WeaponScrollItem secondItem = ScrollContent.transform.GetChild(1).GetComponent<WeaponScrollItem>();

        selectedWeaponItem = scrollItems[0];
        selectedWeaponIndex = 0;
        PreviewUpdated();

        // A one-time setup that buys and equips the first two weapons. FirstLoadTest keeps it from
        // running again.
        if (PlayerPrefs.GetInt("DefaultWeaponsEnabled", 0) == 1)
        {
            if (PlayerPrefs.GetInt("FirstLoadTest", 0) == 0)
            {
                // Purchase reuses currencyRequired and currencyAvailable from the last helper
                // call. On a fresh component both are zero, so the check passes and nothing is
                // deducted.
                Purchase(); SelectPrimary(); // Sets initials for the first scroll item
                PreviewScrollItem(secondItem); Purchase(); SelectSecondary(); // Sets initials for the second scroll item

                PlayerPrefs.SetInt("FirstLoadTest", 1);
            }
        }
    }

    public void PreviewSelected()
    {
        // Must be called from a scroll item's button click. The item is read from the
        // EventSystem's current selection, and populateScrollView wires this method as that
        // button's onClick listener.
        WeaponScrollItem selectedItem = EventSystem.current.currentSelectedGameObject.GetComponent<WeaponScrollItem>();
        
        // During the tutorial only the expected item can be previewed: index 0 at shop_opened and
        // index 1 at primary_confirmed. Other tutorial states ignore clicks.
        if (tutorialState == TutorialState.shop_opened)
        {
            if (selectedItem.index == 0) // Select & preview first weapon only
            {
                PreviewScrollItem(selectedItem);
                UpdateTutorialStateTo(TutorialState.primary_selected);
                // Brings back the first preview objects that ResetMenu hid when the tutorial
                // opened the shop.
                EnableFirstPreviewObjects();
            }
        }
        else if (tutorialState == TutorialState.primary_confirmed)
        {
            if (selectedItem.index == 1) // Select & preview second weapon only
            {
                PreviewScrollItem(selectedItem);
                UpdateTutorialStateTo(TutorialState.secondary_selected);
            }
        }
        else if (tutorialState == TutorialState.shop_closed) // In secondary_selected state, you can not change (preview) weapon selection.
        {
            PreviewScrollItem(selectedItem);
        }
    }

    /// <summary>
    /// Previews the selected weapon in the scroll
    /// </summary>
    public void PreviewUpdated()
    {
        PreviewScrollItem(selectedWeaponItem);
    }

    /// <summary>
    /// Previews a weapon
    /// </summary>
    /// <param name="item">Weapon to preview</param>
    public void PreviewScrollItem(WeaponScrollItem item)
    {
        previewType = PreviewType.weapon;

        gAUpgradeButton.SetActive(false);

        // item.index is the item's position in weapons, assigned by populateScrollView.
        int index = item.index;

        gunImage.sprite = weapons[index].gunImage;

        gunGlow.sprite = weapons[index].gunGlow;

        gunName.text = weapons[index].gunName;

        gunPrice.text = weapons[index].price.ToString();

        gunCategory.text = weapons[index].category.ToString();

        gAPrice.text = weapons[index].upgradeCost.ToString();

        bool isPurchased = false;

        // Ownership is a PlayerPrefs flag under "WeaponPurchased" plus the item key. SelectPrimary
        // and RefreshScroller build the same key from the AllGuns name of usedGameIndex, so the
        // lookups agree only when key equals that name.
        if (PlayerPrefs.GetInt("WeaponPurchased" + item.key, 0) == 1)
        {
            isPurchased = true;

            // For an owned weapon the main price label shows the upgrade cost instead. All three
            // stat upgrade prices share weapons[index].upgradeCost.
            gunPrice.text = weapons[index].upgradeCost.ToString();

            gunRangeUpgradePrice.text = weapons[index].upgradeCost.ToString();
            gunAccuracyUpgradePrice.text = weapons[index].upgradeCost.ToString();
            gunDamageUpgradePrice.text = weapons[index].upgradeCost.ToString();
        }

        lockImage.SetActive(!isPurchased);

        // Each key joins the item key with the BuyModes member name, which is the same string
        // Purchase builds from currentBuyMode.ToString(). A level of 0 means no upgrade yet and
        // shows a blank current level.
        int rangeLevelCheck = PlayerPrefs.GetInt("WeaponLevel" + item.key + BuyModes.k_Range, 0);
        int damageLevelCheck = PlayerPrefs.GetInt("WeaponLevel" + item.key + BuyModes.k_Damage, 0);
        int accuracyLevelCheck = PlayerPrefs.GetInt("WeaponLevel" + item.key + BuyModes.k_Accuracy, 0);

        if (rangeLevelCheck == 0)
            rangeCurrectLevel.text = " ";
        else
            rangeCurrectLevel.text = "LEVEL " + rangeLevelCheck.ToString();


        if (damageLevelCheck == 0)
            damageCurrectLevel.text = " ";
        else
            damageCurrectLevel.text = "LEVEL " + damageLevelCheck.ToString();

        if (accuracyLevelCheck == 0)
            accuracyCurrectLevel.text = " ";
        else
            accuracyCurrectLevel.text = "LEVEL " + accuracyLevelCheck.ToString();


        // The next-level labels always show one above the saved level. For example, a saved level
        // of 0 gives "LEVEL 1".
        rangeNextLevel.text = "LEVEL " + (1 + rangeLevelCheck).ToString();
        damageNextLevel.text = "LEVEL " + (1 + damageLevelCheck).ToString();
        accuracyNextLevel.text = "LEVEL " + (1 + accuracyLevelCheck).ToString();

        if (!isPurchased)
        {
            for (int i = 0; i < weaponLevelImages.Length; i++)
            {
                weaponLevelImages[i].SetActive(false);
            }
        }

        // Marker i is lit only when i is no higher than all three stat levels. For levels 2, 1 and
        // 3, markers 0 and 1 are lit.
        for (int i = 0; i < weaponLevelImages.Length; i++)
        {
            if (isPurchased && (i <= rangeLevelCheck) && (i <= damageLevelCheck) && (i <= accuracyLevelCheck))
                weaponLevelImages[i].SetActive(true);
            else
                weaponLevelImages[i].SetActive(false);
        }

        // An unowned weapon hides the primary and secondary buttons, shows the buy controls and
        // disables stat upgrades.
        if (!isPurchased)
        {
            primaryText.transform.parent.gameObject.SetActive(false);
            secondaryText.transform.parent.gameObject.SetActive(false);

            buyButton.SetActive(true);
            priceStrip.SetActive(true);
            upgradeText.SetActive(false);
            buyText.SetActive(true);

            rangeUpgradeButton.interactable = false;
            damageUpgradeButton.interactable = false;
            accuracyUpgradeButton.interactable = false;
        }
        else if (isPurchased)
        {
            primaryText.transform.parent.gameObject.SetActive(true);
            secondaryText.transform.parent.gameObject.SetActive(true);

            // An upgrade is offered only while a stat level is below maxUpgrades, so the upgrade
            // popup never opens for a stat at its last level.
            rangeUpgradeButton.interactable = rangeLevelCheck < weapons[index].maxUpgrades;
            damageUpgradeButton.interactable = damageLevelCheck < weapons[index].maxUpgrades;
            accuracyUpgradeButton.interactable = accuracyLevelCheck < weapons[index].maxUpgrades;

            buyButton.SetActive(false);
            priceStrip.SetActive(false);
            upgradeText.SetActive(true);
            buyText.SetActive(false);
        }
        else
        {
            primaryText.transform.parent.gameObject.SetActive(true);
            secondaryText.transform.parent.gameObject.SetActive(true);

            buyButton.SetActive(false);
            buyText.SetActive(false);

            priceStrip.SetActive(false);
            upgradeText.SetActive(false);
        }


        // "soft" shows cash icons on the price and on the three upgrade prices. Any other currency
        // shows medal icons.
        if (weapons[index].currency == "soft")
        {
            cashImage.SetActive(true);
            medalImage.SetActive(false);

            cashImageAccuracy.SetActive(true);
            cashImageDamage.SetActive(true);
            cashImageRange.SetActive(true);

            medalImageAccuracy.SetActive(false);
            medalImageDamage.SetActive(false);
            medalImageRange.SetActive(false);
        }
        else
        {
            cashImage.SetActive(false);
            medalImage.SetActive(true);

            cashImageAccuracy.SetActive(false);
            cashImageDamage.SetActive(false);
            cashImageRange.SetActive(false);

            medalImageAccuracy.SetActive(true);
            medalImageDamage.SetActive(true);
            medalImageRange.SetActive(true);
        }

        // selectedWeaponIndex is looked up in scrollItems instead of taken from item.index. The
        // two match because populateScrollView adds items in weapons order.
        selectedWeapon = weapons[index];
        selectedWeaponItem = item;
        selectedWeaponIndex = scrollItems.IndexOf(item);

        // Called before the sliders below read item.damage, item.range and item.accuracy.
        item.CalculateStats();

        // Damage and range are compressed before division. A range of 70 becomes 50 + 20 / 10 =
        // 52, and 52 / 65 fills 0.8 of the bar.
        damageSlider.fillAmount = (GetAdjustedDamage(item.damage)) / maxDamage;

        rangeSlider.fillAmount = (GetAdjustedRange(item.range)) / maxRange;

        // Accuracy is treated as a value out of 100.
        accuracySlider.fillAmount = item.accuracy / 100;

        // Highlights whichever of the primary and secondary buttons matches GameState's equipped
        // guns. If neither matches, both are dimmed.
        if (item.weapon.usedGameIndex == (int)GameState.GetInstance.primaryWeapon)
        {
            primaryText.color = Color.white;
            primaryText.transform.parent.GetComponent<Image>().sprite = selectedImage;

            secondaryText.color = unselectedColor;
            secondaryText.transform.parent.GetComponent<Image>().sprite = unselectedImage;
        }
        else if (item.weapon.usedGameIndex == (int)GameState.GetInstance.secondaryWeapon)
        {
            primaryText.color = unselectedColor;
            primaryText.transform.parent.GetComponent<Image>().sprite = unselectedImage;

            secondaryText.color = Color.white;
            secondaryText.transform.parent.GetComponent<Image>().sprite = selectedImage;
        }
        else
        {
            primaryText.color = unselectedColor;
            primaryText.transform.parent.GetComponent<Image>().sprite = unselectedImage;

            secondaryText.color = unselectedColor;
            secondaryText.transform.parent.GetComponent<Image>().sprite = unselectedImage;
        }

        statsPanel.SetActive(true);

        // The grenade and armor upgrade buttons belong only to their own previews.
        aAUpgradeButton.SetActive(false);
        gAUpgradeButton.SetActive(false);
    }

    /// <summary>
    /// Previews the grenade
    /// </summary>
    public void PreviewSelectedGrenade()
    {
        previewType = PreviewType.grenade;

        // The grenade sits just past the last weapon index. NextWeapon and PreviousWeapon rely on
        // this value.
        selectedWeaponIndex = scrollItems.Count;

        gunImage.sprite = grenadeImage;

        gunGlow.sprite = grenadeGlow;

        gunName.text = "Grenade";

        gunPrice.text = selectedGrenade.price.ToString();

        gAPrice.text = selectedGrenade.upgradeCost.ToString();

        gunCategory.text = "Grenade";

        // A missing level defaults to 1, so a new player starts at level 1.
        int level = PlayerPrefs.GetInt("GrenadeLevel", 1);

        // Refreshes selectedGrenade from the saved level. PurchasingGrenade and UpgradingGrenade
        // later read its price, upgrade cost and currencies.
        selectedGrenade = WeaponProperties.GetInstance.GetGrenadeProperties(level);

        grenadeCurrentLevel.text = "LEVEL " + level.ToString();
        grenadeNextLevel.text = "LEVEL " + (level + 1).ToString();

        // The float cast keeps the division fractional. Level 2 with a maximum of 4 fills 0.5.
        grenadeDamageSlider.fillAmount = ((float)(PlayerPrefs.GetInt("GrenadeLevel", 1)) / WeaponProperties.GetInstance.GrenadeMaxUpdates());
        Debug.LogError((float)PlayerPrefs.GetInt("GrenadeLevel", 1) / WeaponProperties.GetInstance.GrenadeMaxUpdates());

        // Unlike weapons, markers follow the level directly. Level 3 lights markers 0 to 2.
        for (int i = 0; i < weaponLevelImages.Length; i++)
        {
            if (i < level)
            {
                weaponLevelImages[i].SetActive(true);
            }
            else
            {
                weaponLevelImages[i].SetActive(false);
            }
        }

        primaryText.transform.parent.gameObject.SetActive(false);
        secondaryText.transform.parent.gameObject.SetActive(false);

        buyText.transform.parent.gameObject.SetActive(true);

        upgradeText.SetActive(false);
        buyText.SetActive(true);

        // Upgrades stay available until the saved level reaches GrenadeMaxUpdates.
        if (level < WeaponProperties.GetInstance.GrenadeMaxUpdates())
            grenadeUpgradeButton.interactable = true;
        else
            grenadeUpgradeButton.interactable = false;

        // Two separate choices are made here: the buy price icon follows currency, and the upgrade
        // price icon follows upgradeCurrency.
        if (selectedGrenade.currency == "soft")
        {
            cashImage.SetActive(true);
            medalImage.SetActive(false);
        }
        else
        {
            cashImage.SetActive(false);
            medalImage.SetActive(true);
        }

        if (selectedGrenade.upgradeCurrency == "soft")
        {
            gAcashImage.SetActive(true);
            gAmedalImage.SetActive(false);
        }
        else
        {
            gAcashImage.SetActive(false);
            gAmedalImage.SetActive(true);
        }

        // The weapon stats panel is hidden, and only the grenade upgrade button is shown.
        statsPanel.SetActive(false);

        aAUpgradeButton.SetActive(false);
        gAUpgradeButton.SetActive(true);

        priceStrip.SetActive(true);
    }

    public void PreviewSelectedArmor()
    {
        previewType = PreviewType.armor;

        // Armor is the last scroller position, one past the grenade.
        selectedWeaponIndex = scrollItems.Count + 1;

        gunImage.sprite = armorImage;

        gunGlow.sprite = armorGlow;

        gunName.text = "Armor";

        gunPrice.text = selectedArmor.price.ToString();

        aAPrice.text = selectedArmor.upgradeCost.ToString();

        gunCategory.text = "Armor";

        // This follows the same level logic as the grenade preview, using the ArmorLevel key and
        // ArmorMaxUpdates.
        int level = PlayerPrefs.GetInt("ArmorLevel", 1);

        Debug.Log("ARMORLEVEL:" + level);

        selectedArmor = WeaponProperties.GetInstance.GetArmorProperties(level);

        armourCurrentLevel.text = "LEVEL " + level.ToString();
        armourNextLevel.text = "LEVEL " + (level + 1).ToString();

        // For example, level 1 with a maximum of 4 fills 0.25.
        armourDamageSlider.fillAmount = ((float)(PlayerPrefs.GetInt("ArmorLevel", 1)) / WeaponProperties.GetInstance.ArmorMaxUpdates());

        for (int i = 0; i < weaponLevelImages.Length; i++)
        {
            if (i < level)
            {
                weaponLevelImages[i].SetActive(true);
            }
            else
            {
                weaponLevelImages[i].SetActive(false);
            }
        }

        primaryText.transform.parent.gameObject.SetActive(false);
        secondaryText.transform.parent.gameObject.SetActive(false);

        buyText.transform.parent.gameObject.SetActive(true);

        upgradeText.SetActive(false);
        buyText.SetActive(true);

        // Upgrades stay available until the saved level reaches ArmorMaxUpdates.
        if (level < WeaponProperties.GetInstance.ArmorMaxUpdates())
            armourUpgradeButton.interactable = true;
        else
            armourUpgradeButton.interactable = false;

        if (selectedArmor.currency == "soft")
        {
            cashImage.SetActive(true);
            medalImage.SetActive(false);
        }
        else
        {
            cashImage.SetActive(false);
            medalImage.SetActive(true);
        }

        if (selectedArmor.upgradeCurrency == "soft")
        {
            aAcashImage.SetActive(true);
            aAmedalImage.SetActive(false);
        }
        else
        {
            aAcashImage.SetActive(false);
            aAmedalImage.SetActive(true);
        }

        statsPanel.SetActive(false);
        gAUpgradeButton.SetActive(false);
        aAUpgradeButton.SetActive(true);

        priceStrip.SetActive(true);
    }

    public void NextWeapon()
    {
        // Arrow navigation is blocked until the tutorial has finished.
        if (tutorialState != TutorialState.shop_closed) { return; }

        bool somethingChanged = false;

        // With 10 weapons, indexes 0 to 8 move to the next weapon, 9 moves to the grenade (10), 10
        // moves to armor (11), and 11 does nothing.
        if (selectedWeaponIndex < scrollItems.Count - 1)
        {
            PreviewScrollItem(scrollItems[selectedWeaponIndex + 1]);
            somethingChanged = true;
        }
        else if (selectedWeaponIndex == scrollItems.Count - 1)
        {
            PreviewSelectedGrenade();
            somethingChanged = true;
        }
        else if (selectedWeaponIndex == scrollItems.Count)
        {
            PreviewSelectedArmor();
            somethingChanged = true;
        }

        // scroll to new selection
        // check if we are on scroll items
        if (somethingChanged && selectedWeaponIndex > 0 && selectedWeaponIndex < scrollItems.Count)
        {
            // Scrolls only when landing on weapons 1 to Count - 1. Index 0, the grenade and armor
            // leave the content where it is.
            ScrollToIndex(selectedWeaponIndex);
        }
    }

    public void PreviousWeapon()
    {
        if (tutorialState != TutorialState.shop_closed) { return; }

        bool somethingChanged = false;

        // From any weapon above 0, or from the grenade at Count, this moves to the previous
        // weapon. From armor it moves back to the grenade. At 0 it does nothing.
        if (selectedWeaponIndex > 0 && selectedWeaponIndex < scrollItems.Count + 1)
        {
            PreviewScrollItem(scrollItems[selectedWeaponIndex - 1]);
            somethingChanged = true;
        }
        else if (selectedWeaponIndex == scrollItems.Count + 1)
        {
            PreviewSelectedGrenade();
            somethingChanged = true;
        }

        // scroll to new selection
        // check if we are on scroll items
        if (somethingChanged && selectedWeaponIndex > 0 && selectedWeaponIndex < scrollItems.Count)
        {
            ScrollToIndex(selectedWeaponIndex);
        }
    }

    public void ScrollToIndex(int index)
    {
        float itemWidth = scrollItems[index].gameObject.GetComponent<RectTransform>().sizeDelta.x;

        float contentSpacing = contentRect.GetComponent<HorizontalLayoutGroup>().spacing;

        HorizontalLayoutGroup scrollContentParent = contentRect.GetComponent<HorizontalLayoutGroup>();

        // With an item width of 200, spacing of 20 and index 3, the target is 200 * 2 + 20 * 1 =
        // 420, and the content shifts left by that amount. Index 1 gives -20, a small shift right.
        float targetLoc = (itemWidth) * (index - 1) + (contentSpacing) * (index - 2);

        // Both offsets move by the same amount from the stored baseline, so the content keeps its
        // size and only slides.
        Vector2 min = new Vector2((initialAnchorsMin.x - targetLoc), initialAnchorsMin.y);

        contentRect.offsetMin = min;

        Vector2 max = new Vector2((initialAnchorsMax.x - targetLoc), initialAnchorsMax.y);

        contentRect.offsetMax = max;
    }
    
    public void VanishConfirmPurchase()
    {
        // The popup closes only in the free state and in the two confirmed tutorial states. The
        // upgrade flag is cleared in every state, so a later plain buy is not treated as an
        // upgrade.
        if (tutorialState == TutorialState.shop_closed || tutorialState == TutorialState.primary_confirmed || tutorialState == TutorialState.secondary_confirmed)
        {
            GUIManager.Instance.GunBuy();
            confirmPurchase.SetActive(false);
        }

        upgradingGrenade = false;
    }

    public void VanishConfirmUpgrade()
    {
        if (tutorialState == TutorialState.shop_closed || tutorialState == TutorialState.primary_confirmed || tutorialState == TutorialState.secondary_confirmed)
        {
            GUIManager.Instance.GunUpgrade();
            confirmUpgrade.SetActive(false);
        }

        upgradingGrenade = false;
    }

    public void Purchase()
    {
        // Totals are reloaded from PlayerPrefs, so the deduction starts from the saved values. The
        // comparison below still uses the currencyAvailable value cached by the helper.
        GameStatisticsManager.Instance.totalCash = PlayerPrefs.GetInt("StatstotalCash");
        GameStatisticsManager.Instance.totalMedals = PlayerPrefs.GetInt("StatstotalMedals");

        // A Purchasing or Upgrading helper must have run for this item first, as
        // ConfirmPurchasePopup does. If the check fails, nothing is spent, but the scroller and
        // preview are still redrawn.
        if (currencyAvailable >= currencyRequired)
        {
            if (currencyType == "soft")
            {
                // For example, saved cash of 500 and a cost of 200 stores 300, saves it, and
                // reloads the total from the saved value.
                PlayerPrefs.SetInt("StatstotalCash", GameStatisticsManager.Instance.totalCash - currencyRequired);
                PlayerPrefs.Save();

                GameStatisticsManager.Instance.totalCash = PlayerPrefs.GetInt("StatstotalCash");
            }
            else
            {
                PlayerPrefs.SetInt("StatstotalMedals", GameStatisticsManager.Instance.totalMedals - currencyRequired);
                PlayerPrefs.Save();

                GameStatisticsManager.Instance.totalMedals = PlayerPrefs.GetInt("StatstotalMedals");
            }

            // The glow plays for every successful purchase or upgrade, whatever the item.
            StartUpgradeAnimation();

            if (previewType == PreviewType.grenade)
            {
                if (upgradingGrenade)
                {
                    // The level is rechecked against the maximum here, so a purchase cannot push
                    // GrenadeLevel past GrenadeMaxUpdates.
                    if (PlayerPrefs.GetInt("GrenadeLevel", 1) < WeaponProperties.GetInstance.GrenadeMaxUpdates())
                    {
                        int dataToSet = PlayerPrefs.GetInt("GrenadeLevel", 1) + 1;
                        PlayerPrefs.SetInt("GrenadeLevel", dataToSet);

                        AnalyticsManager.GetInstance.WeaponUpgrade("Grenade", dataToSet);
                    }
                }
                else
                {
                    // Buying adds one to the stored grenade count, which Update shows in
                    // grenadeLabel.
                    PlayerPrefs.SetInt("Grenades", PlayerPrefs.GetInt("Grenades") + 1);
                    AnalyticsManager.GetInstance.WeaponBuy("Grenade");
                }
            }
            else if (previewType == PreviewType.armor)
            {
                if (upgradingGrenade)
                {
                    // The armor level is rechecked against ArmorMaxUpdates before it is raised.
                    if (PlayerPrefs.GetInt("ArmorLevel", 1) < WeaponProperties.GetInstance.ArmorMaxUpdates())
                    {
                        int dataToSet = PlayerPrefs.GetInt("ArmorLevel", 1) + 1;
                        Debug.Log("ARMORLEVELNEW:" + dataToSet);
                        PlayerPrefs.SetInt("ArmorLevel", dataToSet);

                        AnalyticsManager.GetInstance.WeaponUpgrade("Armor", dataToSet);
                    }
                }
                else
                {
                    // HasArmor is a count that grows by one per armor purchase, and armorLabel
                    // displays it.
                    PlayerPrefs.SetInt("HasArmor", PlayerPrefs.GetInt("HasArmor") + 1);
                    AnalyticsManager.GetInstance.WeaponBuy("Armor");
                }
            }
            else
            {
                // The first payment for a weapon only marks it owned. Later payments raise the
                // level of the stat chosen by currentBuyMode.
                if (PlayerPrefs.GetInt("WeaponPurchased" + selectedWeaponItem.key, 0) == 0)
                {
                    PlayerPrefs.SetInt("WeaponPurchased" + selectedWeaponItem.key, 1);
                }
                else
                {
                    // The key matches the one PreviewScrollItem reads, for example "WeaponLevel" +
                    // key + "k_Damage".
                    int weaponLevel = PlayerPrefs.GetInt("WeaponLevel" + selectedWeaponItem.key + currentBuyMode.ToString(), 0);
                    PlayerPrefs.SetInt("WeaponLevel" + selectedWeaponItem.key + currentBuyMode.ToString(), weaponLevel + 1);
                    Debug.Log(selectedWeaponItem.key + currentBuyMode + " UPGRADED TO LEVEL " + (weaponLevel + 1));
                }

                PlayerPrefs.Save();
            }

            PlayerPrefs.Save();

            // Closes whichever popup opened this purchase: the purchase popup if it is visible,
            // otherwise the upgrade popup.
            if (confirmPurchase.activeSelf) VanishConfirmPurchase(); else VanishConfirmUpgrade();

            // State order matters in both tutorial branches. SelectPrimary only acts in
            // primary_confirmed or shop_closed, and SelectSecondary only in secondary_confirmed or
            // shop_closed, so each state is set before its select call. A weapon bought outside
            // the tutorial is equipped as primary straight away.
            if (tutorialState == TutorialState.primary_selected) { UpdateTutorialStateTo(TutorialState.primary_confirmed); SelectPrimary(); PlayerPrefs.SetInt("weapon0", 1); }
            else if (tutorialState == TutorialState.secondary_selected) { UpdateTutorialStateTo(TutorialState.secondary_confirmed); SelectSecondary(); PlayerPrefs.SetInt("weapon1", 1); UpdateTutorialStateTo(TutorialState.shop_closed); }
            else if (tutorialState == TutorialState.shop_closed && previewType == PreviewType.weapon) SelectPrimary();
        }

        // Runs even when the purchase fails, so the items and preview always reflect the saved
        // state.
        RefreshScroller();

        if (previewType == PreviewType.weapon)
            PreviewUpdated();
        else if (previewType == PreviewType.grenade)
            PreviewSelectedGrenade();
        else if (previewType == PreviewType.armor)
            PreviewSelectedArmor();

        // Cleared here as well, because a failed check skips the popup-closing calls.
        upgradingGrenade = false;
    }

    public void StartUpgradeAnimation()
    {
        gunGlow.gameObject.SetActive(true);
        // The glow is hidden again 1.15 seconds later. StopUpgradeAnimation also hides the upgrade
        // particles.
        Invoke("StopUpgradeAnimation", 1.15f);
    }

    public void StopUpgradeAnimation()
    {
        gunGlow.gameObject.SetActive(false);
        upgradeParticles.SetActive(false);
    }

    public void vanishNotEnough()
    {
        notEnoughMedals.SetActive(false);
        // Dismissing the not-enough popup also cancels any pending grenade or armor upgrade.
        upgradingGrenade = false;
    }

    /// <summary>
    /// buyMode is cast to BuyModes, and 1 to 5 mean range, damage, accuracy, grenade and armor, as
    /// used in SetUpgradeSliderValues. In the tutorial's selected steps the weapon is bought
    /// immediately without a popup. Other non-free states ignore the call.
    /// </summary>
    public void ConfirmPurchasePopup(int buyMode)
    {
        // Stored before any branch, because Purchase builds the level key from this field.
        currentBuyMode = (BuyModes)buyMode;

        // During the tutorial's selected steps, k_Standard is used only to fill the currency
        // fields for the first buy. Purchase then runs at once.
        if (tutorialState == TutorialState.primary_selected) { PurchasingWeapon(BuyModes.k_Standard); Purchase(); return; }
        else if (tutorialState == TutorialState.secondary_selected) { PurchasingWeapon(BuyModes.k_Standard); Purchase(); return; }
        else if (tutorialState != TutorialState.shop_closed) { return; }

        bool isPurchasable = false;
        bool isPurchased = false;

        // For weapons, ownership decides which popup opens: the purchase popup for a new weapon,
        // the upgrade popup for an owned one.
        if (previewType == PreviewType.weapon)
        {
            isPurchasable = PurchasingWeapon((BuyModes)buyMode);

            if (PlayerPrefs.GetInt("WeaponPurchased" + selectedWeaponItem.key, 0) != 0)
            {
                isPurchased = true;
            }
        }
        else if (previewType == PreviewType.grenade)
        {
            // The same flag selects upgrade or buy for both grenade and armor.
            if (upgradingGrenade)
                isPurchasable = UpgradingGrenade();
            else
                isPurchasable = PurchasingGrenade();
        }
        else if (previewType == PreviewType.armor)
        {
            if (upgradingGrenade)
                isPurchasable = UpgradingArmor();
            else
                isPurchasable = PurchasingArmor();
        }

        if (isPurchasable)
        {
            // An upgrade also fills the popup's before-and-after bars for the chosen stat.
            if (isPurchased || upgradingGrenade)
            {
                confirmUpgrade.SetActive(true);

                SetUpgradeSliderValues(buyMode);
            }
            else
            {
                confirmPurchase.SetActive(true);
            }

            // Ad and reward buttons are set after the helper, because they depend on the
            // currencyType it just stored.
            CheckAndSetAdButtonState();
        }
        else
        {
            notEnoughMedals.gameObject.SetActive(true);

            CheckAndSetAdButtonState();
        }
    }

    private void SetUpgradeSliderValues(int buyMode)
    {
        // The current bar copies the main slider. The label is the ceiling of the gain, so 62.0
        // rising to 64.3 shows "+3". Only accuracy hides a "+0" label.
        if (buyMode == 3) // Accuracy
        {
            accuracySliderPop.fillAmount = accuracySlider.fillAmount;
            accuracySliderPopUpgrade.fillAmount = selectedWeaponItem.CalculateNextLevelAccuracy(buyMode) / 100;
            accuracyNumUpgrade.text = "+" + (Mathf.CeilToInt(selectedWeaponItem.CalculateNextLevelAccuracy(buyMode) - selectedWeaponItem.accuracy)).ToString();

            if (accuracyNumUpgrade.text == "+0")
            {
                accuracyNumUpgrade.text = string.Empty;
            }

            accuracySliderPopUpgrade.gameObject.SetActive(true);
            rangeSliderPopUpgrade.gameObject.SetActive(false);
            damageSliderPopUpgrade.gameObject.SetActive(false);

            RangeSlider.SetActive(false);
            RangeNumber.SetActive(false);
            RangeLabel.SetActive(false);

            DamageSlider.SetActive(false);
            DamageNumber.SetActive(false);
            DamageLabel.SetActive(false);

            AccuracySlider.SetActive(true);
            AccuracyNumber.SetActive(true);
            AccuracyLabel.SetActive(true);

            GrenadeLabelPopUp.SetActive(false);
            ArmourLabelPopUp.SetActive(false);
        }
        else if (buyMode == 2) // Damage
        {
            damageSliderPop.fillAmount = damageSlider.fillAmount;
            // Damage uses the same compression as the main slider. A next-level damage of 130
            // becomes 103, and 103 / 120 fills about 0.86.
            damageSliderPopUpgrade.fillAmount = (GetAdjustedDamage(selectedWeaponItem.CalculateNextLevelDamage(buyMode)) / maxDamage);
            damageNumUpgrade.text = "+" + (Mathf.CeilToInt(selectedWeaponItem.CalculateNextLevelDamage(buyMode) - selectedWeaponItem.damage)).ToString();

            damageSliderPopUpgrade.gameObject.SetActive(true);
            accuracySliderPopUpgrade.gameObject.SetActive(false);
            rangeSliderPopUpgrade.gameObject.SetActive(false);

            RangeSlider.SetActive(false);
            RangeNumber.SetActive(false);
            RangeLabel.SetActive(false);

            DamageSlider.SetActive(true);
            DamageNumber.SetActive(true);
            DamageLabel.SetActive(true);

            AccuracySlider.SetActive(false);
            AccuracyNumber.SetActive(false);
            AccuracyLabel.SetActive(false);

            GrenadeLabelPopUp.SetActive(false);
            ArmourLabelPopUp.SetActive(false);
        }
        else if (buyMode == 1) // Range
        {
            rangeSliderPop.fillAmount = rangeSlider.fillAmount;
            // Range is compressed before dividing by maxRange, as in the main slider.
            rangeSliderPopUpgrade.fillAmount = GetAdjustedRange(selectedWeaponItem.CalculateNextLevelRange(buyMode)) / maxRange;
            rangeNumUpgrade.text = "+" + (Mathf.CeilToInt(selectedWeaponItem.CalculateNextLevelRange(buyMode) - selectedWeaponItem.range)).ToString();

            accuracySliderPopUpgrade.gameObject.SetActive(false);
            damageSliderPopUpgrade.gameObject.SetActive(false);
            rangeSliderPopUpgrade.gameObject.SetActive(true);

            RangeSlider.SetActive(true);
            RangeNumber.SetActive(true);
            RangeLabel.SetActive(true);

            DamageSlider.SetActive(false);
            DamageNumber.SetActive(false);
            DamageLabel.SetActive(false);

            AccuracySlider.SetActive(false);
            AccuracyNumber.SetActive(false);
            AccuracyLabel.SetActive(false);

            GrenadeLabelPopUp.SetActive(false);
            ArmourLabelPopUp.SetActive(false);
        }
        else if (buyMode == 4) // Grenade
        {
            // The grenade reuses the damage bar slots of the popup. Its current bar copies the
            // grenade slider.
            damageSliderPop.fillAmount = grenadeDamageSlider.fillAmount;

            // The preview bar is a quarter above the current fill. Level 2 of 4 shows 0.5 rising
            // to 0.75, and the label is always "+25".
            damageSliderPopUpgrade.fillAmount = 0.25f + (float)PlayerPrefs.GetInt("GrenadeLevel", 1) / WeaponProperties.GetInstance.GrenadeMaxUpdates();
            damageNumUpgrade.text = "+25";

            damageSliderPopUpgrade.gameObject.SetActive(true);
            accuracySliderPopUpgrade.gameObject.SetActive(false);
            rangeSliderPopUpgrade.gameObject.SetActive(false);

            RangeSlider.SetActive(false);
            RangeNumber.SetActive(false);
            RangeLabel.SetActive(false);

            DamageSlider.SetActive(true);
            DamageNumber.SetActive(true);
            // The damage label is swapped for the grenade label, while the bar and number stay
            // visible.
            DamageLabel.SetActive(false);

            AccuracySlider.SetActive(false);
            AccuracyNumber.SetActive(false);
            AccuracyLabel.SetActive(false);

            GrenadeLabelPopUp.SetActive(true);
            ArmourLabelPopUp.SetActive(false);

        }
        else if (buyMode == 5) // Armor
        {
            // Armor uses the same layout as the grenade, with the armor slider, ArmorLevel and the
            // armor label.
            damageSliderPop.fillAmount = armourDamageSlider.fillAmount;

            damageSliderPopUpgrade.fillAmount = 0.25f + (float)PlayerPrefs.GetInt("ArmorLevel", 1) / WeaponProperties.GetInstance.ArmorMaxUpdates();
            damageNumUpgrade.text = "+25";

            damageSliderPopUpgrade.gameObject.SetActive(true);
            accuracySliderPopUpgrade.gameObject.SetActive(false);
            rangeSliderPopUpgrade.gameObject.SetActive(false);

            RangeSlider.SetActive(false);
            RangeNumber.SetActive(false);
            RangeLabel.SetActive(false);

            DamageSlider.SetActive(true);
            DamageNumber.SetActive(true);
            DamageLabel.SetActive(false);

            AccuracySlider.SetActive(false);
            AccuracyNumber.SetActive(false);
            AccuracyLabel.SetActive(false);

            GrenadeLabelPopUp.SetActive(false);
            ArmourLabelPopUp.SetActive(true);
        }
    }
    
    private void CheckAndSetAdButtonState()
    {
        // Ads are offered only after the tutorial, when a rewarded placement is available.
        if (AdsManagerRG.Instance.UnityRewardedAdAvailable("rewardedVideo") && tutorialState == TutorialState.shop_closed)
        {
            // there is a rewarded ad, show the ad buttons at full color
            foreach (Image adButtonImage in adButtonImages)
            {
                adButtonImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
        }
        else
        {
            // there isn't a rewarded ad, dim the ad buttons
            foreach (Image adButtonImage in adButtonImages)
            {
                adButtonImage.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
        
        // get medals button should be active only if the player needs medals
        if (currencyType == "soft")
        {
            // show soft currency buttons, hide medal buttons
            foreach (GameObject cashButton in cashButtonsInPopup)
            {
                // The reward amount shown on each button comes from GameState, so it matches what
                // ShowRewardedAdIfAvailable grants.
                cashButton.SetActive(true);
                cashButton.GetComponentInChildren<Text>().text = GameState.GetInstance.cashRewardAmount.ToString();
            }

            foreach (GameObject medalButton in medalButtonsInPopup)
            {
                medalButton.SetActive(false);
            }
        }
        else
        {
            // show medal buttons, hide soft currency buttons
            foreach (GameObject cashButton in cashButtonsInPopup)
            {
                cashButton.SetActive(false);
            }

            foreach (GameObject medalButton in medalButtonsInPopup)
            {
                medalButton.SetActive(true);
                medalButton.GetComponentInChildren<Text>().text = GameState.GetInstance.medalsRewardAmount.ToString();
            }
        }
    }

    public void ShowRewardedAdIfAvailable()
    {
        // Uses the same condition as the button tint, so dimmed buttons do nothing.
        if (AdsManagerRG.Instance.UnityRewardedAdAvailable("rewardedVideo") && tutorialState == TutorialState.shop_closed)
        {
            // The reward type follows the currency of the last failed or pending purchase, as
            // stored by the helper.
            if (currencyType == "soft")
            {
                AdsManagerRG.Instance.UnityShowRewardedAd(GameState.AdRewardType.low_currency_cash, "rewardedVideo", GameState.GetInstance.cashRewardAmount);
            }
            else
            {
                AdsManagerRG.Instance.UnityShowRewardedAd(GameState.AdRewardType.low_currency_medals, "rewardedVideo", GameState.GetInstance.medalsRewardAmount);
            }

            // All three popups are closed, because any of them can host the ad button.
            VanishConfirmPurchase();
            VanishConfirmUpgrade();
            vanishNotEnough();
        }
    }

    public void ConfirmGrenadeUpgrade()
    {
        // The flag must be set before ConfirmPurchasePopup reads it to choose the upgrade helper
        // and the upgrade popup.
        upgradingGrenade = true;
        ConfirmPurchasePopup((int)BuyModes.k_Grenade);
    }

    public void ConfirmArmourUpgrade()
    {
        upgradingGrenade = true;
        ConfirmPurchasePopup((int)BuyModes.k_Armor);
    }

    private bool PurchasingWeapon(BuyModes _mode)
    {
        int itemIndex = -1;

        // An unowned weapon is charged its price in its currency. An owned one is charged
        // upgradeCost in upgradeCurrency.
        if (PlayerPrefs.GetInt("WeaponPurchased" + selectedWeaponItem.key, 0) == 0)
        {
            itemIndex = 0;

            if (selectedWeapon.currency == "soft")
            {
                currencyAvailable = GameStatisticsManager.Instance.totalCash;
            }
            else
            {
                currencyAvailable = GameStatisticsManager.Instance.totalMedals;
            }

            currencyRequired = selectedWeapon.price;
            currencyType = selectedWeapon.currency;
        }
        else
        {
            // The upgrade cost is the same for every level and every stat. Only the level key
            // varies by mode.
            if (PlayerPrefs.GetInt("WeaponLevel" + selectedWeaponItem.key + _mode.ToString(), 0) <= selectedWeapon.maxUpgrades) // level limit not reached
            {
                itemIndex = PlayerPrefs.GetInt("WeaponLevel" + selectedWeaponItem.key + _mode.ToString(), 0);

                if (selectedWeapon.upgradeCurrency == "soft")
                {
                    currencyAvailable = GameStatisticsManager.Instance.totalCash;
                }
                else
                {
                    currencyAvailable = GameStatisticsManager.Instance.totalMedals;
                }

                currencyRequired = selectedWeapon.upgradeCost;
                currencyType = selectedWeapon.upgradeCurrency;
            }
        }
        
        // The result is true when the cached funds cover the cached cost.
        return currencyAvailable >= currencyRequired;
    }

    private bool PurchasingGrenade()
    {
        if (selectedGrenade.currency == "soft")
        {
            currencyAvailable = GameStatisticsManager.Instance.totalCash;
        }
        else
        {
            currencyAvailable = GameStatisticsManager.Instance.totalMedals;
        }

        currencyRequired = selectedGrenade.price;
        currencyType = selectedGrenade.currency;

        return currencyAvailable >= currencyRequired;
    }

    private bool PurchasingArmor()
    {
        if (selectedArmor.currency == "soft")
        {
            currencyAvailable = GameStatisticsManager.Instance.totalCash;
        }
        else
        {
            currencyAvailable = GameStatisticsManager.Instance.totalMedals;
        }

        currencyRequired = selectedArmor.price;
        currencyType = selectedArmor.currency;

        return currencyAvailable >= currencyRequired;
    }

    private bool UpgradingGrenade()
    {
        // Below the maximum, this caches the upgrade cost and currency. The preview already
        // disables the upgrade button at the maximum.
        if (PlayerPrefs.GetInt("GrenadeLevel", 1) < WeaponProperties.GetInstance.GrenadeMaxUpdates())
        {
            if (selectedGrenade.upgradeCurrency == "soft")
            {
                currencyAvailable = GameStatisticsManager.Instance.totalCash;
            }
            else
            {
                currencyAvailable = GameStatisticsManager.Instance.totalMedals;
            }

            currencyRequired = selectedGrenade.upgradeCost;
            currencyType = selectedGrenade.upgradeCurrency;
        }

        return currencyAvailable >= currencyRequired;
    }

    private bool UpgradingArmor()
    {
        // Same as UpgradingGrenade, using ArmorLevel, ArmorMaxUpdates and selectedArmor.
        if (PlayerPrefs.GetInt("ArmorLevel", 1) < WeaponProperties.GetInstance.ArmorMaxUpdates())
        {
            if (selectedArmor.upgradeCurrency == "soft")
            {
                currencyAvailable = GameStatisticsManager.Instance.totalCash;
            }
            else
            {
                currencyAvailable = GameStatisticsManager.Instance.totalMedals;
            }

            currencyRequired = selectedArmor.upgradeCost;
            currencyType = selectedArmor.upgradeCurrency;
        }

        return currencyAvailable >= currencyRequired;
    }

    public void EquipPrimarySecondary()
    {
        // Saves both equipped slots as AllGuns integers, so the choice persists.
        PlayerPrefs.SetInt("primaryWeaponGun", (int)GameState.GetInstance.primaryWeapon);
        PlayerPrefs.SetInt("secWeaponGun", (int)GameState.GetInstance.secondaryWeapon);

        // Reached through SelectSecondary during the tutorial, which ends the tutorial at this
        // point.
        if (tutorialState == TutorialState.secondary_confirmed)
        {
            UpdateTutorialStateTo(TutorialState.shop_closed);
        }
    }

    /// <summary>
    /// Equips the selected weapon in slot 0 (primary) or 1 (secondary), as the menu tutorial asks.
    /// </summary>
    public void EquipGun(int slot)
    {
        if (slot == 0) SelectPrimary(); else SelectSecondary();
    }

    public void SelectPrimary()
    {
        // Equipping is allowed only in primary_confirmed or once the tutorial is done.
        if (tutorialState != TutorialState.primary_confirmed && tutorialState != TutorialState.shop_closed) { return; }

        bool isPurchased = false;

        // The ownership key is built from the AllGuns name of the item's game index.
        if (PlayerPrefs.GetInt("WeaponPurchased" + (GameState.AllGuns)selectedWeaponItem.weapon.usedGameIndex, 0) == 1)
        {
            isPurchased = true;
        }

        if (isPurchased)
        {
            // If the chosen gun is already secondary, the slots swap. With primary A and secondary
            // B, selecting B as primary gives primary B and secondary A, so a gun never fills both
            // slots.
            if ((int)GameState.GetInstance.secondaryWeapon != selectedWeaponItem.weapon.usedGameIndex)
            {
                GameState.GetInstance.primaryWeapon = (GameState.AllGuns)selectedWeaponItem.weapon.usedGameIndex;
            }
            else
            {
                GameState.AllGuns tempWeapon = GameState.GetInstance.primaryWeapon;

                GameState.GetInstance.primaryWeapon = GameState.GetInstance.secondaryWeapon;
                GameState.GetInstance.secondaryWeapon = tempWeapon;
            }

            EquipPrimarySecondary();
        }
        // Redraws even when the weapon is not owned, so the buttons and labels stay current.
        RefreshScroller();

        PreviewUpdated();
    }

    public void SelectSecondary()
    {
        // Allowed only in secondary_confirmed or once the tutorial is done.
        if (tutorialState != TutorialState.secondary_confirmed && tutorialState != TutorialState.shop_closed) { return; }

        bool isPurchased = false;

        if (PlayerPrefs.GetInt("WeaponPurchased" + (GameState.AllGuns)selectedWeaponItem.weapon.usedGameIndex, 0) == 1)
        {
            isPurchased = true;
        }

        if (isPurchased)
        {
            // This mirrors SelectPrimary: a gun already in the primary slot is swapped into
            // secondary.
            if ((int)GameState.GetInstance.primaryWeapon != selectedWeaponItem.weapon.usedGameIndex)
            {
                GameState.GetInstance.secondaryWeapon = (GameState.AllGuns)selectedWeaponItem.weapon.usedGameIndex;
            }
            else
            {
                GameState.AllGuns tempWeapon = GameState.GetInstance.secondaryWeapon;

                GameState.GetInstance.secondaryWeapon = GameState.GetInstance.primaryWeapon;
                GameState.GetInstance.primaryWeapon = tempWeapon;
            }

            EquipPrimarySecondary();
        }

        RefreshScroller();

        PreviewUpdated();
    }

    public void UpdateGUI()
    {

    }

    public void populateScrollView(int items)
    {
        // Spacing shrinks as the screen gets wider. At 1920 x 1080, 1.78 * 130 = 231, so spacing
        // is 25. At 2400 x 1080, 288 gives -32, which is held at -10.
        int contentSpacing = 256 - (int)((float)Screen.width / Screen.height * 130.0f);
        if (contentSpacing < 0)
        {
            contentSpacing = -10;
        }
        HorizontalLayoutGroup scrollContentParent = contentRect.GetComponent<HorizontalLayoutGroup>();
        scrollContentParent.spacing = contentSpacing;

        // Rebuilds the list from nothing. Existing children of ScrollContent are left as they are.
        scrollItems.Clear();

        // Creates two extra items after the weapons: the grenade at index items and armor at items
        // + 1.
        for (int i = 0; i < items + 2; i++)
        {
            // Widens the content by itemWidth per item. For 12 items, anchorMax.x grows by 1.2
            // with the default 0.1.
            Vector2 temp = new Vector2(contentRect.anchorMax.x + itemWidth, contentRect.anchorMax.y);
            contentRect.anchorMax = temp;

            GameObject item;

            if (i < items) // weapons
            {
                item = Instantiate(ScrollItem);

                bool purchased = false;

                // Any value other than 1 counts as not owned.
                if (PlayerPrefs.GetInt("WeaponPurchased" + (GameState.AllGuns)weapons[i].usedGameIndex, 0) != 1)
                {
                    purchased = false;
                }
                else if (PlayerPrefs.GetInt("WeaponPurchased" + (GameState.AllGuns)weapons[i].usedGameIndex, 0) == 1)
                {
                    purchased = true;
                }

                WeaponScrollItem scrollItem = item.GetComponent<WeaponScrollItem>();

                scrollItem.AssignItemProperties(
                    i,
                    weapons[i],
                    weapons[i].gunImage,
                    weapons[i].gunName,
                    weapons[i].price.ToString(), 
                    weapons[i].currency.ToLower(),
                    purchased,
                    weapons[i].usedGameIndex
                );
                
                // The item's key is compared with the AllGuns names from GameState to label the
                // equipped guns.
                if ((GameState.GetInstance.primaryWeapon).ToString() == scrollItem.key)
                {
                    scrollItem.EnableSelection("Primary");
                }
                else if ((GameState.GetInstance.secondaryWeapon).ToString() == scrollItem.key)
                {
                    scrollItem.EnableSelection("Secondary");
                }
                else
                {
                    scrollItem.DisableSelection();
                }

                // Clicks route through PreviewSelected, which finds the clicked item from the
                // EventSystem selection.
                item.GetComponent<Button>().onClick.AddListener(PreviewSelected);
                item.GetComponent<Button>().onClick.AddListener(GUIManager.Instance.ButtonClick);
                scrollItems.Add(scrollItem);
            }
            else if (i == items)
            {
                // grenade
                item = Instantiate(GScrollItem);
                // The grenade item is kept in selectedGrenadeItem and not in scrollItems, so
                // weapon indexes stay aligned with weapons.
                selectedGrenadeItem = item.GetComponent<GrenadeScrollItem>();
                item.GetComponent<Button>().onClick.AddListener(PreviewSelectedGrenade);

                int level = PlayerPrefs.GetInt("GrenadeLevel", 1);

                selectedGrenade = WeaponProperties.GetInstance.GetGrenadeProperties(level);

                selectedGrenadeItem.AssignItemProperties(grenadeImage, "Grenade", selectedGrenade.price.ToString(), selectedGrenade.currency);
            }
            else
            {
                // armor
                item = Instantiate(GScrollItem);
                // Armor uses the same prefab and component type as the grenade.
                selectedArmorItem = item.GetComponent<GrenadeScrollItem>();
                item.GetComponent<Button>().onClick.AddListener(PreviewSelectedArmor);

                int level = PlayerPrefs.GetInt("ArmorLevel", 1);

                Debug.Log("ARMORLEVEL:" + level);

                selectedArmor = WeaponProperties.GetInstance.GetArmorProperties(level);

                selectedArmorItem.AssignItemProperties(armorImage, "Armor", selectedArmor.price.ToString(), selectedArmor.currency);
            }

            item.transform.SetParent(ScrollContent.transform);
            // Scale is reset to 1 after parenting, so each item keeps its prefab size under the
            // layout group.
            item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        // Slots 0 and 2 match shop_opened and primary_confirmed, the two tutorial steps that point
        // at the first and second weapons.
        tutorialStateAnimators[(int)TutorialState.shop_opened] = scrollItems[0].gunImage.GetComponent<Animator>();
        tutorialStateAnimators[(int)TutorialState.primary_confirmed] = scrollItems[1].gunImage.GetComponent<Animator>();

        // The widened anchors are stored and also written as the starting offsets. ScrollToIndex
        // shifts from these values.
        initialAnchorsMax = contentRect.anchorMax;
        initialAnchorsMin = contentRect.anchorMin;

        contentRect.offsetMin = initialAnchorsMin;
        contentRect.offsetMax = initialAnchorsMax;
    }

    public void UpdateTutorialStateTo(TutorialState tState)
    {
        TutorialState previousState = tutorialState;

        tutorialState = tState;

        // Every animator is stopped, disabled and reset to scale 1, so an animation cut off midway
        // cannot leave an item enlarged.
        for (int i = 0; i < tutorialStateAnimators.Length; i++)
        {
            if (tutorialStateAnimators[i] != null)
            {
                tutorialStateAnimators[i].Stop();
                tutorialStateAnimators[i].enabled = false;

                tutorialStateAnimators[i].gameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            }
        }

        // Only the animator and arrow for the new state become active.
        if (tutorialStateAnimators[(int)tState] != null)
            tutorialStateAnimators[(int)tState].enabled = true;

        foreach (Animator arrowAnimator in tutorialStateArrows)
        {
            if (arrowAnimator)
                arrowAnimator.gameObject.SetActive(false);
        }

        if (tutorialStateArrows[(int)tState] != null)
            tutorialStateArrows[(int)tState].gameObject.SetActive(true);

        // Reaching shop_closed records the tutorial as done and tells MenuTutorialManager. It is
        // also the only state that enables the store button.
        if (tState == TutorialState.shop_closed)
        {
            PlayerPrefs.SetInt("ShopTutorial", 1);
            PlayerPrefs.Save();

            this.GetComponent<MenuTutorialManager>().ShopTutorialDone();

            storeButton.interactable = true;
        }
        else
        {
            storeButton.interactable = false;
        }

        // States up to secondary_confirmed are reported as funnel steps 1 to 5, tagged with the
        // state name.
        if (tState <= TutorialState.secondary_confirmed)
        {
            int step = ((int)tState) + 1;
            string tag = tState.ToString();

            AnalyticsManager.GetInstance.FunnelTutorialWithStep(step, tag);
        }

        // When Purchase finishes the secondary step, SelectSecondary has already moved the state
        // to shop_closed. Purchase's second shop_closed call then finds previousState already
        // shop_closed, so RunTutorial runs once.
        if (previousState == TutorialState.secondary_confirmed && tState == TutorialState.shop_closed)
        {
            // tutorial over
            this.GetComponent<MenuTutorialManager>().RunTutorial();
        }
    }

    // Updates selection, lock state and stats of the scroll items
    private void RefreshScroller()
    {
        // Iterates over the weapons plus the grenade and armor positions, matching the layout
        // built by populateScrollView.
        for (int i = 0; i < scrollItems.Count + 2; i++)
        {
            if (i < scrollItems.Count) // weapons
            {
                WeaponScrollItem scrollItem = scrollItems[i];

                bool purchased = false;

                if (PlayerPrefs.GetInt("WeaponPurchased" + (GameState.AllGuns)scrollItem.weapon.usedGameIndex, 0) == 0)
                    purchased = false;
                else if (PlayerPrefs.GetInt("WeaponPurchased" + (GameState.AllGuns)scrollItem.weapon.usedGameIndex, 0) == 1)
                    purchased = true;

                // The selection label is recomputed from GameState, so a slot swap in
                // SelectPrimary or SelectSecondary shows on both items.
                if ((GameState.GetInstance.primaryWeapon).ToString() == scrollItems[i].key)
                {
                    scrollItems[i].EnableSelection("Primary");
                }
                else if ((GameState.GetInstance.secondaryWeapon).ToString() == scrollItems[i].key)
                {
                    scrollItems[i].EnableSelection("Secondary");
                }
                else
                {
                    scrollItems[i].DisableSelection();
                }

                scrollItems[i].AssignPurchasedProperty(purchased);

                scrollItems[i].CalculateStats();

                // The main sliders are rewritten for each weapon, leaving the last weapon's
                // values. Callers therefore redraw a preview afterwards.
                damageSlider.fillAmount = (GetAdjustedDamage(scrollItems[i].damage)) / maxDamage;

                rangeSlider.fillAmount = (GetAdjustedRange(scrollItems[i].range)) / maxRange;

                accuracySlider.fillAmount = scrollItems[i].accuracy / 100;
            }
            else if (i == scrollItems.Count)
            {
                // The grenade and armor items are rebuilt from the saved levels, so their price
                // and currency follow the current level.
                int level = PlayerPrefs.GetInt("GrenadeLevel", 1);

                selectedGrenade = WeaponProperties.GetInstance.GetGrenadeProperties(level);
                
                selectedGrenadeItem.AssignItemProperties(grenadeImage, "Grenade", selectedGrenade.price.ToString(), selectedGrenade.currency);
            }
            else
            {
                int level = PlayerPrefs.GetInt("ArmorLevel", 1);

                Debug.Log("ARMORLEVEL:" + level);

                selectedArmor = WeaponProperties.GetInstance.GetArmorProperties(level);

                selectedArmorItem.AssignItemProperties(armorImage, "Armor", selectedArmor.price.ToString(), selectedArmor.currency);
            }
        }
    }

    private void SortWeaponsArray()
    {
        // Exchange sort, ascending by order. For orders [3, 1, 2]: the first pass swaps to [1, 3,
        // 2], and the second pass swaps to [1, 2, 3].
        for (int i = 0; i < weapons.Count - 1; i++)
        {
            WeaponProperties.Weapons mem = weapons[i];

            for (int j = i + 1; j < weapons.Count; j++)
            {
                WeaponProperties.Weapons currentMem = weapons[j];

                if (currentMem.order < mem.order)
                {
                    WeaponProperties.Weapons temp = new WeaponProperties.Weapons();

                    temp = mem;
                    mem = currentMem;
                    currentMem = temp;

                    weapons[i] = mem;
                    weapons[j] = currentMem;
                }
            }
        }
    }

    /// <summary>
    /// Hides firstPreviewObjects and shows firstPreviewObjectsToShow. EnableFirstPreviewObjects
    /// below does the reverse.
    /// </summary>
    public void DisableFirstPreviewObjects()
    {
        foreach(GameObject previewObject in firstPreviewObjects)
        {
            previewObject.SetActive(false);
        }

        foreach (GameObject previewObjectToShow in firstPreviewObjectsToShow)
        {
            previewObjectToShow.SetActive(true);
        }
    }

    public void EnableFirstPreviewObjects()
    {
        foreach (GameObject previewObject in firstPreviewObjects)
        {
            previewObject.SetActive(true);
        }

        foreach (GameObject previewObjectToShow in firstPreviewObjectsToShow)
        {
            previewObjectToShow.SetActive(false);
        }
    }

    /// <summary>
    /// Values up to maxDamageBase pass through unchanged. Only the part above it is divided by 10.
    /// </summary>
    public float GetAdjustedDamage(float damage)
    {
        float damageReturned = damage; // base damage below max

        float maxDamage = maxDamageBase; // hardcoded max damage, keep in sync with configuration max damage

        // For example, 150 gives 100 + 50 / 10 = 105, and 100 stays 100.
        if (damageReturned > maxDamage) // damage is above max
        {
            damageReturned = maxDamage;

            damage = damageReturned + ((damage - maxDamageBase) / 10);
        }

        return damage;
    }

    public float GetAdjustedRange(float range)
    {
        float rangeReturned = range; // base range below max

        float maxRange = maxRangeBase; // hardcoded max range, keep in sync with configuration max range

        // For example, a range of 80 gives 50 + 30 / 10 = 53, and 40 stays 40.
        if (rangeReturned > maxRange) // range is above max
        {
            rangeReturned = maxRange;

            range = rangeReturned + ((range - maxRangeBase) / 10);
        }
        
        return range;
    }
}
