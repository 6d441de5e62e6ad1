/*
 * Loads the menu with the store, ad and sign-in services reset and presses the menu's own buttons
 * through Commands.Call. It then checks store popups, starter-pack timers, rewarded-ad credits and
 * sign-in prefs. A fresh menu starts with 7 medals, 350 cash and 3 grenades, and the asserts use
 * these as the baseline no purchase or failed ad may change. LoadMenu resets the three services
 * before loading, so the menu is set up against fresh service state.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>The menu's store, starter pack, rewarded-ad offer and sign-in, run through the menu's own buttons.</summary>
public class StoreTests : GameTest
{
    /// <summary>
    /// Product ids as sent to the purchase button.
    /// </summary>
    const string Medals = "com.dorradex.thegreatarmy.medals.small";
    const string StarterPack = "com.dorradex.thegreatarmy.starterpack";

    /// <summary>
    /// Looked up on each use, so the property finds the IAP of whichever menu was loaded last.
    /// </summary>
    static IAP Store { get { return Object.FindObjectOfType<IAP>(); } }
    static GameStatisticsManager Stats { get { return GameStatisticsManager.Instance; } }

    static void LoadMenu()
    {
        StoreService.Reset();
        AdService.Reset();
        SignInService.Reset();
        Load("Menu 1", 2);
    }

    /// <summary>The store is set up once a run: back from a mission, the menu's store still shows its prices and its answers.</summary>
    [Fact]
    public void TheStoreShowsTheStoresPricesAndAPurchaseButtonOnlyAsksTheStore()
    {
        LoadMenu();
        // A mission runs between two menu loads, so the store's prices are checked after returning
        // from it.
        Mission.Start(GameState.AllMissions.k_Peochar_M1);
        Load("Menu 1", 2);
        Commands.Call("IAP.ShowIAPMenu", null);
        // The price text is the store's price, two spaces, then the currency code; 0.99m.ToString
        // formats the number in the current culture.
        Assert.Equal(0.99m.ToString() + "  USD", Store.medalsSmall.text);
        Assert.True(Store.medalsSmall.gameObject.activeInHierarchy);

        // The store answers the purchase with a failure, so medals stay at 7.
        Commands.Call("IAP.PurchaseItemButton", Medals);

        Assert.True(Store.purchaseFailedObj.activeSelf);
        Assert.Equal("Purchase Failed!", Store.purchaseFailedText.text);
        Assert.Equal(7, Stats.totalMedals);
    }

    /// <summary>The store stand-in's receipts never validate, as no key is held: a completed purchase grants nothing.</summary>
    [Fact]
    public void NoPurchaseGrantsWithoutAReceiptTheValidatorAccepts()
    {
        LoadMenu();

        Commands.Call("IAP.PurchaseItemButton", StarterPack);
        // Bought outside the store's screen, the pack's answer shows all the same.
        Assert.True(Store.purchaseFailedObj.activeInHierarchy);
        // The store completes the purchase, and a frame later the receipt check fails.
        StoreService.ActiveController.CompletePurchaseForTest(StarterPack);
        Host.RunFrames(1);

        Assert.Equal("Validation Error!", Store.purchaseFailedText.text);
        // Medals, cash, grenades, the pack's weapon and the pack flag all keep their starting
        // values.
        Assert.Equal(7, PlayerPrefs.GetInt("StatstotalMedals"));
        Assert.Equal(350, PlayerPrefs.GetInt("StatstotalCash"));
        Assert.Equal(3, PlayerPrefs.GetInt("Grenades"));
        Assert.Equal(0, PlayerPrefs.GetInt("WeaponPurchasedM1911S"));
        Assert.Equal(0, PlayerPrefs.GetInt("StarterPack"));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, false)]
    [InlineData(RuntimePlatform.IPhonePlayer, true)]
    public void RestoreIsOfferedOnIPhoneOnlyAndRestoresNothingUnpaid(RuntimePlatform platform, bool offered)
    {
        // The platform is set before the menu loads.
        Application.platform = platform;
        LoadMenu();

        Commands.Call("IAP.RestorePurchases", null);
        Host.RunFrames(1);

        // The restore button is shown only on iPhone, and restoring credits nothing.
        Assert.Equal(offered, Store.restoreButton.activeSelf);
        Assert.Equal(7, Stats.totalMedals);
        Assert.Equal(350, Stats.totalCash);
    }

    [Fact]
    public void TheStarterPackCountsDownUntilClosedAndThenStaysHidden()
    {
        LoadMenu();
        var pack = Object.FindObjectOfType<StarterPackManager>();
        // A new offer shows 2 days 23:59 and some seconds; the seconds are not checked.
        Assert.StartsWith("2 Days 23:59:", pack.expTimer.text);

        // Opens the pack's dialogue, and closing it saves StarterPack as 1.
        Commands.Call("StarterPackManager.starterBtnClick", "true");
        Assert.True(pack.starterDialogue.activeSelf);
        Commands.Call("StarterPackManager.Close", null);
        Host.RunFrames(1);

        Assert.Equal(1, PlayerPrefs.GetInt("StarterPack"));
        // After a reload the starter button stays hidden.
        Load("Menu 1", 2);
        Assert.False(Object.FindObjectOfType<StarterPackManager>().starterBtn.activeSelf);
    }

    [Fact]
    public void OnItsLastDayTheStarterPackCountsDownTheHoursLeft()
    {
        // Marks an offer as already timed, with its expiry 5 h ahead in invariant-culture text.
        PlayerPrefs.SetInt("StarterPackTime", 1);
        PlayerPrefs.SetString("ExpiryDate", System.DateTime.Now.AddHours(5).ToString(System.Globalization.CultureInfo.InvariantCulture));

        LoadMenu();

        // 5 h less the moments since the expiry was set shows as 0 days 04:59.
        Assert.StartsWith("0 Days 04:59:", Object.FindObjectOfType<StarterPackManager>().expTimer.text);
    }

    [Fact]
    public void AStarterPackOfferFoundExpiredAtLoadIsMarkedSeen()
    {
        PlayerPrefs.SetInt("StarterPackTime", 1);
        // An expiry a minute in the past, found at load, sets StarterPack to 1 and hides the
        // button.
        PlayerPrefs.SetString("ExpiryDate", System.DateTime.Now.AddMinutes(-1).ToString(System.Globalization.CultureInfo.InvariantCulture));

        LoadMenu();

        Assert.Equal(1, PlayerPrefs.GetInt("StarterPack"));
        Assert.False(Object.FindObjectOfType<StarterPackManager>().starterBtn.activeSelf);
    }

    /// <summary>
    /// The not-enough popup of a weapon too dear offers a rewarded ad for the reward in the currency the weapon costs (dimmed
    /// with no ad ready): watched to the end it credits it (tile 3 cash, tile 8 medals); skipped, or with no ad ready,
    /// nothing, and without an ad the popup stays.
    /// </summary>
    [Theory]
    [InlineData(3, true, ShowResult.Finished, 365, 7)]
    [InlineData(8, true, ShowResult.Finished, 350, 9)]
    [InlineData(3, true, ShowResult.Skipped, 350, 7)]
    [InlineData(3, false, ShowResult.Finished, 350, 7)]
    public void AWatchedAdCreditsTheCurrencyAWeaponTooDearLacks(int tile, bool ready, ShowResult result, int cash, int medals)
    {
        // Skips the shop tutorial so that the shop opens directly.
        PlayerPrefs.SetInt("ShopTutorial", 1);
        LoadMenu();
        // Whether a video is ready and how it ends are set for the rewardedVideo placement alone.
        AdService.SetReady("rewardedVideo", ready);
        AdService.SetResult("rewardedVideo", result);
        Commands.Call("ShopManagerNew.ShowShopMenu", null);
        for (int i = 0; i < tile; i++) Commands.Call("ShopManagerNew.NextWeapon", null);
        // Trying to buy the tile's weapon opens the not-enough popup.
        Commands.Call("ShopManagerNew.ConfirmPurchasePopup", "0");
        ShopManagerNew shop = Object.FindObjectOfType<ShopManagerNew>();
        var notEnough = shop.notEnoughMedals;
        Assert.True(notEnough.activeSelf);
        GameObject offer = tile == 3 ? shop.cashButtonsInPopup[0] : shop.medalButtonsInPopup[0];
        Assert.True(offer.activeInHierarchy);
        // The offer is 15 cash for tile 3 and 2 medals for tile 8; the other currency's button is
        // hidden.
        Assert.Equal(tile == 3 ? "15" : "2", offer.GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.False((tile == 3 ? shop.medalButtonsInPopup[0] : shop.cashButtonsInPopup[0]).activeSelf);
        // With no ad ready the offer is dimmed to half alpha.
        Assert.Equal(ready ? 1f : 0.5f, offer.GetComponent<UnityEngine.UI.Image>().color.a);

        Commands.Call("ShopManagerNew.ShowRewardedAdIfAvailable", null);

        Assert.Equal(ready ? new[] { "rewardedVideo" } : new string[0], AdService.Shown);
        // A finished ad adds the reward: 350 + 15 = 365 cash, or 7 + 2 = 9 medals, in both the
        // stats and the prefs.
        Assert.Equal(cash, Stats.totalCash);
        Assert.Equal(cash, PlayerPrefs.GetInt("StatstotalCash"));
        Assert.Equal(medals, PlayerPrefs.GetInt("StatstotalMedals"));
        // The popup closes only when an ad was shown; with no ad ready it stays open.
        Assert.Equal(!ready, notEnough.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SigningInSavesTheSignedInPlayersNameForTheLeaderboard(bool signedIn)
    {
        LoadMenu();
        SignInService.Outcome = signedIn;
        SignInService.UserName = "Alice";

        // On success the player's name is saved, the name-input flag is set, and the user id
        // becomes the name followed by the device's unique id.
        Commands.Call("GooglePlayServicesManager.Login", "false");

        Assert.Equal(signedIn ? "Alice" : "", PlayerPrefs.GetString("userNameGooglePlay"));
        Assert.Equal(signedIn ? 1 : 0, PlayerPrefs.GetInt("InputNameUser"));
        // A failed sign-in leaves all three prefs empty or 0.
        Assert.Equal(signedIn ? "Alice" + SystemInfo.deviceUniqueIdentifier : "", PlayerPrefs.GetString(TournamentManager.userID));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SigningUpForTheTournamentSavesItsIdOrShowsTheConnectionError(bool signedIn)
    {
        LoadMenu();
        SignInService.Outcome = signedIn;

        // A successful sign-up saves the tournament id "Endless" and shows the joined view; a
        // failure shows the connection error instead.
        Commands.Call("GooglePlayServicesManager.LoginTournament", null);

        TournamentManager tournament = TournamentManager.Instance;
        Assert.Equal(signedIn ? "Endless" : "", PlayerPrefs.GetString(TournamentManager.tournamentID));
        Assert.Equal(signedIn, tournament.participatedObj.activeSelf);
        Assert.Equal(!signedIn, tournament.connectionErrorObj.activeSelf);
        // The loading view is hidden in both cases.
        Assert.False(tournament.loadingObj.activeSelf);
    }
}
