using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The leaderboard, the stats restored from it, the score upload and the mission download, through the game's own
/// classes against the server stand-in (stubs/LeaderboardServer) on a free loopback port.
/// </summary>
public class LeaderboardTests : GameTest, IDisposable
{
	readonly string files = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N") + "-files");
	readonly LeaderboardServer server;
	readonly GameStatisticsManager stats;

	public LeaderboardTests()
	{
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		int free = ((IPEndPoint)port.LocalEndpoint).Port;
		port.Stop();
		server = LeaderboardServer.Start(free, files);
		GameState.GetInstance.leaderboardServerURL = GameState.GetInstance.downloadServerURL = "http://127.0.0.1:" + free + "/LeaderBoard/";
		stats = new GameObject("Stats").AddComponent<GameStatisticsManager>();
		Host.RunFrames(1);
	}

	public new void Dispose()
	{
		server.Dispose();
		base.Dispose();
		try { Directory.Delete(files, true); } catch (IOException) { }
	}

	[Fact]
	public void PushedScoresAreListedInRankOrderAndTheUsersStatsComeBack()
	{
		GameState.GetInstance.SaveRewards(new Hashtable { { "RedStripe", 2 } });
		stats.totalTimePlayed = 600;
		Push("ann", 40, 5);
		Push("bob", 70, 12);
		Push("ann", 90, 5);
		string rewards = PlayerPrefs.GetString("TGR_Rewards");
		PlayerPrefs.DeleteAll();
		stats.LoadStats();
		PlayerPrefs.SetString("userNameGooglePlay", "ann");
		GetLeaderboardWebService board = Leaderboard();

		Commands.Call("GetLeaderboardWebService.HeroicClicked", null);
		RunUntil(() => !board.loadingScreen.activeSelf);

		Assert.Equal(new[] { "1 ann 90", "2 bob 70" }, Rows(board));
		Assert.Equal(1, PlayerPrefs.GetInt("userRankValue"));
		Assert.Equal(90f, stats.totalKillPoints);
		Assert.Equal(5, stats.totalKills);
		Assert.Equal(600f, stats.totalTimePlayed);
		Assert.Equal(10, PlayerPrefs.GetInt("MissionsCompleted"));
		Assert.Equal(rewards, PlayerPrefs.GetString("TGR_Rewards"));

		Commands.Call("GetLeaderboardWebService.SwitchList", "5");
		RunUntil(() => !board.loadingScreen.activeSelf);

		Assert.Equal(new[] { "1 bob 12", "2 ann 5" }, Rows(board));
	}

	[Fact]
	public void AUserWhoNeverPushedRanksAfterTheLastAndKeepsTheLocalStats()
	{
		Push("ann", 40, 5);
		Push("bob", 70, 12);
		PlayerPrefs.SetString("userNameGooglePlay", "cid");
		stats.totalKills = 3;
		stats.SaveStats();
		GetLeaderboardWebService board = Leaderboard();

		board.FetchScores();
		RunUntil(() => !board.loadingScreen.activeSelf);

		Assert.Equal(new[] { "1 bob 70", "2 ann 40" }, Rows(board));
		Assert.Equal(3, PlayerPrefs.GetInt("userRankValue"));
		Assert.Equal(3, stats.totalKills);
	}

	[Fact]
	public void WithTheServerDownTheListStaysLoadingAndTheUploadStillEnds()
	{
		server.Dispose();
		int errors = 0;
		Application.LogCallback count = (text, trace, type) => { if (text.StartsWith("Error")) errors++; };
		Application.logMessageReceived += count;
		PlayerPrefs.SetString("userNameGooglePlay", "ann");
		GetLeaderboardWebService board = Leaderboard();

		var push = new GameObject("PushScores");
		push.AddComponent<PushStatsWebService>();
		board.FetchScores();
		RunUntil(() => errors == 2);
		Application.logMessageReceived -= count;
		board.SwitchList(5);

		Assert.True(push == null);
		Assert.True(board.loadingScreen.activeSelf);
		Assert.False(board.scrollview.gameObject.activeSelf);
		Assert.Equal("points", board.flag);
		Assert.False(PlayerPrefs.HasKey("userRankValue"));
	}

	[Fact]
	public void ADownloadedMissionIsSavedWhereLoadLocalGameReadsIt()
	{
		string level = GameState.GetInstance.SceneName(1).ToLower();
		Directory.CreateDirectory(Path.Combine(files, "Android"));
		File.WriteAllText(Path.Combine(files, "Android", level + "scene.unity3d"), "Assets/Scenes/" + level + ".unity\n");
		File.WriteAllText(Path.Combine(files, "Android", level + "resources.unity3d"), "Assets/Prefabs/Missile.prefab\n");
		LevelManager levels = DownloadPanel();

		Commands.Call("LevelManager.DownloadScene", "1");
		RunUntil(() => levels.IsInvoking("CloseDownloadPanelAfterAWhile"));

		Assert.Equal(1f, levels.downloadBar.fillAmount);
		bool loaded = false;
		LoadLocalGame.loadLocalComplete += () => loaded = true;
		GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M1;
		LoadLocalGame.LoadGame();
		RunUntil(() => loaded);
		Assert.Equal(new[] { "Assets/Scenes/" + level + ".unity" }, LoadLocalGame.CurrentLoadedGame.sceneLoadFile.assetBundle.GetAllScenePaths());
		Assert.Equal("Missile", LoadLocalGame.getAssetAccordingToAvailableResource("Weapons/Missile").name);
	}

	[Fact]
	public void AMissingBundleShowsTheServersErrorAndSavesNothing()
	{
		LevelManager levels = DownloadPanel();
		GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M1;

		levels.DownloadScene(1);
		RunUntil(() => levels.errorText.gameObject.activeSelf);
		Host.RunFrames(1);

		Assert.Equal("Download Error: 404 Not Found", levels.errorText.text);
		Assert.False(levels.downloadText.gameObject.activeSelf);
		Assert.Equal(GameState.AllMissions.k_None, GameState.GetInstance.currentMission);
		Assert.Empty(Directory.GetFiles(dataFolder, "*.unity3d"));
		Assert.Empty(Host.All<AssetBundleDownloader>());
	}

	/// <summary>One PushStatsWebService, as GUIManagerInGame.PushScores starts it after a mission, run until it ends.</summary>
	void Push(string user, int killPoints, int kills)
	{
		PlayerPrefs.SetString("userNameGooglePlay", user);
		stats.totalKillPoints = killPoints;
		stats.totalKills = kills;
		var push = new GameObject("PushScores");
		push.AddComponent<PushStatsWebService>();
		RunUntil(() => push == null);
	}

	/// <summary>The leaderboard panel of the menu: list, rows, the user's row, loading screen, mode and six tabs.</summary>
	static GetLeaderboardWebService Leaderboard()
	{
		var go = new GameObject("LeaderBoard");
		go.SetActive(false);
		var board = go.AddComponent<GetLeaderboardWebService>();
		board.scrollview = Ui<ScrollRect>("Scroll", go);
		Ui<Scrollbar>("Scrollbar", board.scrollview.gameObject);
		board.contentRect = Ui<RectTransform>("Content", board.scrollview.gameObject);
		board.ScrollContent = board.contentRect.gameObject;
		board.scrollItem = Row(GameObject.CreatePrefab("Row"));
		board.playerScore = board.userEntry = Row(Ui<RectTransform>("User", go).gameObject).GetComponent<LeaderBoardEntry>();
		board.loadingScreen = new GameObject("Loading");
		board.HeroicSelected = new GameObject("HeroicSelected");
		board.Heroic = new GameObject("Heroic");
		board.LegendarySelected = new GameObject("LegendarySelected");
		board.Legendary = new GameObject("Legendary");
		board.tabButtonHighlight = Enumerable.Range(0, 6).Select(i => new GameObject("Tab" + i)).ToArray();
		board.title = Ui<Text>("Title", go);
		board.titleScore = Ui<Text>("TitleScore", go);
		go.SetActive(true);
		return board;
	}

	/// <summary>A row carrying LeaderBoardEntry, each of its Text fields on a child of its own.</summary>
	static GameObject Row(GameObject row)
	{
		var entry = row.AddComponent<LeaderBoardEntry>();
		foreach (var field in typeof(LeaderBoardEntry).GetFields().Where(f => f.FieldType == typeof(Text)))
			field.SetValue(entry, Ui<Text>(field.Name, row));
		return row;
	}

	/// <summary>The rows listed, each as its texts (rank, name, score).</summary>
	static string[] Rows(GetLeaderboardWebService board)
	{
		Host.RunFrames(1);
		return board.ScrollContent.GetComponentsInChildren<LeaderBoardEntry>()
			.Select(row => string.Join(" ", row.GetComponentsInChildren<Text>().Select(t => t.text))).ToArray();
	}

	/// <summary>The menu's LevelManager with its download panel; disabled, as only its download methods are used.</summary>
	static LevelManager DownloadPanel()
	{
		var go = new GameObject("LevelManager");
		var levels = go.AddComponent<LevelManager>();
		levels.enabled = false;
		levels.downloadPanel = new GameObject("DownloadPanel");
		levels.downloadBar = Ui<Image>("Bar", levels.downloadPanel);
		levels.downloadText = Ui<Text>("Text", levels.downloadPanel);
		levels.downloadTextHeading = Ui<Text>("Heading", levels.downloadPanel);
		levels.errorText = Ui<Text>("Error", levels.downloadPanel);
		levels.sceneAssetDownloader = go.AddComponent<PELDADOR_DownloadingScreen>();
		return levels;
	}

	static T Ui<T>(string name, GameObject parent) where T : Component
	{
		var go = new GameObject(name);
		go.AddComponent<RectTransform>();
		go.transform.SetParent(parent.transform, false);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>Runs frames until the condition holds (the answers come over real HTTP), at most 10 s.</summary>
	static void RunUntil(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(clock.Elapsed.TotalSeconds < 10, "timed out");
			Thread.Sleep(5);
			Host.RunFrames(1);
		}
	}
}
