using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The leaderboard, the stats restored from it, the score upload after a mission and the mission download, through the
/// game's own classes in the menu and a mission, against the server stand-in (stubs/LeaderboardServer) on a free loopback port.
/// </summary>
public class LeaderboardTests : GameTest, IDisposable
{
	readonly string files = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N") + "-files");
	readonly LeaderboardServer server;

	public LeaderboardTests()
	{
		var port = new TcpListener(IPAddress.Loopback, 0);
		port.Start();
		int free = ((IPEndPoint)port.LocalEndpoint).Port;
		port.Stop();
		server = LeaderboardServer.Start(free, files);
		GameState.GetInstance.leaderboardServerURL = GameState.GetInstance.downloadServerURL = "http://127.0.0.1:" + free + "/LeaderBoard/";
	}

	public new void Dispose()
	{
		server.Dispose();
		base.Dispose();
		try { Directory.Delete(files, true); } catch (IOException) { }
	}

	static GameStatisticsManager Stats { get { return GameStatisticsManager.Instance; } }

	/// <summary>Frames as the player runs them: each waits for the requests in flight, so every answer has come and been handled.</summary>
	static void Settle() { Commands.Frames(10); }

	/// <summary>A player's totals uploaded as a mission's end does it (GUIManagerInGame.PushScores), in Ladha mission 2.</summary>
	static void Push(string user, int killPoints, int kills)
	{
		PlayerPrefs.SetString("userNameGooglePlay", user);
		Stats.totalKillPoints = killPoints;
		Stats.totalKills = kills;
		Commands.Call("GUIManagerInGame.PushScores", null);
		Settle();
	}

	/// <summary>
	/// The menu's leaderboard (GetLeaderboardWebService on Menu 1's Services). The table gives it no row prefab and no
	/// scroll content or bar of its own: the user's row serves as the row, the content rect holds the rows.
	/// </summary>
	static GetLeaderboardWebService MenuBoard()
	{
		Load("Menu 1", 2);
		return GetLeaderboardWebService.Instance;
	}

	/// <summary>The rows listed, each as rank, name and score.</summary>
	static string[] Rows(GetLeaderboardWebService board)
	{
		return board.ScrollContent.GetComponentsInChildren<LeaderBoardEntry>()
			.Select(row => row.rankText.text + " " + row.nameText.text + " " + row.scoreText.text).ToArray();
	}

	/// <summary>The user's name has a letter beyond ASCII: it is listed and found as typed.</summary>
	[Fact]
	public void PushedScoresAreListedInRankOrderAndTheUsersStatsComeBack()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Hashtable awards = GameState.GetInstance.GetRewards();
		awards["RedStripe"] = 2;
		GameState.GetInstance.SaveRewards(awards);
		Stats.totalTimePlayed = 600;
		PlayerPrefs.SetInt("MissionsCompleted", 4);
		Push("Zoë", 40, 5);
		Push("bob", 70, 12);
		Push("Zoë", 90, 5);
		string rewards = PlayerPrefs.GetString("TGR_Rewards");
		// A new install: the saved stats are gone, the user signs in again.
		PlayerPrefs.DeleteAll();
		Stats.LoadStats();
		PlayerPrefs.SetString("userNameGooglePlay", "Zoë");
		GetLeaderboardWebService board = MenuBoard();

		Commands.Call("GUIManager.LeaderBoardButton", null);
		Settle();

		Assert.Equal(new[] { "1 Zoë 90", "2 bob 70" }, Rows(board));
		Assert.Equal("1 Zoë 90", board.userEntry.rankText.text + " " + board.userEntry.nameText.text + " " + board.userEntry.scoreText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("userRankValue"));
		Assert.Equal(90f, Stats.totalKillPoints);
		Assert.Equal(5, Stats.totalKills);
		Assert.Equal(600f, Stats.totalTimePlayed);
		Assert.Equal(4, PlayerPrefs.GetInt("MissionsCompleted"));
		Assert.Equal(rewards, PlayerPrefs.GetString("TGR_Rewards"));

		Commands.Call("GetLeaderboardWebService.SwitchList", "5");
		Settle();

		Assert.Equal(new[] { "1 bob 12", "2 Zoë 5" }, Rows(board));
	}

	/// <summary>The mission's end screen opens its own board, listing the ranking.</summary>
	[Fact]
	public void TheMissionsLeaderboardListsTheRanking()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Push("ann", 40, 5);
		Push("bob", 70, 12);

		Commands.Call("GUIManagerInGame.LeaderBoardButton", null);
		Settle();

		Assert.True(Mission.Shows("Services/Board/Scroll/Content"));
		Assert.Equal(new[] { "1 bob 70", "2 ann 40" }, Rows(GetLeaderboardWebService.Instance));
	}

	[Fact]
	public void AUserWhoNeverPushedRanksAfterTheLastAndKeepsTheLocalStats()
	{
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Push("ann", 40, 5);
		Push("bob", 70, 12);
		PlayerPrefs.SetString("userNameGooglePlay", "cid");
		Stats.totalKills = 3;
		Stats.SaveStats();
		GetLeaderboardWebService board = MenuBoard();

		Commands.Call("GUIManager.LeaderBoardButton", null);
		Settle();

		Assert.Equal(new[] { "1 bob 70", "2 ann 40" }, Rows(board));
		Assert.Equal(3, PlayerPrefs.GetInt("userRankValue"));
		Assert.Equal(3, Stats.totalKills);
	}

	[Fact]
	public void WithTheServerDownTheLoadingEndsTheTabsStillSwitchAndTheUploadStillEnds()
	{
		server.Dispose();
		Mission.Start(GameState.AllMissions.k_Ladha_M2);
		Push("ann", 40, 5);
		Assert.Null(GameObject.Find("PushScores"));
		GetLeaderboardWebService board = MenuBoard();

		Commands.Call("GUIManager.LeaderBoardButton", null);
		Settle();
		Assert.False(board.loadingScreen.activeSelf);
		Commands.Call("GetLeaderboardWebService.SwitchList", "5");
		Settle();

		Assert.False(board.loadingScreen.activeSelf);
		Assert.False(board.scrollview.gameObject.activeSelf);
		Assert.Equal("totalKills", board.flag);
		Assert.False(PlayerPrefs.HasKey("userRankValue"));
	}

	/// <summary>The menu's download of a mission's two bundles: saved to persistent data, then the panel closes and that mission starts.</summary>
	[Theory]
	[InlineData(1, "GameIntro")]
	[InlineData(2, "MissionIntro")]
	public void ADownloadedMissionIsSavedAndThenStarted(int mission, string intro)
	{
		string level = GameState.GetInstance.SceneName(mission).ToLower();
		Directory.CreateDirectory(Path.Combine(files, "Android"));
		File.WriteAllText(Path.Combine(files, "Android", level + "scene.unity3d"), "Assets/Scenes/" + level + ".unity\n");
		File.WriteAllText(Path.Combine(files, "Android", level + "resources.unity3d"), "Assets/Prefabs/Missile.prefab\n");
		Load("Menu 1", 2);
		List<string> asked = MenuScene.RecordSceneLoads();
		LevelManager levels = LevelManager.Instance;

		Commands.Call("LevelManager.DownloadScene", mission.ToString());
		Settle();
		Settle();
		Assert.Equal(1f, levels.downloadBar.fillAmount);
		Assert.Equal("100% Done", levels.downloadText.text);
		Host.RunSeconds(2.5f);

		Assert.Equal("Assets/Scenes/" + level + ".unity\n", File.ReadAllText(Path.Combine(dataFolder, level + "scene.unity3d")));
		Assert.Equal("Assets/Prefabs/Missile.prefab\n", File.ReadAllText(Path.Combine(dataFolder, level + "resources.unity3d")));
		Assert.False(levels.downloadPanel.activeSelf);
		Assert.Equal(mission, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal(new[] { intro }, asked);
	}

	[Fact]
	public void AMissingBundleShowsTheServersErrorAndSavesNothing()
	{
		Load("Menu 1", 2);
		LevelManager levels = LevelManager.Instance;
		GameState.GetInstance.currentMission = GameState.AllMissions.k_Peochar_M1;

		Commands.Call("LevelManager.DownloadScene", "1");
		Settle();

		Assert.Equal("Download Error: 404 Not Found", levels.errorText.text);
		Assert.True(levels.errorText.gameObject.activeSelf);
		Assert.False(levels.downloadText.gameObject.activeSelf);
		Assert.Equal(GameState.AllMissions.k_None, GameState.GetInstance.currentMission);
		Assert.Empty(Directory.GetFiles(dataFolder, "*.unity3d"));
		Assert.Empty(Host.All<AssetBundleDownloader>());
	}
}
