/*
 * Drives the menu shop the way its buttons would, through MenuScene.Call, and checks the
 * PlayerPrefs keys the shop writes: purchases, stat levels, equipped gun slots and the two
 * currencies. OpenShop prepares the prefs of a player past the shop tutorial, loads the menu and
 * shows the weapons screen. Next moves the selection one tile per step: tiles 0 to 13 are weapons,
 * 14 is the grenade and 15 is armor. Every buy or upgrade is two calls, in order.
 * ConfirmPurchasePopup, with a mode string, opens the confirm popup, or the not-enough popup when
 * funds are short. Purchase then acts on whichever popup is open. Modes seen here: "0" buys the
 * weapon, "1" to "3" upgrade range, damage and accuracy, "4" is the grenade and "5" is armor.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>Opens the shop in the menu of a player past the shop tutorial who has the given cash and medals.</summary>
    static ShopManagerNew OpenShop(int cash = 5000, int medals = 500)
    {
        // The shop-tutorial and first-load flags are set so that the menu opens straight to the
        // normal shop.
        PlayerPrefs.SetInt("ShopTutorial", 1);
        PlayerPrefs.SetInt("firstTimeLoaded", 1);
        PlayerPrefs.SetInt("StatstotalCash", cash);
        PlayerPrefs.SetInt("StatstotalMedals", medals);
        // Starts with 3 grenades and armor count 1, the baseline that the grenade and armor buys
        // add to.
        PlayerPrefs.SetInt("Grenades", 3);
        PlayerPrefs.SetInt("HasArmor", 1);
        Load("Menu 1", 2);
        MenuScene.Call("GUIManager.showWeapons");
        return MenuScene.Get<ShopManagerNew>();
    }

    /// <summary>Steps the shop's arrow to the n-th tile: weapons in their order, then the grenade, then armor.</summary>
    static void Next(int times)
    {
        // Each call moves the selection one tile forward.
        for (int i = 0; i < times; i++) MenuScene.Call("ShopManagerNew.NextWeapon");
    }

    [Fact]
    public void ShopListsTheFourteenWeaponsInTheirOrderThenGrenadeAndArmor()
    {
        ShopManagerNew shop = OpenShop();

        Assert.True(MenuScene.Get<GUIManager>().shopGui.activeSelf);
        Assert.False(MenuScene.Get<GUIManager>().mainGui.activeSelf);
        // 14 weapon items, but 16 children in the scroll, because the grenade and armor tiles come
        // after the weapons.
        Assert.Equal(14, shop.scrollItems.Count);
        Assert.Equal(16, shop.ScrollContent.transform.childCount);
        // Weapons are sorted by their order value, strictly increasing.
        for (int i = 1; i < 14; i++) Assert.True(shop.weapons[i - 1].order < shop.weapons[i].order);
        Assert.Equal("Mp5", shop.scrollItems[0].key);
        // The item key "Mp5" differs from the displayed name "MP5"; keys name the prefs entries
        // and the AllGuns values.
        Assert.Equal("MP5", shop.gunName.text);
        Assert.Equal("Primary", shop.scrollItems[0].selectionText.text);

        // 14 steps from tile 0 reach the grenade tile, and one more reaches armor.
        Next(14);
        Assert.Equal("Grenade", shop.gunName.text);
        Next(1);
        Assert.Equal("Armor", shop.gunName.text);
        MenuScene.Call("ShopManagerNew.PreviousWeapon");
        MenuScene.Call("ShopManagerNew.PreviousWeapon");
        // Two steps back from armor land on the last weapon, tile 13.
        Assert.Equal(shop.scrollItems[13].weapon.gunName, shop.gunName.text);
    }

    [Fact]
    public void ClosingTheShopBringsBackTheMainScreen()
    {
        OpenShop();
        MenuScene.Call("ShopManagerNew.HideShopMenu");

        Assert.False(MenuScene.Get<GUIManager>().shopGui.activeSelf);
        Assert.True(MenuScene.Get<GUIManager>().mainGui.activeSelf);
    }

    [Theory]
    [InlineData(2, "Shotgun", 300, "StatstotalCash")]
    [InlineData(8, "M1911S", 20, "StatstotalMedals")]
    public void BuyingAWeaponTakesItsPriceInItsCurrencyAndEquipsItAsPrimary(int tile, string key, int price, string currencyKey)
    {
        ShopManagerNew shop = OpenShop();
        // The other currency is recorded first so the test can show that the purchase leaves it
        // unchanged.
        int otherKey = PlayerPrefs.GetInt(currencyKey == "StatstotalCash" ? "StatstotalMedals" : "StatstotalCash");
        int before = PlayerPrefs.GetInt(currencyKey);
        Next(tile);
        Assert.Equal(key, shop.selectedWeaponItem.key);
        // A weapon not yet owned shows the lock before purchase.
        Assert.True(shop.lockImage.activeSelf);

        MenuScene.Call("ShopManagerNew.ConfirmPurchasePopup", "0");
        Assert.True(shop.confirmPurchase.activeSelf);
        MenuScene.Call("ShopManagerNew.Purchase");

        Assert.Equal(1, PlayerPrefs.GetInt("WeaponPurchased" + key));
        Assert.Equal(before - price, PlayerPrefs.GetInt(currencyKey));
        Assert.Equal(otherKey, PlayerPrefs.GetInt(currencyKey == "StatstotalCash" ? "StatstotalMedals" : "StatstotalCash"));
        // The bought gun becomes the primary weapon, saved as the AllGuns value whose name matches
        // the item key.
        Assert.Equal((int)System.Enum.Parse(typeof(GameState.AllGuns), key), PlayerPrefs.GetInt("primaryWeaponGun"));
        Assert.False(shop.confirmPurchase.activeSelf);
        Assert.False(shop.lockImage.activeSelf);
        Assert.False(shop.selectedWeaponItem.lockImage.activeSelf);
        // Mp5 loses its Primary label once the new gun takes the slot.
        Assert.False(shop.scrollItems[0].selectionText.gameObject.activeInHierarchy);
        // The currency labels refresh a frame after the purchase.
        Host.RunFrames(1);
        Assert.Equal((before - price).ToString(), currencyKey == "StatstotalCash" ? shop.cashLabel.text : shop.medalLabel.text);
    }

    /// <summary>The upgrade popup previews the stat's gain (its slider alone shown), then the purchase raises it.</summary>
    [Theory]
    [InlineData(1, "k_Range")]
    [InlineData(2, "k_Damage")]
    [InlineData(3, "k_Accuracy")]
    public void UpgradingAStatRaisesItsLevelAndTheWeaponsStat(int mode, string modeName)
    {
        ShopManagerNew shop = OpenShop(cash: 1000);
        // Mp5 is tile 0 and is already selected when the shop opens.
        WeaponScrollItem mp5 = shop.scrollItems[0];
        float[] before = { mp5.range, mp5.damage, mp5.accuracy };
        float[] increments = { mp5.weapon.rangeIncrement, mp5.weapon.damageIncrement, mp5.weapon.accuracyIncrement };
        Text[] gains = { shop.rangeNumUpgrade, shop.damageNumUpgrade, shop.accuracyNumUpgrade };
        GameObject[] sliders = { shop.RangeSlider, shop.DamageSlider, shop.AccuracySlider };

        MenuScene.Call("ShopManagerNew.ConfirmPurchasePopup", mode.ToString());
        Assert.True(shop.confirmUpgrade.activeSelf);
        // The popup shows the stat's increment rounded up, for example +3 for an increment of 2.5.
        Assert.Equal("+" + Mathf.CeilToInt(increments[mode - 1]), gains[mode - 1].text);
        // Only the slider of the stat being upgraded is shown.
        for (int s = 0; s < 3; s++) Assert.Equal(s == mode - 1, sliders[s].activeSelf);
        MenuScene.Call("ShopManagerNew.Purchase");

        // The level is saved under "WeaponLevel" + key + the mode's name and goes from 0 to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("WeaponLevelMp5" + modeName));
        Assert.Equal(1000 - mp5.weapon.upgradeCost, PlayerPrefs.GetInt("StatstotalCash"));
        float[] after = { mp5.range, mp5.damage, mp5.accuracy };
        // Only the upgraded stat grows, by exactly its increment; the other two stay as they were.
        for (int s = 0; s < 3; s++) Assert.Equal(before[s] + (s == mode - 1 ? increments[s] : 0f), after[s]);
        Text current = mode == 1 ? shop.rangeCurrectLevel : mode == 2 ? shop.damageCurrectLevel : shop.accuracyCurrectLevel;
        Assert.Equal("LEVEL 1", current.text);
    }

    [Fact]
    public void EquippingTheSecondaryAsPrimarySwapsTheTwoSlots()
    {
        ShopManagerNew shop = OpenShop();
        // Tile 1 is the M1911, the default secondary.
        Next(1);
        Assert.Equal("M1911", shop.selectedWeaponItem.key);

        MenuScene.Call("ShopManagerNew.SelectPrimary");

        Assert.Equal((int)GameState.AllGuns.M1911, PlayerPrefs.GetInt("primaryWeaponGun"));
        // Selecting it as primary moves the old primary, Mp5, into the secondary slot.
        Assert.Equal((int)GameState.AllGuns.Mp5, PlayerPrefs.GetInt("secWeaponGun"));
        Assert.Equal("Primary", shop.scrollItems[1].selectionText.text);
        Assert.Equal("Secondary", shop.scrollItems[0].selectionText.text);
    }

    [Fact]
    public void AWeaponNotBoughtCannotBeEquipped()
    {
        ShopManagerNew shop = OpenShop();
        // Tile 3 is a weapon that is not owned, so both selection calls below leave the slots as
        // they were.
        Next(3);

        MenuScene.Call("ShopManagerNew.SelectSecondary");
        MenuScene.Call("ShopManagerNew.EquipGun", "0");

        Assert.Equal((int)GameState.AllGuns.Mp5, PlayerPrefs.GetInt("primaryWeaponGun"));
        Assert.Equal((int)GameState.AllGuns.M1911, PlayerPrefs.GetInt("secWeaponGun"));
        Assert.False(shop.scrollItems[3].selectionObject.activeSelf);
    }

    [Theory]
    [InlineData(14, "Grenades", 50, "Grenade")]
    [InlineData(15, "HasArmor", 100, "Armor")]
    public void BuyingAGrenadeOrArmorAddsOneForItsPriceAndReportsIt(int tile, string countKey, int price, string item)
    {
        OpenShop(cash: 1000);
        // Events are cleared first so that only this purchase's event is counted.
        Analytics.SentEvents.Clear();
        int count = PlayerPrefs.GetInt(countKey);
        Next(tile);

        // Mode 4 buys a grenade and mode 5 buys armor, matching tiles 14 and 15.
        MenuScene.Call("ShopManagerNew.ConfirmPurchasePopup", (tile == 14 ? 4 : 5).ToString());
        MenuScene.Call("ShopManagerNew.Purchase");

        Assert.Equal(count + 1, PlayerPrefs.GetInt(countKey));
        Assert.Equal(1000 - price, PlayerPrefs.GetInt("StatstotalCash"));
        // Assert.Single requires exactly one "Weapon Buy" event, carrying the item name.
        var sent = Assert.Single(Analytics.SentEvents);
        Assert.Equal("Weapon Buy", sent.name);
        Assert.Equal(item, sent.data["Item"]);
    }

    [Theory]
    [InlineData(14, "ShopManagerNew.ConfirmGrenadeUpgrade", "GrenadeLevel", "Grenade")]
    [InlineData(15, "ShopManagerNew.ConfirmArmourUpgrade", "ArmorLevel", "Armor")]
    public void GrenadeAndArmorUpgradeUpToTheirLastLevelInTheCurrencyOfEachLevel(int tile, string upgrade, string levelKey, string item)
    {
        // 5000 cash and 100 medals cover every level's cost in either currency.
        ShopManagerNew shop = OpenShop(cash: 5000, medals: 100);
        Next(tile);
        Analytics.SentEvents.Clear();
        WeaponProperties data = WeaponProperties.GetInstance;
        int max = tile == 14 ? data.GrenadeMaxUpdates() : data.ArmorMaxUpdates();

        // Levels start at 1 (GetInt's default of 1 covers an unset key), so max - 1 upgrades reach
        // the last level.
        for (int level = 1; level < max; level++)
        {
            // The cost and currency of the current level are charged to move to the next one.
            int cost = tile == 14 ? data.GetGrenadeProperties(level).upgradeCost : data.GetArmorProperties(level).upgradeCost;
            string currency = tile == 14 ? data.GetGrenadeProperties(level).upgradeCurrency : data.GetArmorProperties(level).upgradeCurrency;
            // "soft" currency is cash, and anything else is medals.
            string currencyKey = currency == "soft" ? "StatstotalCash" : "StatstotalMedals";
            int before = PlayerPrefs.GetInt(currencyKey);

            MenuScene.Call(upgrade);
            Assert.True(shop.confirmUpgrade.activeSelf);
            MenuScene.Call("ShopManagerNew.Purchase");

            Assert.Equal(level + 1, PlayerPrefs.GetInt(levelKey, 1));
            Assert.Equal(before - cost, PlayerPrefs.GetInt(currencyKey));
        }
        // Four levels, so three upgrades, each reported as one "Weapon Upgrade" event.
        Assert.Equal(4, max);
        Assert.Equal(max - 1, Analytics.SentEvents.Count(e => e.name == "Weapon Upgrade" && (string)e.data["Item"] == item));
        // At the last level the upgrade button is disabled.
        Assert.False((tile == 14 ? shop.grenadeUpgradeButton : shop.armourUpgradeButton).interactable);

        // A further upgrade attempt leaves the level at the maximum.
        MenuScene.Call(upgrade);
        MenuScene.Call("ShopManagerNew.Purchase");
        Assert.Equal(max, PlayerPrefs.GetInt(levelKey));
    }

    [Theory]
    [InlineData(5, "0")]
    [InlineData(9, "0")]
    [InlineData(0, "2")]
    public void NotEnoughCurrencyRefusesTheBuyAndOffersMore(int tile, string mode)
    {
        // 60 cash and 5 medals cover none of these prices.
        ShopManagerNew shop = OpenShop(cash: 60, medals: 5);
        Next(tile);
        string key = shop.selectedWeaponItem.key;

        MenuScene.Call("ShopManagerNew.ConfirmPurchasePopup", mode);
        // The not-enough popup replaces both confirm popups, so the following Purchase has nothing
        // to act on.
        Assert.True(shop.notEnoughMedals.activeSelf);
        Assert.False(shop.confirmPurchase.activeSelf || shop.confirmUpgrade.activeSelf);
        MenuScene.Call("ShopManagerNew.Purchase");

        // Only Mp5 was already owned, so its purchase flag reads 1; the others stay at 0.
        Assert.Equal(tile == 0 ? 1 : 0, PlayerPrefs.GetInt("WeaponPurchased" + key));
        Assert.Equal(0, PlayerPrefs.GetInt("WeaponLevel" + key + "k_Damage"));
        Assert.Equal(60, PlayerPrefs.GetInt("StatstotalCash"));
        Assert.Equal(5, PlayerPrefs.GetInt("StatstotalMedals"));
        // vanishNotEnough closes the not-enough popup.
        MenuScene.Call("ShopManagerNew.vanishNotEnough");
        Assert.False(shop.notEnoughMedals.activeSelf);
    }

    [Fact]
    public void AStatPastItsLastUpgradeCannotBeUpgradedAgain()
    {
        ShopManagerNew shop = OpenShop();
        int max = shop.scrollItems[0].weapon.maxUpgrades;
        // Range is one below the maximum, damage is at it and accuracy is past it.
        PlayerPrefs.SetInt("WeaponLevelMp5k_Range", max - 1);
        PlayerPrefs.SetInt("WeaponLevelMp5k_Damage", max);
        PlayerPrefs.SetInt("WeaponLevelMp5k_Accuracy", max + 1);

        // PreviewUpdated reads the levels again; only a stat below its maximum keeps an active
        // button.
        MenuScene.Call("ShopManagerNew.PreviewUpdated");

        Assert.True(shop.rangeUpgradeButton.interactable);
        Assert.False(shop.damageUpgradeButton.interactable);
        Assert.False(shop.accuracyUpgradeButton.interactable);
    }
}
