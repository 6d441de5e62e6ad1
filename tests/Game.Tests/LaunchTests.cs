/*
 * Drives the game's startup and transition scenes through the test host and checks what each
 * leaves behind: copied movie files, the movie path handed to the player, saved prefs, sent
 * analytics events, scheduled reminders and how many manager objects are alive. Each test loads a
 * scene by name with Load, sometimes after seeding prefs or the current mission, then reads the
 * results through PlayerPrefs, the Analytics and NotificationManager records, and Host.All.
 */
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The launch chain and the scenes between menu and missions; the managers, reminders and first-session analytics they carry.</summary>
public class LaunchTests : GameTest
{
    /// <summary>
    /// The three movies the splash is expected to have copied into dataFolder; entries 0 and 2 are
    /// reused by the test that pre-writes one of them.
    /// </summary>
    static readonly string[] Movies = { "GameIntroSplash.mp4", "PeocharHeliCutScene.mp4", "PeocharRawCutScene.mp4" };

    /// <summary>
    /// Counts live instances of T, so a result of 1 after revisiting scenes shows the managers were
    /// not duplicated.
    /// </summary>
    static int Count<T>() { return Host.All<T>().Count; }

    [Fact]
    public void LaunchRunsFromSplashThroughTheIntroMovieToTheMenuWithOneSetOfManagers()
    {
        // Cleared first so the App Launched check below sees only events from this load.
        Analytics.SentEvents.Clear();
        Load("SplashScene", 600);

        Assert.Equal("Menu 1", SceneManager.GetActiveScene().name);
        foreach (string movie in Movies) Assert.True(File.Exists(Path.Combine(dataFolder, movie)), movie);
        Assert.Equal("file://" + dataFolder + "/GameIntroSplash.mp4", Handheld.lastMoviePath);
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadySeenSplashVideo"));
        Assert.Contains(Analytics.SentEvents, e => e.name == "App Launched");
        // Both purchase flags are 0 or 1 here, so the bitwise AND is 1 only when both starter guns
        // are marked bought.
        Assert.Equal(1, PlayerPrefs.GetInt("WeaponPurchasedMp5") & PlayerPrefs.GetInt("WeaponPurchasedM1911"));
        Assert.Equal((int)GameState.AllGuns.Mp5, PlayerPrefs.GetInt("primaryWeaponGun"));
        Assert.Equal((int)GameState.AllGuns.M1911, PlayerPrefs.GetInt("secWeaponGun"));

        // Returning to the splash and then the intro must not create a second copy of any manager
        // counted below.
        Load("SplashScene", 600);
        Load("GameIntro", 1);

        Assert.Equal(1, Count<GameStatisticsManager>());
        Assert.Equal(1, Count<AdsManagerRG>());
        Assert.Equal(1, Count<TimeEvents>());
        Assert.Equal(1, Count<ReporterGUI>());
    }

    [Fact]
    public void MoviesAlreadyInPersistentDataAreKept()
    {
        // The copy step must skip a movie that already exists, so this text survives while the
        // missing movies are still written.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, Movies[0]), "kept");

        Load("SplashScene", 200);

        Assert.Equal("kept", File.ReadAllText(Path.Combine(dataFolder, Movies[0])));
        Assert.True(File.Exists(Path.Combine(dataFolder, Movies[2])));
    }

    [Fact]
    public void TheFirstMissionsIntroPlaysThroughToTheMissionLoadingScreen()
    {
        Load("GameIntro", 300);

        Assert.Equal(1, PlayerPrefs.GetInt("IntroWatched"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
    }

    /// <summary>
    /// MissionIntro's loading screen shows one of its images, then the chosen mission loads; on fresh saves its music is heard.
    /// </summary>
    [Fact]
    public void TheMissionLoadingScreenShowsOneOfItsImagesThenLoadsTheMission()
    {
        GameState.GetInstance.currentMission = GameState.AllMissions.k_Ladha_M2;
        Load("MissionIntro", 0);
        LoadingScreenManager screen = Object.FindObjectOfType<LoadingScreenManager>();

        // Exactly one of the screen's images may be active; none or several fails.
        Assert.Single(screen.loadingImages, image => image.activeSelf);

        Host.RunFrames(1);
        Assert.Equal("LadhaScene2", SceneManager.GetActiveScene().name);

        Host.RunSeconds(1.5f);
        Assert.False(LevelSoundManager.Instance.backGroundSource.mute);
        Assert.True(LevelSoundManager.Instance.backGroundSource.isPlaying);
    }

    [Fact]
    public void TheGameCompleteSceneStartsTheGameOverAtTheSplash()
    {
        Load("GameComplete", 330);

        Assert.Equal("SplashScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheNextMissionsCutSceneIsPlayedFromPersistentDataAndMarkedSeen()
    {
        GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M1;

        Load("VideoSceneGameplay", 30);

        Assert.Equal("file://" + dataFolder + "/PeocharHeliCutScene.mp4", Handheld.lastMoviePath);
        // The seen flag is keyed by the scene name of the mission, not by the movie file.
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadySeen" + GameState.GetInstance.SceneName((int)GameState.AllMissions.k_Peochar_M1)));
    }

    [Fact]
    public void RemindersAreScheduledOnceAMissionHasBeenPlayedAndNotStackedOnReturn()
    {
        Load("SplashScene", 600);
        // The splash alone schedules nothing; reminders wait until a mission scene has been
        // reached.
        Assert.Empty(NotificationManager.Scheduled);

        Load("MissionIntro", 1);
        Load("Menu 1", 1);
        Load("Menu 1", 1);

        // Two menu visits must not add a second batch: three reminders, not six.
        Assert.Equal(3, NotificationManager.Scheduled.Count);
        // Offsets are measured from the first reminder's delay: delays of d, d+2 and d+6 days give
        // the sequence 1, 3, 7.
        Assert.Equal(new[] { 1, 3, 7 }, NotificationManager.Scheduled.Select(n => (n.Delay - NotificationManager.Scheduled[0].Delay).Days + 1));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OnlyTheFirstSessionReportsItsTimePlayedAndMissionsOnceWhenPaused(bool laterLaunch)
    {
        // A set firstTimeLoaded marks a later launch, for which neither event may be sent.
        if (laterLaunch) PlayerPrefs.SetInt("firstTimeLoaded", 1);
        Analytics.SentEvents.Clear();
        Load("SplashScene", 60);

        foreach (TimeEvents t in Host.All<TimeEvents>())
        {
            // Pausing twice per instance checks that the report goes out once, not once per pause.
            t.gameObject.SendMessage("OnApplicationPause", true);
            t.gameObject.SendMessage("OnApplicationPause", true);
        }

        var sent = Analytics.SentEvents.Where(e => e.name == "First Session - Time Played").ToList();
        Assert.Equal(laterLaunch ? 0 : 1, sent.Count);
        Assert.Equal(laterLaunch ? 0 : 1, Analytics.SentEvents.Count(e => e.name == "Missions Played"));
        // The duration is reported as a bucket label, and this load is expected to land in the
        // [10-30] bucket.
        if (!laterLaunch) Assert.Equal("[10-30]", sent[0].data["Time Duration"]);
    }
}
