/*
 * Exercises the main menu scene "Menu 1" through the same named commands its buttons send, then
 * checks panels, texts, progress images and saved prefs. MenuScene gathers the shared helpers: Get
 * finds a component, At finds an object by hierarchy path, Call invokes a command by name, and
 * RecordSceneLoads replaces the host's scene builder so requested scenes are logged. Tests seed
 * PlayerPrefs either before Load, when the menu must read them at start, or after it, when a panel
 * reads them as it opens. Some tests also play missions through Mission and come back through the
 * in-game menu command.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the menu tests share: objects of "Menu 1" by path, and the scenes the game asks for.</summary>
public static class MenuScene
{
    /// <summary>
    /// Returns the first active object of type T that Unity finds, or null when there is none.
    /// </summary>
    public static T Get<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    /// <summary>A scene object by its path from the root, active or not.</summary>
    public static GameObject At(string path) { return SceneTable.FindPath(path); }

    /// <summary>Every scene name the game asks the player to load from now on. The next scene is another
    /// area's, so it is only noted and the menu stays.</summary>
    public static List<string> RecordSceneLoads()
    {
        var asked = new List<string>();
        // The lambda captures asked, so the list returned to the test keeps growing with every
        // later request.
        Host.SceneBuilder = name => { asked.Add(name); return null; };
        return asked;
    }

    /// <summary>
    /// The argument travels as text, so tests pass mission and chapter numbers as strings.
    /// </summary>
    public static void Call(string method, string argument = null) { Commands.Call(method, argument); }
}

public class MenuTests : GameTest
{
    /// <summary>
    /// Mission 1 is chapter 0's first mission and opens through GameIntro; mission 5 is chapter 1's
    /// first, at index 0 of its list, and opens through MissionIntro.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 0, "Air Assault", "GameIntro")]
    [InlineData(5, 1, 0, "Strike and Prevail", "MissionIntro")]
    public void BrowsingChaptersAndMissionsThenPlayingOneLoadsItsIntro(int mission, int chapter, int index, string title, string intro)
    {
        Load("Menu 1", 2);
        // Recording starts only after the menu is loaded, so the menu's own load is not in the
        // list.
        List<string> asked = MenuScene.RecordSceneLoads();

        MenuScene.Call("LevelManager.OpenChapterSelection");
        MenuScene.Call("LevelManager.SelectChapter", chapter.ToString());
        MenuScene.Call("LevelManager.OpenMissionSelection");
        MenuScene.Call("LevelManager.SelectMission", mission.ToString());
        MenuScene.Call("LevelManager.PlayLevel", mission.ToString());
        // Time is run forward so the delayed load request reaches the recorder before the checks.
        Host.RunSeconds(1.5f);

        LevelManager levels = MenuScene.Get<LevelManager>();
        Assert.True(MenuScene.At("Missions").activeSelf);
        Assert.True(MenuScene.At("Missions/Levels/Chapter" + chapter).activeSelf);
        Assert.Equal(title, levels.missionTitle.text);
        Assert.Equal("SELECT MISSION", levels.titleText.text);
        Assert.Equal(chapter, PlayerPrefs.GetInt("lastSelectedChapter"));
        Assert.Equal(mission, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal((GameState.AllMissions)mission, GameState.GetInstance.currentMission);
        // The selected mission's progress bar must be full and its holder shown.
        Assert.True(levels.progressBar[chapter][index].fillAmount >= 1f);
        Assert.True(levels.progressBar[chapter][index].transform.parent.gameObject.activeSelf);
        // Exactly one scene is asked for, and it is the intro that mission uses.
        Assert.Equal(new[] { intro }, asked);
    }

    [Fact]
    public void TheMenuReopensTheLastChapterAndScrollsToTheLastCompletedMission()
    {
        // Both prefs are set before Load because the menu reads them as it starts.
        PlayerPrefs.SetInt("lastSelectedChapter", 2);
        PlayerPrefs.SetInt("MissionsCompleted", 10);
        Load("Menu 1", 2);

        LevelManager levels = MenuScene.Get<LevelManager>();
        Assert.Equal(2, levels.selectedChapter);
        Assert.False(MenuScene.At("Missions/Levels/Chapter0").activeSelf);
        Assert.True(MenuScene.At("Missions/Levels/Chapter2").activeSelf);
        Assert.Equal("Defense of Ladha Fort", levels.chapterTitle.text);
        // 10 missions completed: the list shows the tenth.
        Assert.Equal(10, levels.levelIndex);
        // At the tenth entry the list can step back but not forward.
        Assert.True(levels.prevBtnGun.activeSelf);
        Assert.False(levels.nextBtnGun.activeSelf);
    }

    [Fact]
    public void MissionListShowsLocksCompletedMarksAndStarsFromThePrefs()
    {
        Load("Menu 1", 2);
        // These prefs are set after Load because the mission list reads them only when
        // OpenMissionSelection runs.
        PlayerPrefs.SetInt("MissionsCompleted", 2);
        PlayerPrefs.SetInt("MissionUnlockedNumber2", 1);
        PlayerPrefs.SetInt("rewardsHeroic3", 2);

        MenuScene.Call("LevelManager.OpenMissionSelection");

        // With MissionsCompleted at 2, M1 to M3 are open and M4 is locked; chapter 1's first
        // mission, M5, also stays locked.
        for (int n = 1; n <= 4; n++) Assert.Equal(n > 3, MenuScene.At("Missions/Levels/Chapter0/M" + n + "/Lock").activeSelf);
        Assert.True(MenuScene.At("Missions/Levels/Chapter1/M5/Lock").activeSelf);
        // Only missions within the completed count carry the completed mark: M2 does, M3 does not.
        Assert.True(MenuScene.At("Missions/Levels/Chapter0/M2/Completed").activeSelf);
        Assert.False(MenuScene.At("Missions/Levels/Chapter0/M3/Completed").activeSelf);
        // rewardsHeroic3 set to 2 of 3 stars gives a fill of 2/3, compared to three decimal
        // places.
        Assert.Equal(2f / 3f, MenuScene.At("Missions/Levels/Chapter0/M3/Stars").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(0f, MenuScene.At("Missions/Levels/Chapter0/M1/Stars").GetComponent<Image>().fillAmount);
    }

    /// <summary>
    /// The heroic total is 3 from mission 1 plus stars - 3 from mission 2: 5 keeps chapter 1
    /// locked, 6 opens it, and 12 opens chapter 2 as well.
    /// </summary>
    [Theory]
    [InlineData(5, false, true)]
    [InlineData(6, true, true)]
    [InlineData(12, true, false)]
    public void ChaptersUnlockWithTheStarsOfTheCurrentMode(int stars, bool chapter1Open, bool chapter2Locked)
    {
        PlayerPrefs.SetInt("rewardsHeroic1", 3);
        PlayerPrefs.SetInt("rewardsHeroic2", stars - 3);
        Load("Menu 1", 2);

        MenuScene.Call("LevelManager.OpenChapterSelection");

        Assert.Equal(chapter1Open, MenuScene.At("Chapters/Chapter1").GetComponent<ChapterButton>().normalState.activeSelf);
        Assert.Equal(chapter2Locked, MenuScene.At("Chapters/Chapter2").GetComponent<ChapterButton>().lockedState.activeSelf);
        // ChapterCheckLockedWarning(1) must be true exactly when chapter 1 is still locked.
        Assert.Equal(!chapter1Open, MenuScene.Get<LevelManager>().ChapterCheckLockedWarning(1));
        // Legendary stars are counted apart, so every chapter but the first is locked there.
        MenuScene.Call("LevelManager.SwitchToLegendary");
        Assert.True(MenuScene.At("Chapters/Chapter1").GetComponent<ChapterButton>().lockedState.activeSelf);
    }

    [Fact]
    public void LegendaryModePlaysAMissionAfterTheHeroicLevelsAndHeroicModeComesBack()
    {
        Load("Menu 1", 2);
        List<string> asked = MenuScene.RecordSceneLoads();

        // Switching modes records the mode name in GameState and swaps the heroic level list for
        // the legendary one.
        MenuScene.Call("LevelManager.SwitchToLegendary");
        Assert.Equal("Legendary", GameState.GetInstance.currentGameMode);
        Assert.True(MenuScene.At("Missions/Legendary").activeSelf);
        Assert.False(MenuScene.At("Missions/Levels").activeSelf);

        MenuScene.Call("LevelManager.OpenMissionStatement", "2");
        Host.RunSeconds(1.5f);

        // Legendary missions are saved after the heroic ones: legendary 2 stores currentLevel as 2
        // + totalMissionsHeroic, while currentMission is the same enum value as heroic mission 2.
        Assert.Equal(2 + GameState.GetInstance.totalMissionsHeroic, PlayerPrefs.GetInt("currentLevel"));
        Assert.Equal(GameState.AllMissions.k_Peochar_M2, GameState.GetInstance.currentMission);
        Assert.True(MenuScene.At("Missions/Legendary/L2/Progress/Bar").GetComponent<Image>().fillAmount >= 1f);
        Assert.Equal(new[] { "MissionIntro" }, asked);

        MenuScene.Call("LevelManager.SwitchToHeroic");
        Assert.Equal("Heroic", GameState.GetInstance.currentGameMode);
        Assert.True(MenuScene.At("Missions/Levels").activeSelf);
        Assert.False(MenuScene.At("Missions/Legendary").activeSelf);
    }

    [Fact]
    public void OnlyTheFirstMissionPickStartsALoad()
    {
        Load("Menu 1", 2);
        List<string> asked = MenuScene.RecordSceneLoads();

        // A second pick made before the first has loaded is ignored: currentLevel keeps 3 and only
        // one scene is asked for.
        MenuScene.Call("LevelManager.OpenMissionStatement", "3");
        MenuScene.Call("LevelManager.OpenMissionStatement", "4");
        Host.RunSeconds(1.5f);

        Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
        Assert.Single(asked);
    }

    /// <summary>
    /// The off value differs per setting: music is saved as 2, the helicopter and fire settings as
    /// 0. A second press must restore whatever value was there at load.
    /// </summary>
    [Theory]
    [InlineData("SettingsManager.MusicOnOff", "music", 2)]
    [InlineData("SettingsManager.HeliControlJoystickOrGyroscope", "gyroScope", 0)]
    [InlineData("SettingsManager.HeliControlAutoOrGuided", "guided", 0)]
    [InlineData("SettingsManager.AutoFireOnOff", "autofire", 0)]
    public void SettingsTogglesSaveTheirChoice(string button, string key, int off)
    {
        Load("Menu 1", 2);
        int on = PlayerPrefs.GetInt(key);

        MenuScene.Call(button);
        Assert.Equal(off, PlayerPrefs.GetInt(key));
        MenuScene.Call(button);
        Assert.Equal(on, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void SoundOffIsSavedShowsItsIconAndSilencesTheMenuClick()
    {
        Load("Menu 1", 2);
        SettingsManager settings = MenuScene.Get<SettingsManager>();
        int on = PlayerPrefs.GetInt("soundfx");

        MenuScene.Call("SettingsManager.SoundOnOff");
        // The click after muting must not start the GUIManager's AudioSource.
        MenuScene.Call("GUIManager.ButtonClick");

        // Sound off is saved as 2, like music.
        Assert.Equal(2, PlayerPrefs.GetInt("soundfx"));
        Assert.True(settings.soundOffTexture.activeSelf);
        Assert.False(settings.soundOnTexture.activeSelf);
        Assert.False(MenuScene.Get<GUIManager>().GetComponent<AudioSource>().isPlaying);
        MenuScene.Call("SettingsManager.SoundOnOff");
        Assert.Equal(on, PlayerPrefs.GetInt("soundfx"));
        Assert.True(settings.soundOnTexture.activeSelf);
    }

    /// <summary>
    /// Saved quality 0 switches to pref 1 and quality level 0 with the high-to-low text; saved 1
    /// switches to pref 0 and level 1, so the pref and the level run opposite ways.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 0, "Optimizing Graphics from high to low...")]
    [InlineData(1, 0, 1, "Optimizing Graphics from low to high...")]
    public void GraphicsChangeIsAppliedBehindTheLoadingPanelThenTheSettingsClose(int saved, int quality, int level, string message)
    {
        PlayerPrefs.SetInt("Quality", saved);
        Load("Menu 1", 2);
        SettingsManager settings = MenuScene.Get<SettingsManager>();
        // The settings panel is opened and the main GUI hidden by hand, so the test can see
        // backToMainMenu reverse both.
        settings.settingspanel.SetActive(true);
        MenuScene.Get<GUIManager>().mainGui.SetActive(false);

        MenuScene.Call("SettingsManager.GraphicsHighLow");
        MenuScene.Call("SettingsManager.backToMainMenu");
        // The loading panel is up straight after leaving settings; the quality change and the
        // closing follow within the 1.2 seconds run next.
        Assert.True(settings.loadingPanel.activeSelf);
        Host.RunSeconds(1.2f);

        Assert.Equal(quality, PlayerPrefs.GetInt("Quality"));
        Assert.Equal(level, QualitySettings.GetQualityLevel());
        Assert.Equal(message, settings.loadingText.text);
        Assert.False(settings.loadingPanel.activeSelf);
        Assert.False(settings.settingspanel.activeSelf);
        Assert.True(MenuScene.Get<GUIManager>().mainGui.activeSelf);
    }

    [Fact]
    public void SensitivitySlidersAreSavedAndComeBackOnTheNextVisit()
    {
        Load("Menu 1", 2);
        SensitivityManager sensitivity = MenuScene.Get<SensitivityManager>();
        // 2.5 is the slider's value on a fresh save.
        Assert.Equal(2.5f, sensitivity.senSlider.value);

        sensitivity.senSlider.value = 4f;
        sensitivity.gyroSlider.value = 70f;
        sensitivity.enginePowerSlider.value = 20f;
        // Slider values are stored only by SetSensitivities; reloading the menu then shows whether
        // they are read back.
        MenuScene.Call("SensitivityManager.SetSensitivities");
        Load("Menu 1", 2);

        sensitivity = MenuScene.Get<SensitivityManager>();
        Assert.Equal(4f, PlayerPrefs.GetFloat("Sensitivity"));
        Assert.Equal(70f, sensitivity.gyroSlider.value);
        Assert.Equal(20f, sensitivity.enginePowerSlider.value);
    }

    [Fact]
    public void ChoosingALanguageTranslatesTheMenuAndClosesTheFirstTimeOverlay()
    {
        Load("Menu 1", 2);
        // On a fresh save the language chooser overlay is open at start.
        Assert.True(MenuScene.At("Menu/LanguageSelection").activeSelf);
        MenuScene.Call("SettingsManager.LanguagesButtonTap");

        // The language button's call passes its label.
        MenuScene.Call("SettingsManager.selectLanguage", "@Settings/Languages/French/Name");
        // UpdateLanguage applies the chosen language, and opening chapter selection then redraws
        // the title in it.
        MenuScene.Call("ChangeLanguage.UpdateLanguage");
        MenuScene.Call("LevelManager.OpenChapterSelection");

        Assert.Equal("French", I2.Loc.LocalizationManager.CurrentLanguage);
        Assert.Equal("Choisir la mission", GameState.GetInstance.GetLocalizedString("Select Mission", I2.Loc.LocalizationManager.CurrentLanguage));
        Assert.Equal("CHOISIR LE CHAPITRE", MenuScene.Get<LevelManager>().titleText.text);
        Assert.False(MenuScene.At("Menu/LanguageSelection").activeSelf);
        Assert.False(MenuScene.At("Menu/LanguageBlocker").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("firstTimeLanguage"));
        Language french = MenuScene.At("Settings/Languages/French").GetComponent<Language>();
        Language english = MenuScene.At("Settings/Languages/English").GetComponent<Language>();
        Assert.True(french.selectedImage.gameObject.activeSelf);
        Assert.False(french.unselectedImage.gameObject.activeSelf);
        Assert.False(english.selectedImage.gameObject.activeSelf);
        Assert.True(english.unselectedImage.gameObject.activeSelf);

        // Playing a mission and reloading the menu checks that the language and the closed overlay
        // survive the round trip.
        Mission.Start(GameState.AllMissions.k_Peochar_M1);
        Load("Menu 1", 2);
        Assert.Equal("French", I2.Loc.LocalizationManager.CurrentLanguage);
        Assert.False(MenuScene.At("Menu/LanguageSelection").activeSelf);
        Assert.False(MenuScene.At("Menu/LanguageBlocker").activeSelf);
    }

    [Fact]
    public void RightToLeftTextComesShapedForDisplayAndAnUnknownTermAsGiven()
    {
        Load("Menu 1", 2);

        string arabic = GameState.GetInstance.GetLocalizedString("Select Mission", "Arabic");
        Assert.NotEmpty(arabic);
        // Every letter must fall in the Unicode Arabic presentation forms, U+FB50 to U+FEFF, the
        // joined glyph shapes used for display, not in the base Arabic letter block.
        Assert.All(arabic.Where(char.IsLetter), c => Assert.InRange(c, '\uFB50', '\uFEFF'));
        // An unknown term comes back unchanged in any language.
        Assert.Equal("No such term.", GameState.GetInstance.GetLocalizedString("No such term.", "French"));
    }

    /// <summary>The localization table as the game's own exporter writes it, blank lines at its end, reads back.</summary>
    [Fact]
    public void TheGamesOwnLocalizationExportReadsBack()
    {
        // The old root is put back in finally so that later tests read the normal table.
        string resources = Resources.Root;
        // Pointing dataPath at the test folder makes the exporter's output land in
        // dataFolder/Resources, which is read back below.
        Application.dataPath = dataFolder;
        Directory.CreateDirectory(Path.Combine(dataFolder, "Resources"));
        // One localized object with a known term gives the export a single row.
        new GameObject("Title").AddComponent<I2.Loc.Localize>().Term = "Select Mission";
        new GameObject("Exporter").AddComponent<LocalizationCSVGenerator>();
        // One frame lets the exporter run.
        Host.RunFrames(1);
        try
        {
            Resources.Root = Path.Combine(dataFolder, "Resources");
            // Single also fails if the blank lines at the end of the file are read as extra rows.
            Assert.Equal("Choisir la mission", Assert.Single(PRIDERIX_CSVReader.Read("YALGHARLocalizationFile"))["French"]);
        }
        finally { Resources.Root = resources; }
    }

    /// <summary>
    /// A device language with no mapping here, Korean, falls back to English.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.German, "German")]
    [InlineData(SystemLanguage.Arabic, "Arabic")]
    [InlineData(SystemLanguage.Korean, "English")]
    public void TheMenuStartsInTheDevicesLanguage(SystemLanguage device, string language)
    {
        SystemLanguage before = Application.systemLanguage;
        try
        {
            // The device language is restored in finally so it does not carry over into other
            // tests.
            Application.systemLanguage = device;
            Load("SplashScene", 600);
            Assert.Equal(language, I2.Loc.LocalizationManager.CurrentLanguage);
        }
        finally { Application.systemLanguage = before; }
    }

    [Fact]
    public void ProfileShowsTheAwardsWonAndThePlayersName()
    {
        // The expected objects follow these counts: GoldenStripe 2 shows goldenStripTwice,
        // RedStripe 1 and Sitara_e_Basalat 3 show none of their objects, and Tamgha_e_Basalat 0
        // shows tamghaBasalat.
        Hashtable rewards = new Hashtable { { "RedStripe", 1 }, { "GoldenStripe", 2 }, { "Sitara_e_Basalat", 3 }, { "Tamgha_e_Basalat", 0 }, { "CommendationCard", 0 }, { "ImtiaziSanad", 0 } };
        GameState.GetInstance.SaveRewards(rewards);
        PlayerPrefs.SetString("userNameGooglePlay", "Hawk");
        Load("Menu 1", 2);

        RewardAllocationSystem profile = MenuScene.Get<RewardAllocationSystem>();
        Assert.Equal("Hawk", profile.username.text);
        Assert.False(profile.redStrip.activeSelf);
        Assert.False(profile.redStripTwice.activeSelf);
        Assert.False(profile.goldenStrip.activeSelf);
        Assert.True(profile.goldenStripTwice.activeSelf);
        Assert.False(profile.sitaraBasalat.activeSelf);
        Assert.False(profile.sitaraBasalatTwice.activeSelf);
        Assert.True(profile.tamghaBasalat.activeSelf);
    }

    [Fact]
    public void FeedbackPopupSendsAMailAndIsNotOfferedAgain()
    {
        Load("Menu 1", 2);
        RatePopUpScript rate = MenuScene.Get<RatePopUpScript>();

        MenuScene.Call("RatePopUpScript.ShowEnjoyGamePopup");
        Assert.True(rate.GetComponent<Image>().enabled);
        MenuScene.Call("RatePopUpScript.ShowFeedbackPopup");
        MenuScene.Call("RatePopUpScript.FeedBackYesPressed");

        // The mail link must carry the support address and the subject, and no '+' may appear, so
        // spaces are not written as plus signs.
        Assert.StartsWith("mailto:" + GameState.GetInstance.supportEmail + "?subject=FEEDBACK", Application.lastOpenedURL);
        Assert.DoesNotContain("+", Application.lastOpenedURL);
        Assert.False(rate.feedbackPopup.activeSelf);
        // With missionsSucceeded at 2, CheckAndShowPopup still returns false once feedback has
        // been sent.
        PlayerPrefs.SetInt("missionsSucceeded", 2);
        Assert.False(rate.CheckAndShowPopup());
    }

    /// <summary>
    /// Makes a shop item the event system's current selection, which is what PreviewSelected acts
    /// on.
    /// </summary>
    static void PickInShop(int index)
    {
        ShopManagerNew shop = MenuScene.Get<ShopManagerNew>();
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(shop.scrollItems[index].gameObject);
        MenuScene.Call("ShopManagerNew.PreviewSelected");
    }

    [Fact]
    public void ShopTutorialEquipsBothGunsThenStartsTheTrainingTutorial()
    {
        Load("Menu 1", 2);
        List<string> asked = MenuScene.RecordSceneLoads();
        MenuTutorialManager tutorial = MenuScene.Get<MenuTutorialManager>();
        ShopManagerNew shop = MenuScene.Get<ShopManagerNew>();
        // The tutorial's next pointer stays hidden until the shop part is done.
        Assert.False(tutorial.nextTrans.gameObject.activeSelf);

        MenuScene.Call("GUIManager.showWeapons");
        // While the tutorial runs the store button is disabled, and HideShopMenu leaves the shop
        // panel open.
        Assert.False(shop.storeButton.interactable);
        MenuScene.Call("ShopManagerNew.HideShopMenu");
        Assert.True(shop.shopPanelObj.activeSelf);

        // Picking item 1 first is out of order, so the tutorial stays at shop_opened.
        PickInShop(1);
        Assert.Equal(ShopManagerNew.TutorialState.shop_opened, shop.tutorialState);
        PickInShop(0);
        MenuScene.Call("ShopManagerNew.ConfirmPurchasePopup", "0");
        // Two frames let the confirmation finish before the checks.
        Host.RunFrames(2);

        Assert.Equal(ShopManagerNew.TutorialState.primary_confirmed, shop.tutorialState);
        Assert.Equal(1, PlayerPrefs.GetInt("weapon0"));
        // After the primary gun the menu tutorial is at its third shop event.
        Assert.Equal(3, tutorial.shopEventNumber);
        Assert.True(tutorial.primaryImage.enabled);
        Assert.Equal((int)shop.scrollItems[0].weapon.usedGameIndex, PlayerPrefs.GetInt("primaryWeaponGun"));

        PickInShop(1);
        MenuScene.Call("ShopManagerNew.ConfirmPurchasePopup", "0");
        Host.RunFrames(2);

        // Confirming the second gun ends the shop part: ShopTutorial is saved, the store button is
        // enabled again and the Tutorial scene is asked for.
        Assert.Equal(ShopManagerNew.TutorialState.shop_closed, shop.tutorialState);
        Assert.Equal(1, PlayerPrefs.GetInt("weapon1"));
        Assert.Equal(1, PlayerPrefs.GetInt("ShopTutorial"));
        Assert.Equal(1, tutorial.ShopTut);
        Assert.True(tutorial.nextTrans.gameObject.activeSelf);
        Assert.True(shop.storeButton.interactable);
        Assert.Equal((int)shop.scrollItems[1].weapon.usedGameIndex, PlayerPrefs.GetInt("secWeaponGun"));
        Assert.True(GameState.GetInstance.isInTutorial);
        Assert.Equal(GameState.AllMissions.k_Tutorial, GameState.GetInstance.currentMission);
        Assert.Equal(new[] { "Tutorial" }, asked);
    }

    [Fact]
    public void TheWonTrainingLeadsTheMenuTutorialToTheMapAndOpeningItCompletesTheTutorial()
    {
        PlayerPrefs.SetInt("ShopTutorial", 1);
        // ShopTutorial is preset so the menu tutorial counts the shop part as done; winning the
        // training saves TrainingDone.
        Mission.Start(GameState.AllMissions.k_Tutorial);
        Mission.Win();
        Assert.Equal(1, PlayerPrefs.GetInt("TrainingDone"));

        // The in-game menu command returns to the menu, which must resume at the map step with the
        // fade shown.
        Commands.Call("GUIManagerInGame.Menu", null);
        Host.RunFrames(2);
        MenuTutorialManager tutorial = MenuScene.Get<MenuTutorialManager>();
        Assert.Equal(1, tutorial.trainTut);
        Assert.Equal(0, tutorial.compTut);
        Assert.True(tutorial.fade.gameObject.activeSelf);

        // Opening chapter selection is the last tutorial step: it saves TutorialComplete and hides
        // the fade.
        MenuScene.Call("LevelManager.OpenChapterSelection");
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialComplete"));
        Assert.Equal(1, tutorial.compTut);
        Assert.False(tutorial.fade.gameObject.activeSelf);
    }

    /// <summary>
    /// Two legendary wins (killed by head shots: two stars each) show their stars in the legendary list and count for
    /// its chapter locks; the menu they return to is the heroic list, in heroic mode.
    /// </summary>
    [Fact]
    public void LegendaryWinsShowTheirStarsCountForTheChapterLockAndTheMenuComesBackHeroic()
    {
        Load("Menu 1", 2);
        foreach (int mission in new[] { 2, 10 })
        {
            MenuScene.Call("LevelManager.SwitchToLegendary");
            MenuScene.Call("LevelManager.OpenMissionStatement", mission.ToString());
            // missionsList is zero-based, so mission n is entry n - 1.
            Mission.Start(MissionDetails.GetInstance.missionsList[mission - 1].enumValue);
            Mission.Win(head: true);
            Commands.Call("GUIManagerInGame.Menu", null);
            Host.RunFrames(2);
            Assert.Equal("Heroic", GameState.GetInstance.currentGameMode);
            Assert.True(MenuScene.At("Missions/Levels").activeSelf);
        }

        MenuScene.Call("LevelManager.SwitchToLegendary");
        Assert.Equal(2f / 3f, MenuScene.At("Missions/Legendary/L2/Stars").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(2f / 3f, MenuScene.At("Missions/Legendary/L10/Stars").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(0f, MenuScene.At("Missions/Legendary/L3/Stars").GetComponent<Image>().fillAmount);
        MenuScene.Call("LevelManager.SelectChapter", "1");
        MenuScene.Call("LevelManager.OpenMissionSelection");
        // The two wins give 2 + 2 = 4 of the 6 legendary stars chapter 1 needs.
        Assert.Equal("4 / 6", MenuScene.Get<LevelManager>().chapterLockText.text);
    }

    /// <summary>
    /// Shop alone reaches step 2, shop and training step 3, and all three flags step 4.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 0, 2)]
    [InlineData(1, 1, 0, 3)]
    [InlineData(1, 1, 1, 4)]
    public void MenuTutorialResumesAtTheStepTheSavedFlagsReach(int shopDone, int trainingDone, int complete, int step)
    {
        Load("Menu 1", 0);
        PlayerPrefs.SetInt("ShopTutorial", shopDone);
        PlayerPrefs.SetInt("TrainingDone", trainingDone);
        PlayerPrefs.SetInt("TutorialComplete", complete);
        MenuTutorialManager tutorial = MenuScene.Get<MenuTutorialManager>();
        // Sibling indexes are read before any frames run, so the reordering can be compared with
        // the original layout.
        int shop = tutorial.shop.GetSiblingIndex(), training = tutorial.tutorial.GetSiblingIndex(), map = tutorial.selectMap.GetSiblingIndex();
        Host.RunFrames(2);

        Assert.True(tutorial.primaryImage.enabled);
        // At step 3 shop and selectMap swap places; at steps 2 and 4 shop moves to training's
        // place and selectMap stays where it was.
        Assert.Equal(step == 3 ? map : training, tutorial.shop.GetSiblingIndex());
        Assert.Equal(step == 3 ? shop : map, tutorial.selectMap.GetSiblingIndex());
        // The fade stays shown until the tutorial is complete.
        Assert.Equal(step != 4, tutorial.fade.gameObject.activeSelf);
    }
}
